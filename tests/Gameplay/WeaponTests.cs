using System.Reflection;
using System.Text;
using System.Collections.Generic;
using Elravan.Resources;
using MH;
using MH.WeaponSystem;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Gameplay {
	[Collection("Framework")]
	public class WeaponTests {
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
		/// The player's equipped weapon, built by the dispatcher from the player's data: a shot
		/// from the HUD goes through the weapon state machine (only in scope for a weapon that
		/// can't shoot blind) and spends the clip's only round, and the empty clip is reloaded by
		/// the machine's reload state.
		/// </summary>
		[Fact]
		public void ShotSpendsTheClipAndTheStateMachineReloadsIt() {
			var m = new Mission("S1_tutor2");
			var storage = new ResourceStorage(new Elravan.Evtedor.Resources.CDN.BundleProvider("http://127.0.0.1:1/",
				new StringBuilder("{\"bundles\":{}}"), new List<int> { 1 }, new List<float> { 0.01f }));
			storage.InitStorage();
			try {
				// The crossbow's bundle: the weapon with its clip, state machine and model (an
				// animated mesh with its shoot point).
				var model = new GameObject("crossbow_model");
				model.AddComponent<Animator>();
				new GameObject("SHOOT").transform.SetParent(model.transform, false);
				new GameObject("CAMERA_MOUNT").transform.SetParent(model.transform, false);
				var prefab = Resources.Load<GameObject>("crossbow_r1");
				prefab.SetActive(false);
				model.transform.SetParent(prefab.transform, false);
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

				var container = MH.ContainerHolder.Container;
				var camera = new GameObject("Camera").AddComponent<Camera>();
				container.RegisterInstance(camera);
				var cameraController = camera.gameObject.AddComponent<WeaponCameraController>();
				foreach (var field in new[] { "_mainCamera", "_weaponCamera", "_powerUpCamera" }) {
					Set(cameraController, field, camera);
				}
				container.RegisterInstance(camera.gameObject.AddComponent<ShakeScope>());
				var effects = new GameObject("Effects").AddComponent<EndEffectDataHolder>();
				var effectsField = typeof(EndEffectDataHolder).GetField("_endEffects", BindingFlags.Instance | BindingFlags.NonPublic);
				effectsField.SetValue(effects, System.Array.CreateInstance(effectsField.FieldType.GetElementType(), 0));
				container.RegisterInstance(effects);
				container.RegisterInstance(new GameObject("Layers").AddComponent<VisibilityLayerSwitcher>());
				container.RegisterInstance(new GameObject("Ragdolls").AddComponent<RagdollManager>());
				container.RegisterInstance(new GameObject("Pool").AddComponent<PoolManager>());
				var logic = m.StartLogic();
				var dispatcher = new GameObject("Player").AddComponent<WeaponDispatcher>();
				m.Logic.Commands.FinishIntro();
				Host.FrameStep = 0.1f;
				Host.RunFrames(40);

				var active = (ProjectileWeapon) dispatcher.ActiveWeapon;
				Assert.Equal("crossbow_r1_standart", active.Id);
				Assert.Equal(WeaponSystem.WeaponFSM.State.Blind, active.GetComponent<WeaponSystem.WeaponFSM>().CurrentState);
				Assert.Equal(1, active.Clip.AmmoCurrent);

				// The crossbow can't shoot blind: a shot needs the scope.
				dispatcher.FireStart();
				Host.RunFrames(20);
				dispatcher.FireEnd();
				Assert.Equal(1, active.Clip.AmmoCurrent);

				dispatcher.RequestToggleScope();
				Host.RunFrames(40);
				Assert.Equal(WeaponSystem.WeaponFSM.State.Scope, active.GetComponent<WeaponSystem.WeaponFSM>().CurrentState);
				dispatcher.FireStart();
				Host.RunFrames(20);
				dispatcher.FireEnd();
				Assert.Equal(0, active.Clip.AmmoCurrent);

				Host.RunFrames(200);
				Assert.Equal(1, active.Clip.AmmoCurrent);
				Assert.False(active.IsReloading);
				Host.FrameStep = 1f / 30f;
			}
			finally {
				storage.UninitStorage();
			}
		}
	}
}
