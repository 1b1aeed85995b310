using MH;
using MH.AI;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Gameplay {
	[Collection("Framework")]
	public class AggroTests {
		/// <summary>
		/// Aggro grows with the mission's time and with each hit taken, stops at its maximum, and
		/// reaching it tells the AI once (patrol ends, the battle cry, the monster may go on).
		/// </summary>
		[Fact]
		public void AggroGrowsToItsMaxOnceAndLetsTheMonsterGo() {
			var m = new Mission("S1_tutor2");
			var logic = m.StartLogic();
			m.Logic.Commands.FinishIntro();

			var monster = new GameObject("m1_wolf_grey_0");
			var mediator = monster.AddComponent<BTMediator>();
			var aggro = monster.AddComponent<AggroSystem>();
			aggro.AggroPerSecond = 10f;
			aggro.AggroPerDamage = 30f;
			aggro.AggroMax = 100f;
			int reached = 0, cries = 0;
			aggro.OnReachMaxAgro += a => reached++;
			aggro.OnBattleCry += () => cries++;

			Host.FrameStep = 0.1f;
			Host.RunFrames(11);
			Assert.InRange(aggro.CurrentAggro, 9f, 11f);
			Assert.False(mediator.IsAggred);
			Assert.False(mediator.Go);

			m.Pause.SetPause(true);
			logic.SetPause(true);
			Host.RunFrames(10);
			Assert.InRange(aggro.CurrentAggro, 9f, 11f);
			logic.SetPause(false);
			m.Pause.SetPause(false);

			aggro.ForceAggro();
			aggro.ForceAggro();
			Host.RunFrames(10);
			Assert.Equal(100f, aggro.CurrentAggro);
			Assert.Equal(1f, aggro.AggroNormalized);
			Assert.Equal(1, reached);
			Assert.Equal(1, cries);
			Assert.True(mediator.Go);
		}
	}
}
