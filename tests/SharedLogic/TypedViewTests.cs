/*
 * Checks how the typed view reports a command's changes: events on a map entry, item events on the
 * map, and the state already in place when CommandExecuted fires.
 */
using System.Collections.Generic;
using evtedor.slapi.stateTypes;
using Xunit;

namespace Tests.SharedLogic {
	public class TypedViewTests {
		[Fact]
		public void TheTypedViewFollowsEachCommandsChangesBeforeCommandExecuted() {
			Game g = new Game();
			// A change below a map entry goes on to that entry; the map itself reports nothing.
			List<int> amounts = new List<int>();
			List<string> itemChanges = new List<string>();
			List<string[]> seen = new List<string[]>();
			g.Self.player.consumables["time_slow"].amountChanged += amounts.Add;
			g.Self.player.consumables.ItemChanged += (id, state) => itemChanges.Add(id);
			// The handler reads usedConsumables when CommandExecuted fires; the single array seen
			// proves the view already holds the command's changes by then.
			g.Logic.CommandExecuted += () => seen.Add(g.Self.currentMissionState.usedConsumables);
			g.Commands.UseConsumable("time_slow");
			// time_slow goes from 3 to 2, and only the entry's amountChanged fires.
			Assert.Equal(new[] { 2 }, amounts);
			Assert.Empty(itemChanges);
			Assert.Equal(new[] { "time_slow" }, Assert.Single(seen));

			// A new entry comes whole; removing it reports null.
			List<KeyValuePair<string, TutorialState>> steps = new List<KeyValuePair<string, TutorialState>>();
			g.Self.sessionTutorials.ItemChanged += (id, state) => steps.Add(new KeyValuePair<string, TutorialState>(id, state));
			g.Commands.AddTutorialStep("tutorial_baseControl_02");
			// The added step's state arrives with hasTriggered set; the removal reports its key
			// with a null state and the entry is gone from the map.
			Assert.True(steps[0].Value.hasTriggered);
			g.Commands.RemoveTutorialStep("tutorial_baseControl_02");
			Assert.Equal("tutorial_baseControl_02", steps[1].Key);
			Assert.Null(steps[1].Value);
			Assert.False(g.Self.sessionTutorials.ContainsKey("tutorial_baseControl_02"));
			Assert.DoesNotContain("tutorial_baseControl_01", g.Self.tutorials);
		}
	}
}
