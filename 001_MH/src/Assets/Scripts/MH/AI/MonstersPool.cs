/*
 * Keeps reusable monster objects in two queues per bundle name: preloaded monsters that are
 * already set up, and despawned monsters stripped back to their prefab components. A spawn takes a
 * preloaded monster first, then a despawned one, running SetupMonster again for it, and otherwise
 * loads and instantiates the prefab asynchronously. The first instantiation of each bundle records
 * the prefab's MonoBehaviour types, and ClearMonster later destroys every component not in that
 * record. Definitions are looked up by defId in the injected DefData, and bundleName serves both
 * as the pool key and as the object name.
 */
namespace Assets.scripts.MH.AI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::MH;
    using global::MH.AI;
    using global::MH.AI.NodeCanvasActions;
    using global::MH.AI.SM;
    using global::MH.WeaponSystem;
    using NodeCanvas.Framework;
    using NodeCanvas.StateMachines;
    using Elravan.Resources;
    using evtedor.slapi.defTypes;
    using RootMotion.FinalIK;
    using UnityDI;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class MonstersPool : IDisposable
    {
        /// <summary>
        /// Component types that ClearMonster never destroys even though they are not on the prefab,
        /// so the next setup can reuse them.
        /// </summary>
        private readonly HashSet<Type> _exceptions = new HashSet<Type>
        {
            typeof(BTMediator),
            typeof(MonsterAttack),
            typeof(MonsterRotation),
            typeof(SplineAgent),
            typeof(NavMeshAgent),
            typeof(AIFSM)
        };

        /// <summary>
        /// The prefab's MonoBehaviour types per bundle name, captured right after instantiation and
        /// before SetupMonster adds anything.
        /// </summary>
        private Dictionary<string, HashSet<Type>> _defaultComponents;

        private Dictionary<string, Queue<GameObject>> _monsters;

        [Dependency]
        private DefData _defData;

        [Dependency]
        private global::MH.PoolManager _poolManager;
        private Dictionary<string, Queue<GameObject>> _preloadedMonsters;

        public MonstersPool()
        {
            ContainerHolder.Container.BuildUp(this);
            _monsters = new Dictionary<string, Queue<GameObject>>();
            _defaultComponents = new Dictionary<string, HashSet<Type>>();
            _preloadedMonsters = new Dictionary<string, Queue<GameObject>>();
        }

        /// <summary>
        /// Takes a monster the caller has already set up; SpawnMosterAsync hands it out again
        /// without calling SetupMonster.
        /// </summary>
        public void CollectInitedMonster(string defId, GameObject monster)
        {
            var monsterName = _defData.monsters[defId].bundleName;
            monster.name = monsterName;

            Queue<GameObject> queue;

            if (!_preloadedMonsters.TryGetValue(monsterName, out queue))
            {
                queue = new Queue<GameObject>();
                _preloadedMonsters.Add(monsterName, queue);
            }

            monster.SetActive(false);
            queue.Enqueue(monster);
        }

        public void DespawnMonseter(string defId, GameObject monsterObj)
        {
            if (monsterObj == null)
            {
                return;
            }

            // The monster is stripped before it is queued, so a later spawn from _monsters only
            // needs SetupMonster to rebuild it; one whose prefab defaults are unknown can't be
            // stripped and is destroyed instead.
            ClearMonster(defId, monsterObj);

            var monsterName = _defData.monsters[defId].bundleName;
            if (!_defaultComponents.ContainsKey(monsterName))
            {
                monsterObj.DestroyWithMaterials();
                return;
            }
            monsterObj.name = monsterName;

            Queue<GameObject> queue;

            if (!_monsters.TryGetValue(monsterName, out queue))
            {
                _monsters.Add(monsterName, new Queue<GameObject>());
                queue = _monsters[monsterName];
            }
            queue.Enqueue(monsterObj);
        }

        private HashSet<Type> GetComponentsFromPrefab(GameObject obj)
        {
            var monoBehs = obj.GetComponents<MonoBehaviour>();
            var types = monoBehs.Select(monoBeh => monoBeh.GetType()).Distinct();
            return new HashSet<Type>(types);
        }

        /// <summary>
        /// Sort key for destruction order: the negated count of RequireComponent attributes
        /// declared on the component's own class. A component with two such attributes gets -2 and
        /// is destroyed before one with none, which gets 0. Unity refuses to destroy a component
        /// that another present component requires, so the dependents must go first.
        /// </summary>
        private int OrderByRequiremens(MonoBehaviour monoBeh)
        {
            return -monoBeh.GetType().GetCustomAttributes(typeof(RequireComponent), false).Length;
        }

        public void SpawnMosterAsync(string defId, Quaternion rotation, Vector3 position,
            Action<GameObject> onDownloaded, bool usePreloaded = true)
        {
            var monsterName = _defData.monsters[defId].bundleName;
            GameObject monster = null;
            Queue<GameObject> queue;

            bool setup = false;

            // A preloaded monster skips setup; a despawned one sets setup because ClearMonster
            // removed its added components.
            if (usePreloaded && _preloadedMonsters.TryGetValue(monsterName, out queue) &&
                queue.Count > 0)
            {
                monster = queue.Dequeue();
            }
            else if (_monsters.TryGetValue(monsterName, out queue) && queue.Count > 0)
            {
                monster = queue.Dequeue();
                setup = true;
            }

            if (monster == null)
            {
                // This callback may run later, once the prefab is loaded, and onDownloaded is
                // invoked only from inside it.
                ResourceStorage.Instance.TryGet<GameObject>(monsterName, prefab =>
                {
                    monster = (GameObject)prefab.Instantiate(position, rotation);

                    // Recorded before SetupMonster so that the set holds only the prefab's own
                    // components.
                    if (!_defaultComponents.ContainsKey(monsterName))
                    {
                        _defaultComponents.Add(monsterName, GetComponentsFromPrefab(monster));
                    }

                    monster.name = prefab.name;
                    
                    SetupMonster(defId, monster);

                    if (onDownloaded != null)
                    {
                        onDownloaded(monster);
                    }
                });
            }
            else
            {
                // Position and rotation are set before SetActive so that enable handlers see the
                // new placement.
                monster.transform.position = position;
                monster.transform.rotation = rotation;
                monster.GetComponent<Animation>().enabled = true;
                if (setup)
                {
                    SetupMonster(defId, monster);
                }

                monster.SetActive(true);
                if (onDownloaded != null)
                {
                    onDownloaded(monster);
                }
            }
        }

        public void Clear(bool clearPreloaded = false)
        {
            ClearMonsters(_monsters);

            if (clearPreloaded)
            {
                ClearMonsters(_preloadedMonsters);
            }

            // Without an entry for a bundle, ClearMonster skips component stripping and IReusable
            // resets for it until that prefab is instantiated again.
            _defaultComponents.Clear();
        }

        private void ClearMonsters(Dictionary<string, Queue<GameObject>> monsters)
        {
            foreach (var monsterList in monsters.Values)
            {
                if (monsterList != null)
                {
                    foreach (var monster in monsterList)
                    {
                        monster.DestroyWithMaterials();
                    }
                }
            }

            monsters.Clear();
        }

        private bool IsNodeCanvasClass(Type type)
        {
            return !string.IsNullOrEmpty(type.Namespace) && type.Namespace.StartsWith("NodeCanvas");
        }

        /// <summary>
        /// Deactivates the monster, disables its grounders and stops its behaviors. If prefab
        /// defaults are known, it destroys each added MonoBehaviour except the exception types,
        /// NodeCanvas types and RagdollControl, then resets IReusable components. Child
        /// SimpleProjectiles always go back to the PoolManager.
        /// </summary>
        private void ClearMonster(string defId, GameObject monster)
        {
            monster.SetActive(false);

            var bt = monster.GetComponent<BTMediator>();
            foreach (var grounder in bt.Grounders)
            {
                grounder.SetEnabled(false);
            }
            bt.StopAllBehaviors(false);

            var monsterName = _defData.monsters[defId].bundleName;
            HashSet<Type> defaultComponents;

            if (_defaultComponents.TryGetValue(monsterName, out defaultComponents))
            {
                var monoBehs = monster.GetComponents<MonoBehaviour>();

                IEnumerable<MonoBehaviour> monoBehsOrdered = monoBehs.OrderBy(OrderByRequiremens);

                monoBehsOrdered =
                    from c in monoBehsOrdered
                    where !_exceptions.Contains(c.GetType())
                    where !IsNodeCanvasClass(c.GetType())
                    where !(c is RagdollControl)
                    where !defaultComponents.Contains(c.GetType())
                    select c;

                foreach (var component in monoBehsOrdered)
                {
                    Object.DestroyImmediate(component);
                }

                var reusableList = new List<Component>();
                reusableList.AddRange(monster.GetComponents(typeof(IReusable)));
                reusableList.AddRange(monster.GetComponentsInChildren(typeof(IReusable), true));

                foreach (var reusable in reusableList)
                {
                    ((IReusable)reusable).Reset();
                }
            }

            var simpleProjectiles = monster.GetComponentsInChildHierarchy<SimpleProjectile>();
            foreach (var simpleProjectile in simpleProjectiles)
            {
                // Unity appends (Clone) to instantiated object names, so removing it yields the
                // prefab name used as the PoolManager key.
                var prefabName = simpleProjectile.name.Replace("(Clone)", string.Empty);
                simpleProjectile.gameObject.transform.localScale = Vector3.one;
                _poolManager.Despawn(prefabName, simpleProjectile.gameObject);
            }
        }

        /// <summary>
        /// Adds the gameplay components in order: CharacterStats receives the definition,
        /// DamageController is initialized with the ragdoll control, and the aggro and damage-view
        /// components are wired to that DamageController. The mediator's components and AI are
        /// initialized only after all of these exist, and AIListener is added last.
        /// </summary>
        private void SetupMonster(string defId, GameObject monster)
        {
            var def = _defData.monsters[defId];
            var mediator = monster.transform.CheckAddComponent<BTMediator>();
            var rc = mediator.CheckAddComponent<RagdollControl>();

            monster.AddComponent<CharacterAnimEventDispatcher>();

            var cs = monster.AddComponent<CharacterStats>();

            cs.CurrentPreset = def;
            cs.DefId = defId;

            var dc = monster.AddComponent<DamageController>().Init(rc);

            var als = monster.AddComponent<AggroSystem>();
            als.AggroPerSecond = 1.0f;
            als.AggroPerDamage = 100.0f;
            als.AggroMax = 100.0f;
            als.DamageController = dc;

            var dmgvwspawner = monster.AddComponent<DamageControllerViewSpawner>();

            dmgvwspawner.DamageController = dc;
            dmgvwspawner.DestroyDelay     = 1.0f;

            monster.AddComponent<DrawInfoBox>();
            monster.AddComponent<global::MH.AI.DebugPathDraw>();

            monster.SetLayerRecursively(LayerMask.NameToLayer("Characters"));

            if (mediator)
            {
                mediator.InitComponents();
                mediator.InitAI();
            }

			monster.AddComponent<AIListener>();
        }

        public void Dispose()
        {
            Clear(true);
        }
    }
}
