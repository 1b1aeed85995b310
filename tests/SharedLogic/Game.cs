using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using Elravan.Server;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.stateTypes;
using Tests.Gameplay;
using Xunit;

namespace Tests.SharedLogic {
	/// <summary>
	/// The shared logic through the client's bridge as the loading tasks join it: NativeSharedLogic
	/// over the shipped defs.json, a clock moved by hand and a processing queue that sends nothing
	/// (InitSharedLogicTask); Init with a new player's state as the server hands it over and no
	/// services (InitWorldTask); a first StartSession (InitSessionTask).
	/// </summary>
	public class Game {
		public static readonly string DefsJson = File.ReadAllText(Path.Combine(RepoRoot(), "001_MH", "Assets", "Defs", "defs.json"));

		public readonly TestClock Clock = new TestClock();
		public readonly ProcessingQueue Queue = new ProcessingQueue("me", "key");
		public readonly ISharedLogic Logic;

		public Game(int tzOffset = 0) {
			// Stopped, the queue keeps every added batch item and never sends one.
			Queue.Stop();
			// The class is internal to the client; the loading task holds it as ISharedLogic.
			Type type = typeof(ISharedLogic).Assembly.GetType("Evtedor.SharedLogic.NativeSharedLogic");
			Logic = (ISharedLogic) Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object[] { DefsJson, Clock, Queue }, null);
			Logic.Init(NewPlayerState(), "[]");
			Commands.StoreServices();
			Commands.StartSession(tzOffset);
		}

		public GameCommandAPI Commands {
			get { return Logic.Commands; }
		}

		public QueryAPI Queries {
			get { return Logic.Queries; }
		}

		/// <summary>
		/// The client's typed view of the state, kept current by the bridge.
		/// </summary>
		public PlayerData Self {
			get { return Logic.Data.self; }
		}

		/// <summary>
		/// The server time in ms.
		/// </summary>
		public long Time {
			get { return Clock.Now; }
			set { Clock.Now = value; }
		}

		static string RepoRoot() {
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "MH.sln"))) {
				dir = dir.Parent;
			}
			return dir.FullName;
		}

		/// <summary>
		/// The game's default progress with the fields an account gives it, as the game server
		/// stand-in stores it for a new player, but with no tzOffset: the first session stores it.
		/// </summary>
		static string NewPlayerState() {
			FieldInfo field = typeof(evtedor.modules.DebugModule).GetField("DefaultProgressJson", BindingFlags.NonPublic | BindingFlags.Static);
			JsonObject progress = JsonNode.Parse((string) field.GetRawConstantValue()).AsObject();
			progress["userId"] = "me";
			progress["lastMissionId"] = (string) progress["currentMissionId"];
			return new JsonObject { ["self"] = progress }.ToJsonString();
		}

		public int Resource(string id) {
			return Queries.GetResourceAmount(id);
		}

		/// <summary>
		/// The batch items queued since the last call, as the next batch would carry them.
		/// </summary>
		public List<BatchItem> Batch() {
			return ((SendBatchTask) Queue.SendBatch(true)).Items;
		}

		/// <summary>
		/// The change description of the last command, as the server gets it.
		/// </summary>
		public string LastChanges() {
			List<BatchItem> items = Batch();
			return items[items.Count - 1].ChangesDescription;
		}

		/// <summary>
		/// The command must throw and reach neither the queue nor the typed view.
		/// </summary>
		public void Refused(Action command) {
			Batch();
			int lastId = Self.options.lastCommandId;
			Assert.ThrowsAny<Exception>(command);
			Assert.Empty(Batch());
			Assert.Equal(lastId, Self.options.lastCommandId);
		}

		/// <summary>
		/// Pushes one server service result, stores it and uses it, as GameStateManager.UseServices
		/// does after a batch.
		/// </summary>
		public void Service(string id, string type, string data) {
			Logic.AddServices("[{\"id\":\"" + id + "\",\"type\":\"" + type + "\",\"data\":" + data + "}]");
			Logic.StoreServices();
			Logic.UseServiceResult(id);
		}
	}
}
