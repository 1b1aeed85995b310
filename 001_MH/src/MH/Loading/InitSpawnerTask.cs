/*
 * Builds the mission from the loaded scene. The scene's parts were registered as it loaded (see
 * LoadingRunner); the Spawner instantiates the player rig and the location preset and opens the
 * HUD, then what it added is registered too, and the location scripts that need the rig's parts
 * are built up again.
 */
using System;
using Evtedor.Gui;
using MH.Achievements;
using Assets.scripts.MH.AI;
using MH.AI;
using MH.WeaponSystem;
using UnityEngine;

namespace MH
{
    public class InitSpawnerTask : LoadingTask
    {
        /// <summary>
        /// The scene components that mission scripts resolve by type.
        /// </summary>
        private static readonly Type[] LocationComponents =
        {
            typeof(GameController), typeof(MissionLogic), typeof(GamePause), typeof(MainContext),
            typeof(RotationController), typeof(MovementController), typeof(ShakeScope), typeof(LookAtController),
            typeof(DeathCameraSetup), typeof(ElfVisionCamera), typeof(BulletTimeCutscene), typeof(RagdollManager),
            typeof(MonsterAttackSlowMo), typeof(VisibilityLayerSwitcher), typeof(PoolManager), typeof(IntroSetup),
            typeof(HostageDeathCutscene), typeof(EndEffectDataHolder),
            typeof(PhysMaterialDataHolder), typeof(WeaponDispatcher), typeof(IngameHUD), typeof(SwipeInput), typeof(MissionEventManager),
        };

        public override void Start()
        {
            var container = ContainerHolder.Container;
            RegisterIfMissing<GameInput>(new GameInput());
            RegisterIfMissing<MissionAchievementManager>(new MissionAchievementManager());
            RegisterIfMissing<ProgressManager>(new ProgressManager());
            container.RegisterInstance(new MonstersPool());

            var spawner = UnityEngine.Object.FindObjectOfType<Spawner>();
            if (spawner == null)
            {
                Fail("No spawner in the location", "INIT_SPAWNER");
                return;
            }
            spawner.Init();
            RegisterLocation();
            // The mission model was built up inside spawner.Init, and the other scripts in their
            // Start, before the HUD it opened and the spawned player were registered: fill in what
            // they still lack.
            container.BuildUp(UnityEngine.Object.FindObjectOfType<MissionModel>());
            container.BuildUp(UnityEngine.Object.FindObjectOfType<BulletTimeCutscene>());
            container.BuildUp(UnityEngine.Object.FindObjectOfType<HostageDeathCutscene>());
            var mission = UnityEngine.Object.FindObjectOfType<MissionLogic>();
            container.BuildUp(mission);
            mission.SetRotationLimit();
            Finish();
        }

        private static void RegisterIfMissing<T>(T instance)
        {
            if (ContainerHolder.Container.Resolve<T>() == null)
            {
                ContainerHolder.Container.RegisterInstance(instance);
            }
        }

        /// <summary>
        /// Registers each location component found in the scene, the main camera, and the objects
        /// resolved by name: the player ("Player" tag), the HUD's world canvas and the end camera.
        /// </summary>
        public static void RegisterLocation()
        {
            var container = ContainerHolder.Container;
            foreach (var type in LocationComponents)
            {
                var component = UnityEngine.Object.FindObjectOfType(type);
                if (component != null)
                {
                    container.RegisterInstance(type, component);
                }
            }
            if (Camera.main != null)
            {
                container.RegisterInstance(Camera.main);
            }
            var player = GameObject.FindWithTag(Tags.Player);
            if (player != null)
            {
                container.RegisterInstance(player.transform, "Player");
                var playerDamage = player.GetComponent<DamageController>();
                if (playerDamage != null)
                {
                    container.RegisterInstance(playerDamage, "Player");
                }
            }
            var hudWorldCanvas = GameObject.Find("HudWorldCanvas");
            if (hudWorldCanvas != null)
            {
                container.RegisterInstance(hudWorldCanvas.transform, "HudWorldCanvas");
            }
            var endCamera = GameObject.Find("EndCamera");
            if (endCamera != null && endCamera.GetComponent<Camera>() != null)
            {
                container.RegisterInstance(endCamera.GetComponent<Camera>(), "EndCamera");
            }
        }
    }
}
