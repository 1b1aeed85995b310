using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Boot {
	/// <summary>The start as the example runs it: the main scene from Core.Awake through every boot task.</summary>
	[Collection("Framework")]
	public class BootTests {
		static int FreePort() {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>The game's Assets folder, found from this file, wherever the build output goes.</summary>
		static string Assets([CallerFilePath] string file = null) {
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "001_MH", "Assets"));
		}

		/// <summary>Boots against the given port, which the local config.json layer points the game at.</summary>
		static string Boot(int port) {
			Host.Reset();
			Host.AssetsRoot = Assets();
			string url = "http://127.0.0.1:" + port + "/";
			// Host.Reset empties the app's data folder under a logger that outlives it (a static);
			// on a device the folder stays, so it is given back its log folder here.
			Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Logs"));
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "config.json"),
				"{\"baseUrl\":\"" + url + "\",\"cdnUrl\":\"" + url + "cdn/\",\"crashReportUrl\":\"" + url + "crash\"}");
			Host.RegisterScene("main", Example.MainScene.Build);
			try {
				return Example.Program.Run(TimeSpan.FromSeconds(60));
			} finally {
				// The game keeps running (and, after the error dialog, its ticking stays paused)
				// until the engine is emptied.
				Host.Reset();
			}
		}

		[Fact]
		public void BootReachesTheMenuWithTheServerStandIn() {
			int port = FreePort();
			using (var server = new GameServer.GameServer(port, Assets())) {
				server.Start();
				Assert.Equal("Menu reached: game state Menu", Boot(port));
			}
		}

		[Fact]
		public void BootWithoutServerEndsInTheErrorDialog() {
			Assert.Equal("Error dialog: Error / The game could not start (error 1:GS). Check your connection; the game will restart.", Boot(FreePort()));
		}
	}
}
