using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.scripts.MH.AI;
using MH;
using MH.AI;
using MH.WeaponSystem;
using UnityEngine;
using UnityEngine.Headless;

namespace Tests.Gameplay {
	/// <summary>
	/// Test data: what a location scene file holds (the spawner and the location's services, the
	/// end camera, the intro, the HUD's world canvas) and its prefabs as the engine stand-in loads
	/// them: the player's rig with the crossbow, the preset with its spawn points, the monsters
	/// with their hit zones. Also the story scene the first mission's intro plays in.
	/// </summary>
	public static class LocationScene {
		static readonly FieldInfo CreatingAsset = typeof(GameObject).Assembly.GetType("UnityEngine.Headless.Engine")
			.GetField("CreatingAsset", BindingFlags.Static | BindingFlags.NonPublic);

		/// <summary>A part of a loaded prefab (an asset, as a bundle's prefab is), not an object of the scene.</summary>
		static GameObject Part(GameObject prefab, string name) {
			CreatingAsset.SetValue(null, true);
			var part = new GameObject(name);
			CreatingAsset.SetValue(null, false);
			part.transform.SetParent(prefab.transform, false);
			return part;
		}

		static readonly FieldInfo Placeholder = typeof(GameObject).GetField("m_Placeholder", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>A bundle's prefab whose content the test gives in full: not blank art that grows what is asked of it.</summary>
		static GameObject Prefab(string name) {
			var prefab = Resources.Load<GameObject>(name);
			Placeholder.SetValue(prefab, false);
			return prefab;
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

		/// <summary>Registers the location scenes and the story scene on the host, and fills the prefabs.</summary>
		public static void Register() {
			foreach (var scene in new[] { "location_region_a", "location_region_b" }) {
				Host.RegisterScene(scene, Build);
			}
			Host.RegisterScene("story_forest", () => new GameObject("SpawnPoint") { tag = "SpawnPoint" });
			Rig();
			foreach (var preset in new[] { "preset_region_a", "preset_region_b" }) {
				var prefab = Resources.Load<GameObject>(preset);
				// The first point respawns once; the second stands in the player's line of fire, on
				// the patrol route (and the way out) ahead; the third far off to the side.
				Set(Point(prefab, "m1", -5, 30), "_maxCount", 2);
				Point(prefab, "m2", 0, 30);
				Point(prefab, "m3", 30, 90);
				foreach (var z in new[] { 40, 80, 150 }) {
					var waypoint = Part(prefab, "Waypoint");
					waypoint.tag = z < 100 ? "PatroolWaypoint" : "EscapeWaypoint";
					waypoint.transform.localPosition = new Vector3(0, 0, z);
					waypoint.AddComponent<Waypoint>();
				}
			}
			foreach (var bundle in new[] { "wolf_grey", "bear_brown", "boss_werewolf" }) {
				var prefab = Prefab(bundle);
				var body = Part(prefab, "Body").AddComponent<SkinnedMeshRenderer>();
				Part(prefab, "Attack").AddComponent<MonsterAttack>();
				var pelvis = Part(Part(prefab, "Skeleton"), "Pelvis");
				body.rootBone = pelvis.transform;
				Set(pelvis.AddComponent<HitDetector>(), "_pointName", "heart");
				pelvis.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
				var head = Part(pelvis, "Head");
				var headZone = head.AddComponent<HitDetector>();
				headZone.BodyPart = BodyPartType.Head;
				Set(headZone, "_pointName", "head");
				head.AddComponent<SphereCollider>().radius = 0.5f;
				prefab.AddComponent<Animation>();
				prefab.AddComponent<CharacterEffectPlayer>().effects = new CharacterEffectPlayer.Effect[0];
				prefab.AddComponent<LODGroup>();
				prefab.AddComponent<AiPreset>();
			}
		}

		static CharacterSpawnPoint Point(GameObject preset, string name, float x, float z) {
			var point = Part(preset, name);
			point.transform.localPosition = new Vector3(x, 0, z);
			return point.AddComponent<CharacterSpawnPoint>();
		}

		/// <summary>The scene file's objects.</summary>
		static void Build() {
			var services = new GameObject("Location");
			services.AddComponent<GameController>();
			services.AddComponent<GamePause>();
			services.AddComponent<MissionLogic>();
			services.AddComponent<MainContext>();
			services.AddComponent<MissionModel>();
			// The kill scene's camera, effects and curves (slow motion eased back to normal speed).
			var cutscene = services.AddComponent<BulletTimeCutscene>();
			Set(cutscene, "_screenEffectPrefab", Resources.Load<GameObject>("CutsceneScreenEffect"));
			Set(cutscene, "_cutsceneCameraPrefab", Resources.Load<GameObject>("CutsceneCamera").GetComponent<Camera>());
			Set(cutscene, "_blowEffectPrefab", Resources.Load<GameObject>("BlowEffect"));
			foreach (var curve in new[] { "_bulletTimescaleCurve", "_positionDampingCurve", "_rotationDampingCurve", "_followPosition1To2Curve", "_outroGlobalTimescaleCurve" }) {
				Set(cutscene, curve, new AnimationCurve(new Keyframe(0, 0.01f), new Keyframe(2, 1)));
			}
			Set(services.AddComponent<HostageDeathCutscene>(), "_cutsceneCameraPrefab", Resources.Load<GameObject>("HostageCutsceneCamera").GetComponent<Camera>());
			services.AddComponent<VisibilityLayerSwitcher>();
			services.AddComponent<PoolManager>();
			services.AddComponent<RagdollManager>();
			services.AddComponent<MissionEventManager>();
			services.AddComponent<SwipeInput>();
			Set(services.AddComponent<Spawner>(), "_prefabs", new List<GameObject> { Resources.Load<GameObject>("PlayerRig") });
			new GameObject("EndCamera").AddComponent<Camera>();
			var intro = new GameObject("IntroSetup");
			new GameObject("IntroCamera").AddComponent<Camera>().transform.SetParent(intro.transform, false);
			intro.AddComponent<IntroSetup>();
			new GameObject("HudWorldCanvas").AddComponent<RectTransform>();
			new GameObject("QualityManager").AddComponent<QualityManager>();
		}

		/// <summary>
		/// The player's rig, the spawner's prefab: the view's rotation, the main camera with the
		/// death scene's parts, the monster attack's coordinator, and the dispatcher with the
		/// crossbow's bundle (the weapon with its clip, state machine and model) and its bolt.
		/// </summary>
		static void Rig() {
			var rig = Resources.Load<GameObject>("PlayerRig");
			rig.tag = "Player";
			rig.AddComponent<RotationController>();
			rig.AddComponent<MovementController>();
			var deathCamera = rig.AddComponent<DeathCameraSetup>();
			var camera = Part(rig, "MainCamera").AddComponent<Camera>();
			camera.tag = "MainCamera";
			deathCamera.MainCamera = camera.transform;
			camera.gameObject.AddComponent<ElfVisionCamera>();
			camera.gameObject.AddComponent<ShakeScope>();
			deathCamera.LevelQuad = Part(rig, "LevelQuad");
			deathCamera.DeathArmsRoot = Part(rig, "DeathArms");
			deathCamera.DeathArmsRoot.AddComponent<Animator>();
			rig.AddComponent<MonsterAttackSlowMo>();

			var prefab = Prefab("crossbow_r1");
			// The weapon viewer's markers for its whole view.
			Part(prefab, "view-whole").AddComponent<Camera>();
			Part(prefab, "center-whole");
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
			rig.AddComponent<EndEffectDataHolder>();
			Set(rig.AddComponent<WeaponDispatcher>(), "_cameraController", cameraController);
		}
	}
}
