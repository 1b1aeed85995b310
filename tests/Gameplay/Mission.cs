using System;
using System.Collections.Generic;
using System.Reflection;
using Elravan.Server;
using Evtedor.SharedLogic;
using MH;
using MH.Achievements;
using MH.Trigger;
using UnityEngine;
using UnityEngine.Headless;
using TimeProvider = Elravan.Common.TimeProvider;

namespace Tests.Gameplay {
	/// <summary>A server clock the test moves by hand.</summary>
	public class TestClock : TimeProvider {
		public long Now = 1500000000000;

		protected override long GetLocalTime() {
			return Now;
		}
	}

	/// <summary>
	/// A mission location as the loading tasks leave it: a fresh engine and container, the game's
	/// own shared logic (defs.json, a new player's progress) and the location's services
	/// registered, with a mission begun.
	/// </summary>
	public class Mission {
		public readonly TestClock Clock = new TestClock();
		public readonly ISharedLogic Logic;
		public readonly GameController Controller;
		public readonly GamePause Pause;

		/// <summary>The game's defs.json, found from this file wherever the build output goes.</summary>
		static string Assets([System.Runtime.CompilerServices.CallerFilePath] string file = null) {
			return System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), "..", "..", "001_MH", "Assets"));
		}

		static string DefsJson() {
			return System.IO.File.ReadAllText(System.IO.Path.Combine(Assets(), "Defs", "defs.json"));
		}

		/// <summary>A new player's state as the server hands it over: the default progress and a first session.</summary>
		static string NewPlayerState() {
			var context = new evtedor.Context(l => { });
			context.setDefs(haxe.Json.parse(DefsJson()));
			context.init(haxe.Json.parse("{\"self\":{\"userId\":\"me\",\"sessionNumber\":0,\"tzOffset\":0,\"options\":{\"lastCommandId\":0,\"lastCommandTime\":0}}}"),
				context.defs.data, new haxe.root.Array<object>());
			var commands = new evtedor.slapi.CommandAPI((name, args) => haxe.root.Reflect.field(context.execute(context.getLastCommandId() + 1, 1500000000000, name, args), "result"));
			commands.ResetProgress();
			commands.StartSession(0);
			return haxe.Json.stringify(context.storage.data);
		}

		public Mission(string missionId) {
			Fresh.Start(Assets());
			var container = ContainerHolder.Container;

			var type = typeof(ISharedLogic).Assembly.GetType("Evtedor.SharedLogic.NativeSharedLogic");
			Logic = (ISharedLogic) Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object[] { DefsJson(), Clock, new ProcessingQueue("me", "key") }, null);
			Logic.Init(NewPlayerState(), "[]");

			container.RegisterInstance(Logic);
			container.RegisterInstance(Logic.Defs);
			container.RegisterInstance<TimeProvider>(Clock);
			container.RegisterInstance(new TriggerManager());
			container.RegisterInstance(new CameraStack());
			container.RegisterInstance(new MissionAchievementManager());
			var services = new GameObject("Services");
			Controller = services.AddComponent<GameController>();
			Pause = services.AddComponent<GamePause>();
			container.RegisterInstance(Controller);
			container.RegisterInstance(Pause);

			Logic.Commands.BeginMission("Campaign", "region_a", new Dictionary<string, string>());
			Logic.Commands.DebugSetMission(missionId);
		}

		public MissionLogic StartLogic() {
			var mission = new GameObject("Mission").AddComponent<MissionLogic>();
			ContainerHolder.Container.RegisterInstance(mission);
			Host.RunFrame();
			return mission;
		}
	}
}
