/*
 * Loads what the current mission's location needs before it is built: the scene preset, every
 * monster of the mission, the hostage, the equipped weapons and their projectiles, and the death
 * material and particles, one resource after another.
 */
using System.Collections.Generic;
using Evtedor.SharedLogic;
using UnityEngine;

namespace MH
{
    /// <summary>
    /// Gathers the names of the resources the current mission needs, in order and without repeats,
    /// and loads them through a ResourceQueue. The queue's callback ends the task, while a
    /// coroutine copies the queue's progress. With no names the task finishes at once.
    /// </summary>
    public class LoadLocationBundlesTask : LoadingTask
    {
        public const string DeathMaterial = "DeathMaterial";
        public const string DeathParticles = "DeathParticles";

        private readonly ISharedLogic _sharedLogic;
        private ResourceQueue<Object> _queue;

        public LoadLocationBundlesTask(ISharedLogic sharedLogic)
        {
            _sharedLogic = sharedLogic;
        }

        public override int Weight
        {
            // Ten times the base step's weight of 1.
            get { return 10; }
        }

        public override string LoadingText
        {
            // Null until Start builds the queue; after that, the name of the bundle the queue is
            // currently loading.
            get { return _queue != null ? _queue.CurrentBundle : null; }
        }

        public override void Start()
        {
            var names = ResourceNames();
            if (names.Count == 0)
            {
                Finish();
                return;
            }
            // Completion comes only from this callback; the loaded objects it passes are ignored.
            _queue = new ResourceQueue<Object>(names, loaded => Finish());
            Run(TrackProgress());
        }

        private System.Collections.IEnumerator TrackProgress()
        {
            // Stops once Progress reaches 1, either from the queue or from Finish setting it.
            while (Progress < 1f)
            {
                Progress = _queue.Progress;
                yield return null;
            }
        }

        private List<string> ResourceNames()
        {
            var defs = _sharedLogic.Defs;
            var mission = _sharedLogic.GetCurrentMissionPreset();
            var names = new List<string>();
            // Skips null, empty and already listed names, so two monsters sharing a bundle add it
            // once, keeping the order of first appearance.
            System.Action<string> add = n =>
            {
                if (!string.IsNullOrEmpty(n) && !names.Contains(n))
                {
                    names.Add(n);
                }
            };

            add(mission.scenePresetName);
            foreach (var monster in mission.monsters.Values)
            {
                // Monster ids missing from the defs are skipped without an error.
                if (defs.monsters.ContainsKey(monster))
                {
                    add(defs.monsters[monster].bundleName);
                }
            }
            add(mission.hostageBundleName);

            var player = _sharedLogic.Data.self.player;
            // An empty slot or a weapon id missing from the defs is skipped.
            foreach (var weaponId in new[] { player.primaryWeaponId, player.secondaryWeaponId })
            {
                if (!string.IsNullOrEmpty(weaponId) && defs.weapons.ContainsKey(weaponId))
                {
                    add(defs.weapons[weaponId].bundleName);
                    add(defs.weapons[weaponId].projectileId);
                }
            }
            add(DeathMaterial);
            add(DeathParticles);
            return names;
        }
    }
}
