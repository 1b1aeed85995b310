using System;
using MH;
using MH.AI;
using MH.WeaponSystem;
using UnityEngine;
using Xunit;
using TimeProvider = Elravan.Common.TimeProvider;

namespace Tests.Gameplay {
	[Collection("Framework")]
	public class MissionTests {
		/// <summary>
		/// The countdown of a timed mission: it starts with the intro's end, stands still while
		/// paused, runs at the time_slow factor once the slow-down is used, and past zero fails the
		/// mission for lack of time.
		/// </summary>
		[Fact]
		public void TimerPausesSlowsDownAndFailsAtZero() {
			var m = new Mission("S1_m3");
			var logic = m.StartLogic();
			bool started = false;
			m.Controller.OnMissionStarted += () => started = true;

			m.Logic.Commands.FinishIntro();
			Assert.True(started);
			Assert.Equal(MissionState.InProgress, logic.State);

			logic.StartTimer();
			m.Clock.Now += 10000;
			Assert.Equal(110, (int) Math.Round(logic.TimeRemaning.TotalSeconds));

			m.Pause.SetPause(true);
			logic.SetPause(true);
			m.Clock.Now += 30000;
			Assert.Equal(110, (int) Math.Round(logic.TimeRemaning.TotalSeconds));
			m.Pause.SetPause(false);
			logic.SetPause(false);
			m.Clock.Now += 10000;
			Assert.Equal(100, (int) Math.Round(logic.TimeRemaning.TotalSeconds));

			logic.SetSlowUsed();
			m.Clock.Now += 20000;
			Assert.Equal(90, (int) Math.Round(logic.TimeRemaning.TotalSeconds));

			m.Clock.Now += 200000;
			Assert.True(logic.TimeRemaning.TotalMilliseconds < 0);
			Assert.Equal(MissionFailReason.TimeElapsed, logic.FailReason);
			Assert.Equal(MissionState.Failed, logic.State);
		}

		/// <summary>A hit on the monster's part, as HitDetector.Hit passes it on.</summary>
		static void Hit(GameObject monster, BodyPartType part, float amount) {
			var detector = new GameObject(part.ToString()).AddComponent<HitDetector>();
			detector.transform.SetParent(monster.transform, false);
			detector.BodyPart = part;
			monster.GetComponent<DamageController>().Hit(new DamageData(monster, null, null, detector, amount));
		}

		/// <summary>
		/// A monster takes a hit's damage times its body part's multiplier; the killing hit is sent
		/// to the shared logic with that part (its kill reward), and the last kill the mission asks
		/// for completes it.
		/// </summary>
		[Fact]
		public void DamageByBodyPartAndTheKillReachTheSharedLogic() {
			var m = new Mission("S1_tutor2");
			ContainerHolder.Container.RegisterInstance(new GameObject("SlowMo").AddComponent<MonsterAttackSlowMo>());
			var logic = m.StartLogic();
			m.Logic.Commands.FinishIntro();
			DamageData completed = null;
			m.Controller.OnMissionCompleted += d => completed = d;
			int softBefore = m.Logic.Queries.GetResourceAmount("soft");

			GameObject Monster(string name) {
				var monster = new GameObject(name);
				var stats = monster.AddComponent<CharacterStats>();
				stats.CurrentPreset = m.Logic.Defs.monsters["wolf_grey"];
				stats.DefId = "wolf_grey";
				monster.AddComponent<DamageController>().Init(null);
				return monster;
			}

			var first = Monster("m1_wolf_grey_0");
			var damage = first.GetComponent<DamageController>();
			Hit(first, BodyPartType.Head, 30);
			Assert.Equal(40f, damage.Health);
			Assert.Equal(0, m.Logic.Queries.GetKillsCount());

			Hit(first, BodyPartType.Body, 40);
			Assert.False(damage.Alive);
			Assert.Equal(1, m.Logic.Queries.GetKillsCount());
			Assert.Equal(softBefore + 10, m.Logic.Queries.GetResourceAmount("soft"));
			Assert.Null(completed);

			var second = Monster("m2_wolf_grey_0");
			Hit(second, BodyPartType.Head, 50);
			Assert.Equal(2, m.Logic.Queries.GetKillsCount());
			// The head kill pays 30, and completing the mission its reward of 100.
			Assert.Equal(softBefore + 10 + 30 + 100, m.Logic.Queries.GetResourceAmount("soft"));
			Assert.NotNull(completed);
			Assert.Equal(MissionState.Complete, logic.State);
		}
	}
}
