using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Elravan.Common;
using TimeProvider = Elravan.Common.TimeProvider;
using Elravan.Gui;
using Elravan.Server;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using MH;
using MH.Incomings;
using MH.Offers;
using MH.PeriodCounters;
using MH.Presents;
using MH.Trigger;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;

namespace Tests.Ui {
	/// <summary>
	/// The menus as the game sets them up: the shared logic on the shipped defs with a new player's
	/// state, the main and modal canvases, the GUI manager with the game's screen factory, and the
	/// container filled with what the screens resolve.
	/// </summary>
	public class UiGame {
		public readonly ISharedLogic Logic;
		public readonly GuiManager Gui;
		public readonly TimeProvider Time;

		/// <summary>The game's Assets folder, found from this file's place in the tree.</summary>
		static string Assets([CallerFilePath] string path = "") {
			var dir = new DirectoryInfo(Path.GetDirectoryName(path));
			while (!File.Exists(Path.Combine(dir.FullName, "MH.sln"))) {
				dir = dir.Parent;
			}
			return Path.Combine(dir.FullName, "001_MH", "Assets");
		}

		public UiGame() {
			Fresh.Start(Assets());

			var canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasScaler>();
			var modal = new GameObject("ModalCanvas");
			modal.AddComponent<RectTransform>();
			modal.AddComponent<Canvas>();
			modal.AddComponent<CanvasScaler>();
			modal.AddComponent<ModalCanvas>();
			var overlay = new GameObject("Modal");
			overlay.AddComponent<RectTransform>();
			overlay.transform.SetParent(modal.transform, false);

			Time = new TimeProvider();
			Time.Sync(1000000000L);
			var queue = new ProcessingQueue("u1", "key");
			queue.SetAutoSending(false);
			string defs = File.ReadAllText(Path.Combine(Host.AssetsRoot, "Defs", "defs.json"));
			Type logicType = typeof(GuiController).Assembly.GetType("Evtedor.SharedLogic.NativeSharedLogic");
			Logic = (ISharedLogic) Activator.CreateInstance(logicType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object[] { defs, Time, queue }, null);
			// A new player's state, as the shared logic makes it.
			var context = new evtedor.Context(message => { });
			context.init(haxe.Json.parse("{\"self\":{\"options\":{\"lastCommandId\":0,\"lastCommandTime\":0},\"userId\":\"u1\",\"sessionNumber\":1,\"tzOffset\":0}}"),
				haxe.Json.parse(defs), new haxe.root.Array<object>());
			context.execute(1, Time.GetTime(), "resetProgress", new haxe.root.Array<object>());
			Logic.Init(haxe.Json.stringify(context.storage.data), null);
			Logic.Commands.StartSession(0);

			Gui = new GuiManager(canvas.transform);
			Gui.Init(new GameGuiFactory(new BasicResourceSystem(), new GuiMap()));
			var c = ContainerHolder.Container;
			c.RegisterInstance<ISharedLogic>(Logic);
			c.RegisterInstance(Logic.Defs);
			c.RegisterInstance(Gui);
			c.RegisterInstance(Time);
			c.RegisterInstance(new TriggerManager());
			c.RegisterInstance(new Localization());
			c.RegisterInstance(new StoriesManager());
			c.RegisterSingleton<SpendResourcesTool>();
			c.RegisterSingleton<PeriodCountersManager>();
			c.RegisterSingleton<OffersManager>();
			c.RegisterSingleton<PresentsManager>();
			c.RegisterSingleton<IncomingManager>();
			c.RegisterInstance(new GameObject("SponsorPayManager").AddComponent<MH.SponsorPay.SponsorPayManager>());
			c.RegisterInstance(new GameObject("EnergyModel").AddComponent<EnergyModel>());
			c.RegisterInstance(new GameObject("NewsModel").AddComponent<Evtedor.Models.NewsModel>());
			c.RegisterInstance(new GameObject("PlayerModel").AddComponent<Evtedor.Models.PlayerModel>());
			Host.RunFrame();
			Evtedor.Mellano.MellanoStats.Setup(new GameObject("FpsMeter").AddComponent<Evtedor.Utils.FpsMeter>(), null);
		}

		public int Resource(string id) {
			int amount;
			Logic.Data.self.player.resources.TryGetValue(id, out amount);
			return amount;
		}

		/// <summary>Opens a screen as the game does and runs a frame, so that its Start has run.</summary>
		public T Show<T>(DisplayMode mode = DisplayMode.Dialog) where T : GuiControllerBase {
			var screen = Gui.Show<T>(mode);
			Host.RunFrame();
			return screen;
		}
	}
}
