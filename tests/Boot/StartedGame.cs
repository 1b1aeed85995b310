using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Elravan.Gui;
using MH;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Boot {
	/// <summary>
	/// The game as the example starts it: the game server stand-in on a free port, the example's main
	/// scene, and the engine's frames from Core.Awake through every boot task into the menu. The game
	/// keeps running until disposed; tests go on from the menu with frames.
	/// </summary>
	public sealed class StartedGame : IDisposable {
		public readonly GameServer.GameServer Server;
		public readonly string Url;

		static int FreePort() {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>The game's Assets folder, found from this file, wherever the build output goes.</summary>
		public static string Assets([CallerFilePath] string file = null) {
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "001_MH", "Assets"));
		}

		/// <summary>Points the game at the given port through the local config.json layer, with a fresh engine and app folder.</summary>
		public static string Prepare(int port) {
			Tests.Fresh.Start(Assets());
			string url = "http://127.0.0.1:" + port + "/";
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "config.json"),
				"{\"baseUrl\":\"" + url + "\",\"cdnUrl\":\"" + url + "cdn/\",\"crashReportUrl\":\"" + url + "crash\",\"mellanoApiUrl\":\"" + url + "analytics\"}");
			Host.RegisterScene("main", Example.MainScene.Build);
			return url;
		}

		public StartedGame() : this(null) { }

		/// <summary>Starts the game after the given step, taken on the running server and the fresh app folder.</summary>
		public StartedGame(Action<StartedGame> prepare) {
			int port = FreePort();
			Server = new GameServer.GameServer(port, Assets());
			Server.Start();
			Url = Prepare(port);
			if (prepare != null) {
				prepare(this);
			}
			Assert.Equal("Menu reached: game state Menu", Example.Program.Run(TimeSpan.FromSeconds(60)));
		}

		public GuiManagerBase Gui {
			get { return GuiManagerBase.Current; }
		}

		public T Resolve<T>() {
			return ContainerHolder.Container.Resolve<T>();
		}

		/// <summary>Runs frames, a few real milliseconds apart (server answers arrive between them), until the condition holds; false after the limit.</summary>
		public bool RunUntil(Func<bool> condition, double seconds = 60) {
			var deadline = DateTime.UtcNow.AddSeconds(seconds);
			while (!condition()) {
				if (DateTime.UtcNow > deadline) {
					return false;
				}
				Host.RunFrame();
				Thread.Sleep(2);
			}
			return true;
		}

		/// <summary>Runs frames for the given real seconds.</summary>
		public void RunFor(double seconds) {
			RunUntil(() => false, seconds);
		}

		public void Dispose() {
			// The game keeps running (and its ticking may stay paused) until the engine is emptied.
			Host.Reset();
			Server.Dispose();
		}
	}
}
