/*
 * Attaches long-lived effects to weapon bones to match the weapon's current upgrade levels. It
 * shows or hides them in response to shooting, reloading and animation events. Each spawned effect
 * is registered with the base class for bullet time, tagged for the weapon visibility layer, and
 * looped if configured. Effects are tracked by id, so spawning the same id again replaces the
 * previous object. In the shop or storage, a hideInShop mounter disables itself, and every entry
 * point then does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

using MH.WeaponSystem;

namespace MH
{
    public class WeaponEffectMounter : WeaponEffectBase
    {
        /// <summary>
        /// One configured effect. It is shown when the weapon's level for upgradeType equals
        /// upgradeLevel, and is attached to the bone named boneName.
        /// </summary>
        [System.Serializable]
        public class Effect
        {
            public string id;
            public string upgradeType;
            public int upgradeLevel;
            public string boneName;
            public GameObject effectPrefab;
            public bool hideOnShoot;
            public bool hideOnReload;
            public float loopTime;
        }
        private List<GameObject> hideOnShootEffects = new List<GameObject>();
        private List<GameObject> hideOnReloadEffects = new List<GameObject> ();
        /// <summary>
        /// Latest instance per effect id, used for replacement and for StartEffect/StopEffect.
        /// </summary>
        private Dictionary<string, GameObject> effectsDict = new Dictionary<string, GameObject> ();

        private WeaponAnimEventDispatcher animEventDispatcher;

        public bool hideInShop;
        public Effect[] effects;

        private ProjectileWeapon weapon;

        /// <summary>
        /// Runs before Start, so a disabled mounter skips UpdateEffects because of the enabled
        /// check.
        /// </summary>
        void Awake()
        {
            weapon = GetComponent<ProjectileWeapon>();
            if (hideInShop)
            {
                if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Shop || 
                    Evtedor.GameStateManager.GameState == Evtedor.GameState.Storage)
                {
                    enabled = false;
                }
            }
        }

        protected override void Start()
        {
            base.Start();

            animEventDispatcher = GetComponentInChildren<WeaponAnimEventDispatcher>();
            if(animEventDispatcher != null)
            {
                animEventDispatcher.OnStartEffect += StartEffect;
                animEventDispatcher.OnStopEffect += StopEffect;
            }

            weapon.OnShootStarted += OnShootStarted;
            weapon.OnShootEnded += OnShootEnded;
            weapon.OnReloadStarted += OnReloadStarted;
            weapon.OnWeaponReady += OnWeaponReady;

            UpdateEffects();
        }

        /// <summary>
        /// Spawns every effect whose level matches the weapon's current level for its upgrade type.
        /// More than one can match.
        /// </summary>
        public void UpdateEffects()
        {
            if(!enabled)
            {
                return;
            }

            foreach(var effect in effects)
            {
                if (effect.upgradeLevel == weapon.GetUpgradeLevel(effect.upgradeType))
                {
                    CreateEffectObject(effect);
                }
            }
        }

        /// <summary>
        /// Like UpdateEffects, but for an explicit upgrade type and level instead of the weapon's
        /// current ones.
        /// </summary>
        public void ShowEffect(string type, int level)
        {
            if (!enabled)
            {
                return;
            }

            foreach (var effect in effects)
            {
                if (effect.upgradeLevel == level && effect.upgradeType == type)
                {
                    CreateEffectObject(effect);
                }
            }
        }

        /// <summary>
        /// Spawns one effect instance under its bone. Any earlier instance with the same id is
        /// destroyed first.
        /// </summary>
        private void CreateEffectObject(Effect effect)
        {
            if (effectsDict.ContainsKey(effect.id))
            {
                var old = effectsDict[effect.id];
                hideOnShootEffects.Remove(old);
                hideOnReloadEffects.Remove(old);
                foreach (var oldPs in old.GetComponentsInChildren<ParticleSystem>(true))
                {
                    ActiveEffects.Remove(oldPs);
                }
                Destroy(old);
            }

            var go = Instantiate(effect.effectPrefab) as GameObject;
            var bone = transform.FindChildInHierarchy(effect.boneName);
            // The false argument keeps the prefab's local transform relative to the bone.
            go.transform.SetParent(bone, false);
            go.SetLayerRecursively(LayerMask.NameToLayer("WeaponIngame"));

            var dependency = go.AddComponent<VisibilityLayerDependent>();
            dependency.Layer = VisibilityLayer.Weapon;

            foreach (var ps in go.GetComponentsInChildren<ParticleSystem>())
            {
                ActiveEffects.Add(ps);
            }

            if (effect.hideOnShoot)
            {
                hideOnShootEffects.Add(go);
            }

            if (effect.hideOnReload)
            {
                hideOnReloadEffects.Add(go);
            }

            // Loops are driven in unscaled time, so they keep their pace when time scale changes.
            if (effect.loopTime > 0)
            {
                var loop = go.AddComponent<EffectLoop>();
                loop.loopTime = effect.loopTime;
                loop.ignoreTimeScale = true;
            }

            // Entries with no id are spawned but not tracked, so they cannot be replaced or
            // started and stopped by id.
            if (effect.id != null)
                effectsDict[effect.id] = go;
        }

        private void OnShootStarted()
        {
            foreach (var effect in hideOnShootEffects)
            {
                effect.SetActive(false);
            }
        }

        /// <summary>
        /// Effects come back only when the weapon is not scoped, and stay hidden while aiming
        /// through the scope.
        /// </summary>
        private void OnShootEnded()
        {
            foreach (var effect in hideOnShootEffects)
            {
                if (!weapon.FSMMediator.IsInScope)
                {
                    effect.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Hides the hideOnReloadEffects list. OnWeaponReady shows it again.
        /// </summary>
        private void OnReloadStarted()
        {
            foreach (var effect in hideOnReloadEffects)
            {
                effect.SetActive(false);
            }
        }

        private void OnWeaponReady()
        {
            foreach (var effect in hideOnReloadEffects)
            {
                effect.SetActive(true);
            }
        }

        /// <summary>
        /// Called by the animation event dispatcher. Ids with no tracked instance are ignored.
        /// </summary>
        public void StartEffect(string id)
        {
            GameObject gameObject;
            if (effectsDict.TryGetValue(id, out gameObject))
            {
                gameObject.SetActive(true);
            }
        }

        public void StopEffect(string id)
        {
            GameObject gameObject;
            if (effectsDict.TryGetValue(id, out gameObject))
            {
                gameObject.SetActive(false);
            }
        }
    }
}
