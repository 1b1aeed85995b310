using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Assets.scripts.MH.AI;
using Elravan.Resources;
using MH;
using MH.AI;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Gameplay {
	[Collection("Framework")]
	public class SpawnTests {
		static void Set(object target, string field, object value) {
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// Spawn points respawn their monster on their own clock, each up to its own count, and all
		/// together no more than the mission's monster limit (3 here) are out at once.
		/// </summary>
		[Fact]
		public void SpawnPointsStopAtTheirOwnAndTheMissionsCaps() {
			var m = new Mission("S1_tutor2");
			var storage = new ResourceStorage(new Elravan.Evtedor.Resources.CDN.BundleProvider("http://127.0.0.1:1/",
				new StringBuilder("{\"bundles\":{}}"), new List<int> { 1 }, new List<float> { 0.01f }));
			storage.InitStorage();
			try {
				// The monster prefabs, as their bundles would hold them: a skinned body and the
				// attack node.
				foreach (var bundle in new[] { "wolf_grey", "bear_brown" }) {
					var prefab = Resources.Load<GameObject>(bundle);
					new GameObject("Body").AddComponent<SkinnedMeshRenderer>().transform.SetParent(prefab.transform, false);
					new GameObject("Attack").AddComponent<MonsterAttack>().transform.SetParent(prefab.transform, false);
					prefab.AddComponent<Animation>();
				}
				var container = MH.ContainerHolder.Container;
				container.RegisterInstance(new GameObject("SlowMo").AddComponent<MonsterAttackSlowMo>());
				container.RegisterInstance(new GameObject("Pool").AddComponent<PoolManager>());
				container.RegisterInstance(new MonstersPool());
				new GameObject("Player") { tag = "Player" };

				var spawned = new Dictionary<string, int>();
				m.Controller.OnSpawn += monster => {
					var point = monster.name.Substring(0, 2);
					spawned[point] = spawned.TryGetValue(point, out var n) ? n + 1 : 1;
				};
				foreach (var name in new[] { "m1", "m2", "m3" }) {
					var point = new GameObject(name).AddComponent<CharacterSpawnPoint>();
					Set(point, "_maxCount", name == "m3" ? 1 : 3);
					Set(point, "_respawnTime", 1000);
				}
				m.StartLogic();
				m.Logic.Commands.FinishIntro();
				Host.FrameStep = 0.1f;
				Host.RunFrames(300);

				Assert.Equal(1, spawned["m3"]);
				Assert.Equal(3, spawned["m1"] + spawned["m2"] + spawned["m3"]);
				Host.FrameStep = 1f / 30f;
			}
			finally {
				storage.UninitStorage();
			}
		}
	}
}
