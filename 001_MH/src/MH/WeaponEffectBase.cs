/*
 * Base for weapon particle effects that must keep moving during bullet-time cutscenes. While a
 * cutscene runs, a coroutine steps every particle system in ActiveEffects by hand, using the
 * bullet-FX time scale times unscaled frame time. Subclasses add and remove systems from
 * ActiveEffects. On destroy, the base frees the materials and meshes of those systems.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityDI;

namespace MH
{
    /// <summary>
    /// Subclasses that override Start must call base.Start, which injects the cutscene and
    /// subscribes to it.
    /// </summary>
    public class WeaponEffectBase : MonoBehaviour
    {
        [Dependency]
        private BulletTimeCutscene _bulletTimeCutscene;

        /// <summary>
        /// Each child particle system is added on its own, so Simulate below does not step children
        /// as well, and none is advanced twice.
        /// </summary>
        protected List<ParticleSystem> ActiveEffects = new List<ParticleSystem>();

        private Coroutine _bulletTimeRoutine;

        protected virtual void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _bulletTimeCutscene.OnSceneStarted += OnCutSceneStarted;
            _bulletTimeCutscene.OnSceneFinished += OnCutSceneFinished;
        }

        private void OnCutSceneStarted()
        {
            _bulletTimeRoutine = StartCoroutine(BulletTimeProcessor());
        }

        private void OnCutSceneFinished()
        {
            if (_bulletTimeRoutine != null)
            {
                StopCoroutine(_bulletTimeRoutine);
                _bulletTimeRoutine = null;
            }
        }

        /// <summary>
        /// Runs until the cutscene ends. When the time scale is zero or less, a frame's step is
        /// skipped and the effects stay frozen.
        /// </summary>
        private IEnumerator BulletTimeProcessor()
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();
                var deltaTime = BulletTime.BulletFXTimeScale * Time.unscaledDeltaTime;
                if (deltaTime > 0)
                {
                    foreach (var effect in ActiveEffects)
                    {
                        effect.Simulate(deltaTime, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Null entries are skipped. Materials named with "(Instance)" are runtime copies and are
        /// destroyed. All others are unloaded as assets.
        /// </summary>
        public void OnDestroy()
        {
            if (_bulletTimeCutscene != null)
            {
                _bulletTimeCutscene.OnSceneStarted -= OnCutSceneStarted;
                _bulletTimeCutscene.OnSceneFinished -= OnCutSceneFinished;
            }

            foreach (var effect in ActiveEffects)
            {
                if (effect == null)
                    continue;

                var renderer = effect.renderer as ParticleSystemRenderer;
                foreach (var material in renderer.sharedMaterials)
                {
                    if (material != null)
                    {
                        if (material.name.EndsWith("(Instance)"))
                        {
                            DestroyImmediate(material);
                        }
                        else
                        {
                            Resources.UnloadAsset(material);
                        }

                    }
                }
                if (renderer.mesh != null)
                {
                    Resources.UnloadAsset(renderer.mesh);
                }
            }
        }
    }
}
