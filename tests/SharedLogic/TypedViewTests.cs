using System.Collections.Generic;
using evtedor.slapi.stateTypes;
using Xunit;
using HArray = haxe.root.Array<object>;

namespace Tests.SharedLogic {
	public class TypedViewTests {
		/// <summary>
		/// Replays a command's Set and Delete changes into the typed view, as the client's bridge
		/// does (NativeSharedLogicBase.DispatchChanges).
		/// </summary>
		static void Replay(GameData data, object result) {
			haxe.root.Array changes = (haxe.root.Array) haxe.root.Reflect.field(result, "changes");
			for (int i = 0; i < changes.length; i++) {
				haxe.lang.ParamEnum change = (haxe.lang.ParamEnum) changes[i];
				if (change.getTag() != "Set" && change.getTag() != "Delete") {
					continue;
				}
				haxe.root.Array path = (haxe.root.Array) change.@params[0];
				Stack<string> stack = new Stack<string>();
				for (int j = path.length; j-- > 0;) {
					stack.Push((string) path[j]);
				}
				data.Dispatch(stack, change.getTag() == "Set" ? change.@params[1] : null);
			}
		}

		[Fact]
		public void TheTypedViewOfTheDefaultProgressFollowsReplayedChanges() {
			evtedor.Context ctx = new evtedor.Context(s => { });
			ctx.init(haxe.Json.parse("{\"self\":{\"options\":{\"lastCommandId\":0,\"lastCommandTime\":0},\"userId\":\"u1\",\"sessionNumber\":1,\"tzOffset\":0}}"),
				haxe.Json.parse("{\"tutorials\":{\"t1\":{\"baseId\":\"t1\",\"canTriggerByPrev\":true}}}"), new HArray());
			ctx.execute(1, 1000, "resetProgress", new HArray());
			GameData data = new GameData(ctx.storage.data);
			Assert.Equal(1600, data.self.player.resources["soft"]);
			Assert.Equal("Ready", data.self.player.ownedWeapons["crossbow_r1_standart"].state.stateId);
			Assert.Equal("S1_tutor2", data.self.regions["region_a"].missions["Campaign"]);

			// A change below a map entry goes on to that entry; the map itself reports nothing.
			List<int> amounts = new List<int>();
			List<string> itemChanges = new List<string>();
			data.self.player.consumables["time_slow"].amountChanged += amounts.Add;
			data.self.player.consumables.ItemChanged += (id, state) => itemChanges.Add(id);
			Replay(data, ctx.execute(2, 2000, "useConsumable", new HArray(new object[] { "time_slow" })));
			Assert.Equal(new[] { 2 }, amounts);
			Assert.Empty(itemChanges);
			Assert.Equal(new[] { "time_slow" }, data.self.currentMissionState.usedConsumables);
			Assert.Equal(2, data.self.options.lastCommandId);

			// The map that did not exist comes with the first step; removing the step reports null.
			Replay(data, ctx.execute(3, 3000, "addTutorialStep", new HArray(new object[] { "t1" })));
			Assert.True(data.self.sessionTutorials["t1"].hasTriggered);
			List<KeyValuePair<string, TutorialState>> steps = new List<KeyValuePair<string, TutorialState>>();
			data.self.sessionTutorials.ItemChanged += (id, state) => steps.Add(new KeyValuePair<string, TutorialState>(id, state));
			Replay(data, ctx.execute(4, 4000, "removeTutorialStep", new HArray(new object[] { "t1" })));
			Assert.Equal("t1", Assert.Single(steps).Key);
			Assert.Null(steps[0].Value);
			Assert.False(data.self.sessionTutorials.ContainsKey("t1"));
			Assert.DoesNotContain("t1", data.self.tutorials);
		}
	}
}
