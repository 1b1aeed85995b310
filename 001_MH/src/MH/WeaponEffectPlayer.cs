/*
 * Plays short, pooled weapon effects when animation events fire and when the weapon shoots or
 * reloads. Each request picks the effect that matches the id and the weapon's current upgrade
 * level. It reuses an idle pooled instance or spawns one under the configured bone, and registers
 * its particles for bullet time. A coroutine hides the instance after activeTime. Nothing plays at
 * the lowest quality level, or while the weapon visibility layer is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using MH.WeaponSystem;
using UnityDI;

namespace MH
{
    /// <summary>
    /// Requires a WeaponAnimEventDispatcher in a child and a WeaponBase on the same object; Start
    /// uses both without null checks.
    /// </summary>
    public class WeaponEffectPlayer : WeaponEffectBase
    {
        [System.Serializable]
        public class Effect
        {
            public string id;
            public string boneName;
            public GameObject effectPrefab;
            public string upgradeType;
            public int upgradeLevel;
            public float activeTime = 2f;
        }

        [Dependency]
        private VisibilityLayerSwitcher _visibilitySwitcher;

        public Effect[] effects;

        private WeaponAnimEventDispatcher animEventDispatcher;
        private WeaponBase weapon;
        /// <summary>
        /// Instances per effect entry. An entry gets a second instance only when the first is still
        /// active, for example when two shots land within activeTime.
        /// </summary>
        private Dictionary<Effect, List<GameObject>> pool = new Dictionary<Effect, List<GameObject>>();

        protected override void Start()
        {
            base.Start();
            ContainerHolder.Container.BuildUp(this);

            animEventDispatcher = GetComponentInChildren<WeaponAnimEventDispatcher>();
            animEventDispatcher.OnStartEffect += StartEffect;

            weapon = GetComponent<WeaponBase>();
            weapon.OnShootStarted += OnWeaponShoot;
            weapon.OnReloadStarted += OnWeaponReload;
        }

        /// <summary>
        /// Called by animation events, and with "AutoShoot" and "AutoReload" by the weapon's own
        /// events.
        /// </summary>
        public void StartEffect(string id)
        {
            if (QualityManager.instance.QualityLevel == 0)
                return;

            if (!_visibilitySwitcher.GetLayerVisibility(VisibilityLayer.Weapon))
                return;

            // ищем эффект
            var effect = effects.FirstOrDefault(e => e.id == id && e.upgradeLevel == weapon.GetUpgradeLevel(e.upgradeType));
            if (effect != null)
            {
                var effectGo = GetEffect(effect);
                StartCoroutine(DisableEffect(effect, effectGo));
                ActiveEffects.AddRange(effectGo.GetComponentsInChildren<ParticleSystem>());
            }
        }

        /// <summary>
        /// Returns an idle pooled instance, reactivated and unblocked, or creates and pools a new
        /// one.
        /// </summary>
        private GameObject GetEffect(Effect effect)
        {
            GameObject go = null;
           
            if (pool.ContainsKey(effect))
            {
                go = pool[effect].FirstOrDefault(e => !e.activeInHierarchy);
                if (go != null)
                {
                    go.SetActive(true);
                    go.GetComponent<VisibilityLayerDependent>().Blocked = false;
                    return go;
                }
            }

            go = Instantiate(effect.effectPrefab) as GameObject;
            var bone = transform.FindChildInHierarchy(effect.boneName);
            go.transform.SetParent(bone, false);
            var dependency = go.AddComponent<VisibilityLayerDependent>();
            dependency.Layer = VisibilityLayer.Weapon;

            if (!pool.ContainsKey(effect))
            {
                pool[effect] = new List<GameObject>();
            }
            pool[effect].Add(go);
            
            return go;
        }

        /// <summary>
        /// Counts scaled frame time, so a slowed time scale keeps the effect up for longer in real
        /// time. Afterwards the instance goes back to the pool inactive and blocked, and its
        /// particles stop getting bullet-time steps.
        /// </summary>
        private IEnumerator DisableEffect(Effect effect, GameObject effectGo)
        {
            float time = 0;
            while (time < effect.activeTime)
            {
                yield return new WaitForEndOfFrame();
                time += Time.deltaTime;
            }
            effectGo.SetActive(false);
            effectGo.GetComponent<VisibilityLayerDependent>().Blocked = true;

            foreach (var ps in effectGo.GetComponentsInChildren<ParticleSystem>())
            {
                ActiveEffects.Remove(ps);
            }
        }

        private void OnWeaponShoot()
        {
            StartEffect("AutoShoot");
        }

        private void OnWeaponReload()
        {
            StartEffect("AutoReload");
        }
    }
}
