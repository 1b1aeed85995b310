using System;
using System.Linq;
using Evtedor;
using MH;
using MH.AI;
using MH.WeaponSystem;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Gameplay {
	/// <summary>A mission played from the menu with a location scene, as the game loads it.</summary>
	[Collection("Framework")]
	public class LocationJobsTests {
		/// <summary>
		/// Play → intro → close: monsters spawn and patrol; a head shot kills a wolf into its Dead
		/// state; the last kill wins through the bullet-time cutscene and the result screen pays
		/// the reward; Next plays the next mission, whose time-out and restart bring the intro
		/// back with one HUD; each load leaves only its state's screens open.
		/// </summary>
		[Fact]
		public void AMissionPlaysFromTheMenuToItsResultAndOn() {
			using (var h = new Hunt()) {
				h.Play("S1_tutor2");
				Assert.Equal(new[] { "IngameHUD", "IntroWindow" }, h.Screens());
				h.CloseIntro();
				Assert.Equal(MissionState.InProgress, h.Mission.State);
				Assert.Equal(3, h.Monsters.Length);
				Assert.All(h.Monsters, m => Assert.Equal(BTMediator.MainFsmState.Patrol, m.MainState));

				int soft = h.Logic.Queries.GetResourceAmount("soft");
				var wolves = new[] { "m1", "m2" }.Select(point => h.Monsters.Single(m => m.name.StartsWith(point))).ToArray();
				h.Hit(wolves[0], BodyPartType.Head, 100);
				Host.RunFrames(2);
				Assert.Equal(BTMediator.HealthFsmState.Dead, wolves[0].HealthState);

				// The other wolf, worn down by earlier hits, takes the last shot down the line of fire
				// (in the body): the head kill pays 30, the body kill 10, the win 100.
				h.Hit(wolves[1], BodyPartType.NotDefined, 90);
				h.Aim();
				h.Fire();
				Assert.Equal(MissionState.Complete, h.Mission.State);
				Assert.True(BulletTime.IsCutSceneStarted);
				Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<MissionResultsScreen>() != null));
				Assert.True(h.Context.MissionSuccess);
				Assert.Equal(soft + 30 + 10 + 100, h.Logic.Queries.GetResourceAmount("soft"));

				h.Model.NextLevel();
				h.WaitForIntro();
				Assert.Equal("S1_m3", h.Logic.Data.self.currentMissionId);
				Assert.Equal(new[] { "IngameHUD", "IntroWindow" }, h.Screens());
				h.CloseIntro();
				h.PassTime(5);
				Assert.Equal(115, (int) Math.Round(h.Mission.TimeRemaning.TotalSeconds));
				h.PassTime(120);
				Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<MissionResultsScreen>() != null));
				Assert.Equal(MissionState.Defeat, h.Mission.State);

				Host.RunFrame();
				h.Gui.TryGet<MissionResultsScreen>().RestartLevel();
				h.WaitForIntro();
				Assert.Equal(new[] { "IngameHUD", "IntroWindow" }, h.Screens());
				h.CloseIntro();
				Assert.Equal(MissionState.InProgress, h.Mission.State);
				Assert.Equal(3, h.Monsters.Length);
			}
		}

		/// <summary>The app reloads while a restart reloads the location: that reload stops, and the game comes back to the menu with no exception.</summary>
		[Fact]
		public void AnAppReloadDuringALocationReloadStopsIt() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				GameStateManager.ReloadLocation();
				Host.RunFrames(2);
				bool loaded = false;
				var exceptions = new System.Collections.Generic.List<string>();
				Application.logMessageReceived += (text, stack, type) => {
					loaded |= text == "Location loaded";
					if (type == LogType.Exception) exceptions.Add(text + stack);
				};
				GameStateManager.ReloadApp("test");
				Assert.True(h.Game.RunUntil(() => loaded));
				h.Game.RunFor(1);
				Assert.Empty(exceptions);
				Assert.Equal(GameState.Menu, GameStateManager.GameState);
			}
		}

		/// <summary>
		/// Fault 1: the location's scripts find each other as the scene loads (the intro takes the
		/// camera), and once the spawner has placed the rig they have its parts: the view keeps to
		/// the mission's limits, and a monster going for the hostage plays the hostage's death
		/// scene through the rig's HUD and camera, whose end loses the hunt.
		/// </summary>
		[Fact]
		public void TheLocationsScriptsGetTheScenesAndTheRigsParts() {
			using (var h = new Hunt()) {
				h.Play("S1_contract_b");
				var intro = UnityEngine.Object.FindObjectOfType<IntroSetup>();
				Assert.Same(intro.Camera, h.Game.Resolve<CameraStack>().TopCamera);
				Assert.Equal(MissionState.Intro, h.Mission.State);
				h.CloseIntro();
				var rotation = GameObject.FindWithTag("Player").GetComponent<RotationController>();
				Assert.Equal(60f, (float) typeof(RotationController).GetField("_hMax", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(rotation));

				var hostage = new GameObject("Hostage").AddComponent<Hostage>();
				hostage.Init(false);
				var monster = h.Monsters[0];
				monster.Target = hostage.gameObject;
				var before = h.Game.Resolve<CameraStack>().TopCamera;
				monster.RequestAttack();
				Assert.NotSame(before, h.Game.Resolve<CameraStack>().TopCamera);
				Assert.True(h.Game.RunUntil(() => h.Mission.State == MissionState.Defeat));
				Assert.Same(before, h.Game.Resolve<CameraStack>().TopCamera);
				Assert.Equal(MissionFailReason.HostageKilled, h.Mission.FailReason);
			}
		}

		/// <summary>
		/// The hostage contract, loaded as the map's Play loads it, is won by lasting: with its
		/// kills made and the hostage alive, the hunt goes on until its time runs out, which wins it.
		/// </summary>
		[Fact]
		public void TheHostageContractIsWonWhenItsTimeRunsOutWithTheHostageAlive() {
			using (var h = new Hunt()) {
				Evtedor.GameStateManager.LoadMission("S1_contract_b");
				h.WaitForIntro();
				h.CloseIntro();
				new GameObject("Hostage").AddComponent<Hostage>().Init(false);
				foreach (var monster in h.Monsters.Take(2)) {
					h.Hit(monster, BodyPartType.Head, 1000);
				}
				Host.RunFrames(2);
				Assert.Equal(MissionState.InProgress, h.Mission.State);
				h.PassTime(180);
				Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<MissionResultsScreen>() != null));
				Assert.Equal(MissionState.Win, h.Mission.State);
			}
		}

		/// <summary>
		/// Fault 2, and monsters attacking one at a time: a second monster asking meanwhile
		/// waits, the first one's death lets it attack, and its landed attack ends the hunt; with a
		/// kill made, the player continues: the location comes back with its intro and one HUD.
		/// </summary>
		[Fact]
		public void ALandedAttackEndsTheHuntAndContinuingBringsTheIntroBack() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var slowMo = h.Game.Resolve<MonsterAttackSlowMo>();
				var monsters = h.Monsters;
				var player = GameObject.FindWithTag("Player");
				monsters[0].Target = player;
				monsters[1].Target = player;
				monsters[0].RequestAttack();
				monsters[1].RequestAttack();
				Assert.True(monsters[0].IsAttackApproved);
				Assert.False(monsters[1].IsAttackApproved);

				h.Hit(monsters[0], BodyPartType.Head, 1000);
				Assert.True(monsters[1].IsAttackApproved);
				Assert.Same(monsters[1].GetComponent<DamageController>(), slowMo.MonsterDamageController);
				// The fatality tells of the player's death before the attack lands.
				h.Game.Resolve<GameController>().OnPlayerDeath();
				monsters[1].GetComponentInChildren<MonsterAttack>().AttackHappened();
				Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<ConsumableRestartHuntScreen>() != null));

				h.Logic.Commands.AddDebugResources("hard", 100);
				h.Logic.Commands.BuyConsumable("save_progress", "hard");
				Host.RunFrame();
				h.Gui.TryGet<ConsumableRestartHuntScreen>().OnUse();
				h.WaitForIntro();
				Assert.Equal(new[] { "IngameHUD", "IntroWindow" }, h.Screens());
				Assert.Equal(MissionState.Intro, h.Mission.State);
			}
		}

		/// <summary>
		/// Fault 3: the killing hit is reported as a death: the monster's health machine goes to
		/// Dead, and the monster can attack no more.
		/// </summary>
		[Fact]
		public void AKillingHitPutsTheMonsterIntoItsDeath() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var bear = h.Monsters.Single(m => m.name.Contains("bear"));
				h.Hit(bear, BodyPartType.NotDefined, 1000);
				Host.RunFrames(2);
				Assert.Equal(BTMediator.HealthFsmState.Dead, bear.HealthState);
				Assert.False(bear.GetComponentInChildren<MonsterAttack>().enabled);
			}
		}

		/// <summary>
		/// Fault 4: a killed monster's body is cleared after its def's time after death, and its
		/// spawn point, which respawns, sends the next one; no more than the mission's monster
		/// limit are out at once.
		/// </summary>
		[Fact]
		public void AKilledMonsterIsClearedAndItsPointSpawnsAgain() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				Assert.Equal(3, h.Monsters.Length);
				var first = h.Monsters.Single(m => m.name.StartsWith("m1"));
				h.Hit(first, BodyPartType.Head, 1000);
				Assert.True(h.Game.RunUntil(() => h.Monsters.Count(m => m.name.StartsWith("m1") && m.GetComponent<DamageController>().Alive) == 1, 30));
				Assert.Equal(3, h.Monsters.Length);
			}
		}

		/// <summary>
		/// Fault 5: the boss mission's shipped data sets up the boss's hit sequence (it takes
		/// damage at target points), and the win reports the mission and shows the result.
		/// </summary>
		[Fact]
		public void TheBossTakesItsHitSequence() {
			using (var h = new Hunt()) {
				h.Play("S1_boss1");
				h.CloseIntro();
				var boss = h.Monsters[0];
				Assert.Equal(DamageController.DamageMode.TargetPoint, boss.GetComponent<DamageController>().Mode);

				// Killed at its marked point off the ground (on a spline, where no kill scene plays),
				// the boss wins the mission.
				boss.gameObject.AddComponent<SplineAgent>();
				h.Hit(boss, BodyPartType.Head, 5000);
				Assert.True(h.Game.RunUntil(() => h.Gui.TryGet<MissionResultsScreen>() != null));
				Assert.True(h.Context.MissionSuccess);
			}
		}

		/// <summary>
		/// J1: the loading queue preloads the monsters the spawn points will send, up to the
		/// mission's monster limit, before the intro opens.
		/// </summary>
		[Fact]
		public void LoadingAMissionPreloadsItsMonsters() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				var preloaded = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.Queue<GameObject>>) typeof(Assets.scripts.MH.AI.MonstersPool)
					.GetField("_preloadedMonsters", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(h.Game.Resolve<Assets.scripts.MH.AI.MonstersPool>());
				Assert.Equal(2, preloaded["wolf_grey"].Count);
				Assert.Single(preloaded["bear_brown"]);
				Assert.Empty(h.Monsters);
			}
		}

		/// <summary>
		/// J18: the HUD's pause stops the mission clock and opens the pause screen; resuming
		/// closes it and the clock goes on.
		/// </summary>
		[Fact]
		public void PauseStopsTheClockAndShowsThePauseScreen() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				h.Model.TogglePause();
				Assert.True(BulletTime.IsPaused);
				Assert.NotNull(h.Gui.TryGet<PauseScreen>());
				h.PassTime(30);
				Host.RunFrames(3);
				Assert.Equal(120, (int) Math.Round(h.Mission.TimeRemaning.TotalSeconds));

				h.Model.TogglePause();
				Assert.False(BulletTime.IsPaused);
				Assert.Null(h.Gui.TryGet<PauseScreen>());
				h.PassTime(10);
				Assert.Equal(110, (int) Math.Round(h.Mission.TimeRemaning.TotalSeconds));
			}
		}

		/// <summary>
		/// J14: a time slow used in the hunt slows the world to its value and the mission clock
		/// with it, is spent from the player's stock, and normal speed comes back when the mission
		/// ends.
		/// </summary>
		[Fact]
		public void TimeSlowSlowsTheWorldUntilTheMissionEnds() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				int before = h.Logic.Data.self.player.consumables["time_slow"].amount;
				h.Mission.SetSlowUsed();
				h.Logic.Commands.UseConsumable("time_slow");
				ConsumableFactory.GetConsumable("time_slow").Execute();
				Assert.Equal(0.5f, BulletTime.GlobalTimeScale);
				Assert.Equal(before - 1, h.Logic.Data.self.player.consumables["time_slow"].amount);
				h.PassTime(20);
				Assert.Equal(110, (int) Math.Round(h.Mission.TimeRemaning.TotalSeconds));

				h.PassTime(300);
				Assert.True(h.Game.RunUntil(() => h.Mission.State == MissionState.Defeat));
				Assert.Equal(1f, BulletTime.GlobalTimeScale);
			}
		}

		/// <summary>
		/// J8 and J9: the rig comes armed with the equipped crossbow; the scope narrows the camera
		/// to the weapon's aim zoom and the zoom slider on to its max zoom; a shot spends the
		/// clip's only bolt and the weapon's machine reloads it.
		/// </summary>
		[Fact]
		public void TheScopeZoomsAndAShotSpendsTheClipWhichIsReloaded() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var dispatcher = h.Game.Resolve<WeaponDispatcher>();
				var weapon = (ProjectileWeapon) dispatcher.ActiveWeapon;
				Assert.Equal("crossbow_r1_standart", weapon.Id);
				var camera = Camera.main;
				float fov = camera.fieldOfView;
				h.Aim();
				Host.RunFrames(30);
				Assert.Equal(fov / 2, camera.fieldOfView, 3);
				dispatcher.CameraController.UpdateZoom(1f);
				Assert.Equal(fov / 4, camera.fieldOfView, 3);

				h.Fire();
				Assert.Equal(0, weapon.Clip.AmmoCurrent);
				Assert.True(h.Game.RunUntil(() => weapon.Clip.AmmoCurrent == 1 && !weapon.IsReloading));
			}
		}

		/// <summary>
		/// The crossbow's elf vision time shows the vision button in the scope and puts
		/// extra_vision on the boost bar; the vision drains while on, and the boost refills it.
		/// </summary>
		[Fact]
		public void ElfVisionShowsInTheScopeAndExtraVisionRefillsIt() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var vision = UnityEngine.Object.FindObjectOfType<ElfVisionModel>();
				var button = (UnityEngine.UI.Toggle) typeof(ElfVisionModel).GetField("_elfvisionButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(vision);
				var bar = (UnityEngine.UI.Slider) typeof(ElfVisionModel).GetField("_elfvisionBar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(vision);
				h.Aim();
				Assert.True(button.gameObject.activeSelf);

				vision.SwitchActive();
				Host.RunFrames(60);
				Assert.InRange(bar.value, 0.1f, 0.9f);
				// The HUD's boost bar lists extra_vision; a click uses it.
				var extraVision = h.Gui.TryGet<IngameHUD>().GetComponentInChildren<ConsumableModelIngame>().GetComponentsInChildren<ConsumableItem>().Single(i => i.Id == "extra_vision");
				int before = h.Logic.Data.self.player.consumables["extra_vision"].amount;
				extraVision.OnClick();
				Host.RunFrames(60);
				Assert.Equal(1f, bar.value);
				Assert.Equal(before - 1, h.Logic.Data.self.player.consumables["extra_vision"].amount);
			}
		}

		/// <summary>
		/// A monster's aggro grows with the hunt's time, stands still in a pause, and a hit takes
		/// it to its maximum, which tells the AI once: the monster goes for the player.
		/// </summary>
		[Fact]
		public void AggroGrowsWithTimeAndAHitLetsTheMonsterGo() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var bear = h.Monsters.Single(m => m.name.Contains("bear"));
				var aggro = bear.GetComponent<AggroSystem>();
				int reached = 0;
				aggro.OnReachMaxAgro += a => reached++;
				Host.RunFrames(30);
				float grown = aggro.CurrentAggro;
				Assert.InRange(grown, 0.5f, 1.5f);
				h.Model.TogglePause();
				Host.RunFrames(30);
				Assert.Equal(grown, aggro.CurrentAggro);
				h.Model.TogglePause();

				h.Hit(bear, BodyPartType.NotDefined, 1);
				Host.RunFrames(2);
				Assert.Equal(1f, aggro.AggroNormalized);
				Assert.Equal(1, reached);
				Assert.True(bear.Go);
			}
		}

		/// <summary>
		/// A monster whose killing bolt is in flight asks to attack while another attacks
		/// and is suspended; the bolt's landing kills it, and its movement stays off.
		/// </summary>
		[Fact]
		public void AMonsterKilledWhileWaitingToAttackStaysStill() {
			using (var h = new Hunt()) {
				h.Play("S1_m3");
				h.CloseIntro();
				var monsters = h.Monsters;
				var player = GameObject.FindWithTag("Player");
				monsters[0].Target = player;
				monsters[1].Target = player;
				var head = Hunt.Part(monsters[1], BodyPartType.Head);
				head.Hit(1000, h.Game.Resolve<WeaponDispatcher>(), null);
				monsters[0].RequestAttack();
				monsters[1].RequestAttack();
				Assert.True(monsters[1].IsSuspended);
				head.ImpactHappened();
				Assert.False(monsters[1].GetComponent<NavMeshAgent>().enabled);
			}
		}

		/// <summary>
		/// A location that fails to load (its scene holds no spawner) brings up the reload dialog,
		/// whose button reloads the game into the menu; so does a failed reload of the location.
		/// </summary>
		[Fact]
		public void AFailedLocationLoadOffersTheReloadIntoTheMenu() {
			using (var game = new Tests.Boot.StartedGame()) {
				GameStateManager.LoadMission("S1_m3");
				Assert.True(game.RunUntil(() => game.Gui.TryGet<Evtedor.Gui.Controllers.SimpleDialog>() != null, 10));
				bool loaded = false;
				Application.logMessageReceived += (text, stack, type) => loaded |= text == "Location loaded";
				game.Gui.TryGet<Evtedor.Gui.Controllers.SimpleDialog>()._controls._okButton.onClick.Invoke();
				Assert.True(game.RunUntil(() => loaded));
				Assert.Equal(GameState.Menu, GameStateManager.GameState);
				// A restart's reload of that location fails the same way.
				GameStateManager.ReloadLocation();
				Assert.True(game.RunUntil(() => game.Gui.TryGet<Evtedor.Gui.Controllers.SimpleDialog>() != null, 10));
			}
		}
	}
}
