using System;
using System.Collections.Generic;
using System.IO;
using elravan.core;
using evtedor.slapi;
using Xunit;
using HArray = haxe.root.Array<object>;

namespace Tests.SharedLogic {
	/// <summary>
	/// The shared logic as the client's bridge drives it: the shipped defs.json, a new player's
	/// state from the game's own default progress (ResetProgress) and a first StartSession, and each
	/// command executed with the next id at the current Time (ms).
	/// </summary>
	public class Game {
		public static readonly string DefsJson = File.ReadAllText(Path.Combine(RepoRoot(), "001_MH", "Assets", "Defs", "defs.json"));

		public readonly List<string> Log = new List<string>();
		public readonly evtedor.Context Context;
		public readonly CommandAPI Commands;
		public readonly QueryAPI Queries;
		public double Time = 1500000000000;
		public object LastResult;

		public Game(int tzOffset = 0) {
			Context = new evtedor.Context(Log.Add);
			Context.setDefs(haxe.Json.parse(DefsJson));
			Context.init(haxe.Json.parse("{\"self\":{\"userId\":\"me\",\"sessionNumber\":0,\"tzOffset\":" + tzOffset + ",\"options\":{\"lastCommandId\":0,\"lastCommandTime\":0}}}"),
				Context.defs.data, new HArray());
			Commands = new CommandAPI(Execute);
			Queries = new QueryAPI(new Queries(Context));
			Commands.ResetProgress();
			Commands.StartSession(tzOffset);
		}

		static string RepoRoot() {
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(dir.FullName, "MH.sln"))) {
				dir = dir.Parent;
			}
			return dir.FullName;
		}

		object Execute(string name, haxe.root.Array args) {
			LastResult = Context.execute(Context.getLastCommandId() + 1, Time, name, args);
			return haxe.root.Reflect.field(LastResult, "result");
		}

		public object Get(params object[] path) {
			return Context.storage._get(new HArray(path));
		}

		public int Int(params object[] path) {
			return haxe.lang.Runtime.toInt(Get(path));
		}

		public string Str(params object[] path) {
			return haxe.lang.Runtime.toString(Get(path));
		}

		/// <summary>
		/// The first element of the array at path.
		/// </summary>
		public object At(params object[] path) {
			return ((haxe.root.Array) Get(path))[0];
		}

		/// <summary>
		/// The client's typed view of the state as it stands.
		/// </summary>
		public evtedor.slapi.stateTypes.GameData Data() {
			return new evtedor.slapi.stateTypes.GameData(Context.storage.data);
		}

		public int Resource(string id) {
			return Queries.GetResourceAmount(id);
		}

		/// <summary>
		/// The whole saved state as text, to compare before and after.
		/// </summary>
		public string Snapshot() {
			var buf = new haxe.root.StringBuf();
			Context.storage.describeValue(Get("self"), buf);
			return buf.b.ToString();
		}

		/// <summary>
		/// The command must throw and leave the state exactly as it was.
		/// </summary>
		public void Refused(Action command) {
			string before = Snapshot();
			Assert.ThrowsAny<Exception>(command);
			Assert.Equal(before, Snapshot());
		}

		/// <summary>
		/// The changes of the last command of the given kind (Change index: 3 CreateService, 4 Stat).
		/// </summary>
		public List<object[]> Changes(int kind) {
			var found = new List<object[]>();
			var changes = (haxe.root.Array) haxe.root.Reflect.field(LastResult, "changes");
			for (int i = 0; i < changes.length; i++) {
				var change = (Change) changes[i];
				if (change.index == kind) {
					found.Add(change.@params);
				}
			}
			return found;
		}

		/// <summary>
		/// Pushes one server service result, stores it and uses it, as InitWorldTask does.
		/// </summary>
		public void Service(string id, string type, string data) {
			Context.addServices((haxe.root.Array) haxe.Json.parse("[{\"id\":\"" + id + "\",\"type\":\"" + type + "\",\"data\":" + data + "}]"));
			Commands.StoreServices();
			Commands.UseServiceResult(id);
		}

		public static object Field(object o, string name) {
			return haxe.root.Reflect.field(o, name);
		}
	}
}
