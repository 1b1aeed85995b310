using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Assets.scripts.MH.AI;
using Elravan.Resources;
using Evtedor.Gui;
using MH;
using MH.AI;
using MH.WeaponSystem;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Tests.Gameplay {
	/// <summary>
	/// A mission location loaded as the game loads it: the menu's services and GUI kept from the
	/// menu, the location scene (its services, the spawner, the intro) built by the scene's builder,
	/// the spawner's player rig and the location preset with its spawn points as loaded prefabs, and
	/// LocationInitializer's queue run to its end.
	/// </summary>
	class Location : IDisposable {
		public readonly Mission M;
		public readonly GuiManager Gui;
		public readonly ResourceStorage Storage;
		public bool Loaded;

		static readonly FieldInfo CreatingAsset = typeof(GameObject).Assembly.GetType("UnityEngine.Headless.Engine")
			.GetField("CreatingAsset", BindingFlags.Static | BindingFlags.NonPublic);

		/// <summary>A part of a loaded prefab (an asset, as a bundle's prefab is), not an object of the scene.</summary>
		public static GameObject Part(GameObject prefab, string name) {
			CreatingAsset.SetValue(null, true);
			var part = new GameObject(name);
			CreatingAsset.SetValue(null, false);
			part.transform.SetParent(prefab.transform, false);
			return part;
		}

		static void Set(object target, string field, object value) {
			for (var type = target.GetType(); type != null; type = type.BaseType) {
				var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (info != null) {
					info.SetValue(target, value);
					return;
				}
			}
		}

		/// <summary>
		/// Arms the player's rig: the dispatcher, the weapon camera and the crossbow's bundle (the
		/// weapon with its clip, state machine and model) with its bolt.
		/// </summary>
		static void Arm(GameObject rig, Camera camera) {
			var prefab = Resources.Load<GameObject>("crossbow_r1");
			prefab.SetActive(false);
			var model = Part(prefab, "crossbow_model");
			model.AddComponent<Animator>();
			Part(model, "SHOOT");
			Part(model, "CAMERA_MOUNT");
			prefab.AddComponent<WeaponClip>();
			prefab.AddComponent<WeaponSystem.WeaponFSM>();
			prefab.AddComponent<WeaponNodeCanvasMediator>();
			prefab.AddComponent<MecanimEventSystem.MesSpeedManager>();
			prefab.AddComponent<WeaponAnimation>();
			var weapon = prefab.AddComponent<ProjectileWeapon>();
			var constructor = new WeaponConstructor();
			Set(constructor, "_weaponSkinMesh", model);
			Set(weapon, "Constructor", constructor);
			Set(weapon, "_id", "crossbow_r1_standart");
			Resources.Load<GameObject>("bolt").AddComponent<SimpleProjectile>();

			var cameraController = camera.gameObject.AddComponent<WeaponCameraController>();
			foreach (var field in new[] { "_mainCamera", "_weaponCamera", "_powerUpCamera" }) {
				Set(cameraController, field, camera);
			}
			camera.gameObject.AddComponent<ShakeScope>();
			var effects = rig.AddComponent<EndEffectDataHolder>();
			var effectsField = typeof(EndEffectDataHolder).GetField("_endEffects", BindingFlags.Instance | BindingFlags.NonPublic);
			effectsField.SetValue(effects, Array.CreateInstance(effectsField.FieldType.GetElementType(), 0));
			Set(rig.AddComponent<WeaponDispatcher>(), "_cameraController", cameraController);
		}

		public Location(string missionId, bool armed = false) {
			M = new Mission(missionId);
			UnityEngine.Object.DontDestroyOnLoad(M.Controller.gameObject);
			Storage = new ResourceStorage(new Elravan.Evtedor.Resources.CDN.BundleProvider("http://127.0.0.1:1/",
				new StringBuilder("{\"bundles\":{}}"), new List<int> { 1 }, new List<float> { 0.01f }));
			Storage.InitStorage();

			var canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasScaler>();
			var modal = new GameObject("ModalCanvas");
			modal.AddComponent<RectTransform>();
			modal.AddComponent<Canvas>();
			modal.AddComponent<CanvasScaler>();
			modal.AddComponent<ModalCanvas>();
			new GameObject("Modal").AddComponent<RectTransform>().SetParent(modal.transform, false);
			UnityEngine.Object.DontDestroyOnLoad(canvas);
			UnityEngine.Object.DontDestroyOnLoad(modal);
			Gui = new GuiManager(canvas.transform);
			Gui.Init(new GameGuiFactory(new BasicResourceSystem(), new GuiMap()));
			var c = ContainerHolder.Container;
			c.RegisterInstance(Gui);
			c.RegisterInstance(new Localization());
			c.RegisterInstance(new StoriesManager());
			c.RegisterSingleton<SpendResourcesTool>();
			c.RegisterSingleton<MH.PeriodCounters.PeriodCountersManager>();
			c.RegisterSingleton<MH.Offers.OffersManager>();
			c.RegisterSingleton<MH.Presents.PresentsManager>();
			c.RegisterSingleton<MH.Incomings.IncomingManager>();
			Evtedor.GameStateManager.SetGuiManager(Gui);
			foreach (var service in new[] { typeof(EnergyModel), typeof(Evtedor.Models.NewsModel), typeof(Evtedor.Models.PlayerModel), typeof(MH.SponsorPay.SponsorPayManager) }) {
				var go = new GameObject(service.Name);
				UnityEngine.Object.DontDestroyOnLoad(go);
				c.RegisterInstance(service, go.AddComponent(service));
			}

			Host.RegisterScene(M.Logic.Defs.missions[missionId].unitySceneName, () => {
				var services = new GameObject("Location");
				services.AddComponent<MissionLogic>();
				services.AddComponent<MainContext>();
				services.AddComponent<MissionModel>();
				services.AddComponent<BulletTimeCutscene>();
				services.AddComponent<VisibilityLayerSwitcher>();
				services.AddComponent<PoolManager>();
				services.AddComponent<RagdollManager>();
				var spawner = services.AddComponent<Spawner>();
				var player = Resources.Load<GameObject>("PlayerRig");
				typeof(Spawner).GetField("_prefabs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(spawner, new List<GameObject> { player });
				new GameObject("EndCamera").AddComponent<Camera>();
				var intro = new GameObject("IntroSetup");
				new GameObject("IntroCamera").AddComponent<Camera>().transform.SetParent(intro.transform, false);
				intro.AddComponent<IntroSetup>();
			});
			// The player's rig, the spawner's prefab: the player with the cameras of the death
			// scene, the monster attack's coordinator and the hostage's cutscene.
			var rig = Resources.Load<GameObject>("PlayerRig");
			rig.tag = "Player";
			var deathCamera = rig.AddComponent<DeathCameraSetup>();
			deathCamera.MainCamera = Part(rig, "MainCamera").AddComponent<Camera>().transform;
			deathCamera.MainCamera.tag = "MainCamera";
			deathCamera.MainCamera.gameObject.AddComponent<ElfVisionCamera>();
			deathCamera.LevelQuad = Part(rig, "LevelQuad");
			deathCamera.DeathArmsRoot = Part(rig, "DeathArms");
			deathCamera.DeathArmsRoot.AddComponent<Animator>();
			rig.AddComponent<MonsterAttackSlowMo>();
			rig.GetComponent<HostageDeathCutscene>();
			if (armed) {
				Arm(rig, deathCamera.MainCamera.GetComponent<Camera>());
			}
			Resources.Load<GameObject>("Gui/IntroWindow").AddComponent<Intro>();
			var preset = Resources.Load<GameObject>(M.Logic.GetCurrentMissionPreset().scenePresetName);
			foreach (var point in new[] { "m1", "m2", "m3" }) {
				Part(preset, point).AddComponent<CharacterSpawnPoint>();
			}
			foreach (var bundle in new[] { "wolf_grey", "bear_brown" }) {
				var prefab = Resources.Load<GameObject>(bundle);
				Part(prefab, "Body").AddComponent<SkinnedMeshRenderer>();
				Part(prefab, "Attack").AddComponent<MonsterAttack>();
				var pelvis = Part(Part(prefab, "Skeleton"), "Pelvis");
				pelvis.AddComponent<HitDetector>();
				Part(pelvis, "Head").AddComponent<HitDetector>().BodyPart = BodyPartType.Head;
				prefab.AddComponent<Animation>();
				prefab.AddComponent<CharacterEffectPlayer>();
			}

			Evtedor.GameStateManager.SetGameState(Evtedor.GameState.Location);
			var initializer = new LocationInitializer(M.Logic, Gui);
			initializer.Done += () => Loaded = true;
			initializer.Init();
			for (int i = 0; i < 600 && !Loaded; i++) {
				Host.RunFrame();
			}
			Host.RunFrame();
		}

		public MissionLogic Logic { get { return Find<MissionLogic>(); } }
		public MissionContext Context { get { return Find<MainContext>().MissionContext; } }

		/// <summary>The intro closed as its button closes it: the hunt begins.</summary>
		public void Start() {
			Gui.TryGet<IntroWindow>().CloseIntro();
			Host.RunFrame();
		}

		/// <summary>A hit that kills the monster, as HitDetector.Hit passes it on.</summary>
		public static void Kill(GameObject monster) {
			var detector = monster.GetComponentInChildren<HitDetector>();
			monster.GetComponent<DamageController>().Hit(new DamageData(monster, null, null, detector, 10000));
		}

		public T Find<T>() where T : UnityEngine.Object {
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		public void Dispose() {
			Storage.UninitStorage();
		}
	}

	[Collection("Framework")]
	public class MissionJobsTests {
		/// <summary>
		/// J1: the loading queue loads the mission's scene, registers the location's parts, lets
		/// the spawner open the HUD and start the mission's context, preloads the monsters the spawn
		/// points will spawn, and ends on the intro window.
		/// </summary>
		[Fact]
		public void LoadingAMissionBuildsTheLocationAndPreloadsItsMonsters() {
			using (var l = new Location("S1_tutor2")) {
				Assert.True(l.Loaded);
				Assert.NotNull(l.Gui.TryGet<IngameHUD>());
				Assert.NotNull(l.Gui.TryGet<IntroWindow>());
				Assert.NotNull(l.Find<MainContext>().MissionContext);
				Assert.Same(l.Find<MissionLogic>(), ContainerHolder.Container.Resolve<MissionLogic>());
				var preloaded = (Dictionary<string, Queue<GameObject>>) typeof(MonstersPool)
					.GetField("_preloadedMonsters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ContainerHolder.Container.Resolve<MonstersPool>());
				Assert.Equal(2, preloaded["wolf_grey"].Count);
				Assert.Single(preloaded["bear_brown"]);
			}
		}
	

		/// <summary>
		/// J2: the intro shows the mission through its own camera with the HUD off; closing it
		/// begins the hunt: the shared logic's mission is in progress, input and the timer are on,
		/// the intro scene is put away and the spawn points send their first monsters.
		/// </summary>
		[Fact]
		public void ClosingTheIntroStartsTheHunt() {
			using (var l = new Location("S1_m3")) {
				var intro = l.Find<IntroSetup>().gameObject;
				Assert.True(l.Context.Intro);
				Assert.Equal(MissionState.Intro, l.Logic.State);
				Assert.Same(intro.GetComponentInChildren<Camera>(), ContainerHolder.Container.Resolve<CameraStack>().TopCamera);

				l.Start();
				Assert.False(l.Context.Intro);
				Assert.Equal(MissionState.InProgress, l.Logic.State);
				Assert.True(ContainerHolder.Container.Resolve<GameInput>().Enabled);
				Assert.False(intro.activeSelf);
				Assert.Null(l.Gui.TryGet<IntroWindow>());
				l.M.Clock.Now += 5000;
				Assert.Equal(115, (int) Math.Round(l.Logic.TimeRemaning.TotalSeconds));
				Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<BTMediator>().Length);
			}
		}

		/// <summary>
		/// J18: the HUD's pause stops the mission clock and opens the pause screen with the
		/// mission's kills and time; resuming closes it and the clock goes on.
		/// </summary>
		[Fact]
		public void PauseStopsTheClockAndShowsThePauseScreen() {
			using (var l = new Location("S1_m3")) {
				l.Start();
				var model = l.Find<MissionModel>();
				model.TogglePause();
				Assert.True(BulletTime.IsPaused);
				Assert.True(l.Context.Paused);
				Assert.NotNull(l.Gui.TryGet<PauseScreen>());
				l.M.Clock.Now += 30000;
				Host.RunFrames(3);
				Assert.Equal(120, (int) Math.Round(l.Logic.TimeRemaning.TotalSeconds));

				model.TogglePause();
				Assert.False(BulletTime.IsPaused);
				Assert.Null(l.Gui.TryGet<PauseScreen>());
				l.M.Clock.Now += 10000;
				Assert.Equal(110, (int) Math.Round(l.Logic.TimeRemaning.TotalSeconds));
			}
		}

		/// <summary>
		/// J17, lost: a hunt that runs out of time with no kill ends in defeat: the result screen
		/// shows the loss, and the restart button begins the same mission again.
		/// </summary>
		[Fact]
		public void TimeOutLosesTheMissionAndRestartBeginsItAgain() {
			using (var l = new Location("S1_m3")) {
				l.Start();
				l.M.Clock.Now += 121000;
				Host.RunFrames(60);
				Assert.Equal(MissionState.Defeat, l.Logic.State);
				Assert.NotNull(l.Gui.TryGet<MissionResultsScreen>());
				Assert.Equal("mission_lose", l.Context.MissionState);
				Assert.False(l.Context.MissionSuccess);

				var lost = l.Logic;
				l.Find<MissionModel>().RestartLevel();
				Assert.Null(l.Gui.TryGet<MissionResultsScreen>());
				// The region's mission of this type (the harness only jumped to this one).
				Assert.Equal(l.M.Logic.Data.self.regions["region_a"].missions["Campaign"], l.M.Logic.Data.self.currentMissionId);
				Assert.Equal("Intro", l.M.Logic.Data.self.currentMissionState.state);
				Host.RunFrames(300);
				Assert.NotSame(lost, l.Logic);
				Assert.Equal(MissionState.Intro, l.Logic.State);
			}
		}

		/// <summary>
		/// J14: a time slow used in the hunt slows the world to its value and the mission clock
		/// with it, is spent from the player's stock, and normal speed comes back when the mission
		/// ends.
		/// </summary>
		[Fact]
		public void TimeSlowSlowsTheWorldUntilTheMissionEnds() {
			using (var l = new Location("S1_m3")) {
				l.Start();
				int before = l.M.Logic.Data.self.player.consumables["time_slow"].amount;
				l.Logic.SetSlowUsed();
				l.M.Logic.Commands.UseConsumable("time_slow");
				ConsumableFactory.GetConsumable("time_slow").Execute();
				Assert.Equal(0.5f, BulletTime.GlobalTimeScale);
				Assert.Equal(before - 1, l.M.Logic.Data.self.player.consumables["time_slow"].amount);
				l.M.Clock.Now += 20000;
				Assert.Equal(110, (int) Math.Round(l.Logic.TimeRemaning.TotalSeconds));

				l.M.Clock.Now += 300000;
				Host.RunFrames(60);
				Assert.Equal(MissionState.Defeat, l.Logic.State);
				Assert.Equal(1f, BulletTime.GlobalTimeScale);
			}
		}
	

		/// <summary>
		/// J6: monsters attack the player one at a time: a second one asking meanwhile waits, the
		/// first one's death lets it attack while kills are still needed, and its landed attack
		/// stops the world and ends the hunt.
		/// </summary>
		[Fact]
		public void MonstersAttackOneAtATimeAndALandedAttackEndsTheHunt() {
			using (var l = new Location("S1_m3")) {
				l.Start();
				var slowMo = ContainerHolder.Container.Resolve<MonsterAttackSlowMo>();
				var monsters = UnityEngine.Object.FindObjectsOfType<BTMediator>();
				var player = GameObject.FindWithTag("Player");
				monsters[0].Target = player;
				monsters[1].Target = player;

				monsters[0].RequestAttack();
				monsters[1].RequestAttack();
				Assert.True(monsters[0].IsAttackApproved);
				Assert.False(monsters[1].IsAttackApproved);
				Assert.Equal(MonsterAttackState.StartAttack, slowMo.State);

				Location.Kill(monsters[0].gameObject);
				Assert.True(monsters[1].IsAttackApproved);
				Assert.True(slowMo.IsInProgress);
				Assert.Same(monsters[1].GetComponent<DamageController>(), slowMo.MonsterDamageController);

				// The fatality (its death cameras need the player's weapon, not built here) tells
				// of the player's death before the attack lands.
				ContainerHolder.Container.Resolve<GameController>().OnPlayerDeath();
				Assert.Equal(MissionFailReason.PlayerKilled, l.Logic.FailReason);
				monsters[1].GetComponentInChildren<MonsterAttack>().AttackHappened();
				Assert.True(BulletTime.IsPaused);
				Host.RunFrames(5);
				// With a kill made, the hunt offers to continue (at once: the player was killed).
				Assert.NotNull(l.Gui.TryGet<ConsumableRestartHuntScreen>());
			}
		}

		/// <summary>
		/// J16 and J17, won: the mission's last kill plays the kill scene (skipped for a flying
		/// target, after its delay), which wins the mission: the result screen shows the win
		/// through the end camera, the reward is paid and the region moves on to its next mission.
		/// </summary>
		[Fact]
		public void TheLastKillPlaysTheKillSceneAndWinsTheMission() {
			using (var l = new Location("S1_tutor2")) {
				l.Start();
				int soft = l.M.Logic.Queries.GetResourceAmount("soft");
				var monsters = UnityEngine.Object.FindObjectsOfType<BTMediator>();
				Location.Kill(monsters[0].gameObject);
				monsters[1].gameObject.AddComponent<SplineAgent>();
				Location.Kill(monsters[1].gameObject);
				Assert.Equal(MissionState.Complete, l.Logic.State);
				Assert.Null(l.Gui.TryGet<MissionResultsScreen>());

				Host.RunFrames(100);
				Assert.NotNull(l.Gui.TryGet<MissionResultsScreen>());
				Assert.Equal("mission_win", l.Context.MissionState);
				Assert.True(l.Context.MissionSuccess);
				Assert.Equal(GameObject.Find("EndCamera").GetComponent<Camera>(), ContainerHolder.Container.Resolve<CameraStack>().TopCamera);
				Assert.True(l.M.Logic.Queries.GetResourceAmount("soft") >= soft + 100);
				Assert.Equal("S1_m3", l.M.Logic.Data.self.regions["region_a"].missions["Campaign"]);
			}
		}
	

		/// <summary>
		/// J7: a monster that goes for the hostage plays the hostage's death scene through its own
		/// camera, and at its end the hostage's death loses the hunt.
		/// </summary>
		[Fact]
		public void AMonsterKillingTheHostageLosesTheHunt() {
			using (var l = new Location("S1_contract_b", true)) {
				l.Start();
				var hostage = new GameObject("Hostage").AddComponent<Hostage>();
				hostage.Init(false);
				var monster = UnityEngine.Object.FindObjectsOfType<BTMediator>()[0];
				monster.Target = hostage.gameObject;
				var cameras = ContainerHolder.Container.Resolve<CameraStack>();
				var before = cameras.TopCamera;

				monster.RequestAttack();
				Assert.NotSame(before, cameras.TopCamera);
				Host.RunFrames(30);
				Assert.NotEqual(MissionState.Defeat, l.Logic.State);

				Host.RunFrames(120);
				Assert.Same(before, cameras.TopCamera);
				Assert.Equal(MissionFailReason.HostageKilled, l.Logic.FailReason);
				Assert.Equal(MissionState.Defeat, l.Logic.State);
				Assert.NotNull(l.Gui.TryGet<MissionResultsScreen>());
			}
		}
	

		/// <summary>
		/// J8 and J9: the player's rig comes armed with the equipped weapon; aiming brings it into
		/// the scope, which narrows the camera to the weapon's aim zoom, and the zoom slider takes
		/// it on up to the weapon's max zoom.
		/// </summary>
		[Fact]
		public void TheScopeZoomsTheCameraToTheWeaponsZoom() {
			using (var l = new Location("S1_tutor2", true)) {
				l.Start();
				Host.FrameStep = 0.1f;
				Host.RunFrames(40);
				var dispatcher = ContainerHolder.Container.Resolve<WeaponDispatcher>();
				var camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
				float fov = camera.fieldOfView;
				Assert.Equal("crossbow_r1_standart", dispatcher.ActiveWeapon.Id);
				Assert.True(dispatcher.ActiveWeapon.gameObject.activeInHierarchy);

				dispatcher.RequestToggleScope();
				Host.RunFrames(40);
				Assert.Equal(WeaponSystem.WeaponFSM.State.Scope, dispatcher.ActiveWeapon.GetComponent<WeaponSystem.WeaponFSM>().CurrentState);
				Assert.Equal(fov / 2, camera.fieldOfView, 3);
				dispatcher.CameraController.UpdateZoom(1f);
				Assert.Equal(fov / 4, camera.fieldOfView, 3);
				Host.FrameStep = 1f / 30f;
			}
		}
	}
}
