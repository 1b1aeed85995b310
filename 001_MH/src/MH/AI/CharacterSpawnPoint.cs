/*
 * Runs one enemy spawn point for the current mission. Start injects dependencies and looks up this
 * point's monster by the GameObject's name. Update then keeps its own clock, which counts only
 * unpaused mission time. On that clock it spawns pooled monsters, keeps them hidden until the
 * start time and, in Migration mode, forces waiting monsters to attack. It also respects a
 * per-point cap and a static cap shared by all points. When a tracked monster dies, its body
 * dissolves through copied death materials, stuck projectiles fall off, and the monster goes back
 * to the pool. PreloadNext is a separate path that can be called before Start and reports each
 * preloaded monster through a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Assets.scripts.MH.AI;
using MH.Utilities;
using MH.WeaponSystem;
using Elravan.Resources;
using Elravan.SharedLogic;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.modules.util;
using UnityDI;
using UnityEngine;
using Random = UnityEngine.Random;
using Trigger = MH.Trigger.TriggerManager;
using Object = UnityEngine.Object;

namespace MH.AI
{
    /// <summary>
    /// The time fields on this component are in milliseconds and are divided by 1000 when compared
    /// with the internal clock in seconds.
    /// </summary>
    public class CharacterSpawnPoint : MonoBehaviour
    {
        private const string DEATH_MATERIAL = "DeathMaterial";
        private const string DEATH_EFFECT = "DeathParticles";
        /// <summary>
        /// Length in seconds of the dissolve loop in WaitToDeath.
        /// </summary>
        private const float DEATH_TIME = 1;
        /// <summary>
        /// Mass given to projectiles that are freed from a dying body.
        /// </summary>
        private const float PROJECTILE_MASS = 0.01f;
        /// <summary>
        /// Minimum frame gap between two spawns. It is checked against the static _lastSpawnFrame,
        /// so it applies across all spawn points.
        /// </summary>
        private const int FRAME_TO_NEXT_SPAWN = 10;

        [Dependency]
        private MissionLogic _mission;
        [Dependency]
        private GameController _gameController;
        [Dependency]
        private ISharedLogic _sharedLogic;
        [Dependency]
        private DefData _defData;
        [Dependency]
        private MonstersPool _monstersPool;
        [Dependency]
        private Trigger.TriggerManager _triggerManager;

        /// <summary>
        /// Radius of the disc on the ground plane around the point in which monsters appear; zero
        /// or less means the exact point.
        /// </summary>
        [SerializeField]
        private float _radius;
        /// <summary>
        /// Delay in ms from Init until spawned monsters become visible and active.
        /// </summary>
        [SerializeField]
        private int _startTime;
        [SerializeField]
        private int _respawnTime;
        /// <summary>
        /// Per-point spawn limit checked against _spawnCount; 0 means unlimited.
        /// </summary>
        [SerializeField]
        private int _maxCount = 1;
        /// <summary>
        /// Chance, compared with Random.value on each aggro tick, that one waiting monster is
        /// forced to attack; 0 turns aggro off.
        /// </summary>
        [SerializeField]
        private float _agroChance;
        [SerializeField]
        private int _agroTime;
        /// <summary>
        /// Delay in ms before a corpse dissolves; 0 means the monster definition's timeAfterDeath
        /// is used.
        /// </summary>
        [SerializeField]
        private int _pointTimeAfterDeath;
        [SerializeField]
        private string targetTag = "Player";        

        private MissionPresetDef _missionPresetDef;
        private Transform _transform;
        /// <summary>
        /// Starts at Time.time in Init but grows only through Update while the mission is in
        /// progress and not paused, so paused time never brings a spawn closer.
        /// </summary>
        private float _currentTime;
        private float _nextSpawnTime;
        private float _nextAgroTime;
        private float _monsterStartTime;
        private List<GameObject> _monsters;
        /// <summary>
        /// Filled only in Migration mode; these are monsters that Update may force to attack.
        /// </summary>
        private List<GameObject> _needAggroMonsters;
        /// <summary>
        /// Dead or escaped monsters still being removed. The value is the dissolve materials
        /// created for them, or null until WaitToDeath creates some.
        /// </summary>
        private Dictionary<GameObject, Material[]> _removingMonsters;
        private List<GameObject> _deathEffects;
        private int _currentIndex;
        /// <summary>
        /// Counts completed spawns for the _maxCount check; only Init sets it back to zero.
        /// </summary>
        private int _spawnCount;
        private GameObject _target;
        private bool _isStarted;
        private bool isMissionEndless;

        /// <summary>
        /// Original sharedMaterials of each body renderer, put back after the dissolve so a pooled
        /// monster looks normal when reused.
        /// </summary>
        private Dictionary<GameObject, Dictionary<Renderer, Material[]>> _defaultMaterials;
        /// <summary>
        /// Body renderers, meaning those using a shader from the skinned mesh; these get the
        /// dissolve materials.
        /// </summary>
        private Dictionary<GameObject, Renderer[]> _renderers;
        /// <summary>
        /// The monster's other renderers, hidden while the dissolve plays.
        /// </summary>
        private Dictionary<GameObject, Renderer[]> _effects;
        private Material _deathMaterial;
        private GameObject _deathEffect;

        private int _totalMaxCount;
        private int _preloadedCount;
        /// <summary>
        /// Static, so the spawn frame gap and the monster count are shared by every spawn point.
        /// </summary>
        private static int _lastSpawnFrame;
        private static int _totalSpawnCount;

        public ReadOnlyCollection<GameObject> Monsters => _monsters.AsReadOnly();

        private void Awake()
        {
            gameObject.tag = "SpawnPoint";
        }

        /// <summary>
        /// BuildUp must run first, because every injected field below is null until it does.
        /// </summary>
        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _transform = transform;
            var currentMissionId = _sharedLogic.Data.self.currentMissionId;
            _missionPresetDef = _defData.missions[currentMissionId];
            // A point whose name has no entry in the mission preset turns itself off and never
            // subscribes to events.
            if (!_missionPresetDef.monsters.ContainsKey(name))
            {
                Debug.Log("Can't find monster preset in mission " + currentMissionId + " for spawn point " + name);
                gameObject.SetActive(false);
                return;
            }

            Init();

            // Both loads may find nothing; WaitToDeath then skips the dissolve materials or the
            // particle effect.
            ResourceStorage.Instance.TryGet<Material>(DEATH_MATERIAL, material => _deathMaterial = material.FixLocalShaders());
            ResourceStorage.Instance.TryGet<GameObject>(DEATH_EFFECT, effect => _deathEffect= effect);

            _gameController.OnDeath += OnDeath;
            _gameController.OnMonsterEscaped += OnEscape;
            _gameController.OnMissionStarted += OnMissionStarted;
            _target = GameObject.FindWithTag(targetTag);
            isMissionEndless = MissionUtils.isEndless(_missionPresetDef.mode);
            // Each point's Start sets the shared count back to zero.
            _totalSpawnCount = 0;
            _totalMaxCount = _missionPresetDef.maxMonsters ?? _sharedLogic.Defs.commonVariables.maxMonsters;

            // If the mission is already running the first monster spawns now; otherwise
            // OnMissionStarted spawns it.
            if (_mission.State == MissionState.InProgress)
                SpawnMonster();
        }

        /// <summary>
        /// Preloads one monster for a timeline position time in ms and returns whether a spawn was
        /// requested. The callback receives the time of this point's next preload, or -1 once the
        /// cap is reached. For example, with _maxCount 2 and _respawnTime 3000, time 0 reports 3000
        /// and time 3000 reports -1. If time is before _startTime, the callback gets _startTime
        /// with no monster and the method returns false.
        /// </summary>
        public bool PreloadNext(int time, MissionPresetDef missionDef, Action<CharacterSpawnPoint, int, string, GameObject> callback)
        {
            if (time == 0)
                _preloadedCount = 0;
            // This may run before Start, so the pool and transform are fetched here instead of
            // relying on injection.
            if (_monstersPool == null)
                _monstersPool = ContainerHolder.Container.Resolve<MonstersPool>();
            if (_transform == null)
                _transform = transform;

            if (_maxCount != 0 && _maxCount <= _preloadedCount)
                return false;

            if (_startTime > time)
            {
                if (callback != null)
                    callback(this, _startTime, null, null);
                return false;
            }

            _preloadedCount++;
            var monsterDefId = missionDef.monsters[name];

            _monstersPool.SpawnMosterAsync(monsterDefId, transform.rotation, GetSpawnPosition(), monster =>
            {
                // The spawn point may have been destroyed before the async spawn finished; the new
                // monster is then destroyed because nothing owns it.
                if (this.WasDestroyed())
                {
                    monster.DestroyWithMaterials();
                    return;
                }

                int nextSpanwTime = -1;
                if (_maxCount == 0 || _maxCount > _preloadedCount)
                    nextSpanwTime = time + _respawnTime;

                if (callback != null)
                    callback(this, nextSpanwTime, monsterDefId, monster);
            }, false);
            return true;
        }

        private void Init()
        {
            _currentTime = Time.time;
            // The first monster comes from Start or OnMissionStarted, so Update's first spawn
            // waits one more respawn interval. For example, Time.time 10, _startTime 2000 and
            // _respawnTime 5000 give a start at 12 and the next spawn at 17.
            _nextSpawnTime = _currentTime + _startTime / 1000f + _respawnTime / 1000f;
            _nextAgroTime = _currentTime + _startTime / 1000f + _agroTime / 1000f;            
            _monsterStartTime = _currentTime + _startTime / 1000f;
            _monsters = new List<GameObject>();
            _needAggroMonsters = new List<GameObject>();
            _deathEffects = new List<GameObject>();
            _removingMonsters = new Dictionary<GameObject, Material[]>();
            _defaultMaterials = new Dictionary<GameObject, Dictionary<Renderer, Material[]>>();
            _renderers = new Dictionary<GameObject, Renderer[]>();
            _effects = new Dictionary<GameObject, Renderer[]>();
            // Sets the shared frame gap back to zero, so no point can spawn during the next
            // FRAME_TO_NEXT_SPAWN frames.
            _lastSpawnFrame = Time.frameCount;
            _currentIndex = 0;
            _spawnCount = 0;
            _isStarted = false;            
        }

        /// <summary>
        /// Destroys every monster, effect and recorded material this point still holds, and takes
        /// its monsters off the shared count.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();
            if(_monsters!=null)
            {
                foreach (var monster in _monsters)
                    monster.DestroyWithMaterials();
                _totalSpawnCount -= _monsters.Count;
                _monsters.Clear();
            }

            if (_deathEffects != null)
            {
                foreach (var effect in _deathEffects)
                    Destroy(effect);
            }

            if (_removingMonsters != null)
            {
                foreach (var monster in _removingMonsters)
                {
                    ClearMaterials(monster.Key, monster.Value);
                    if(monster.Key)
                        monster.Key.SetActive(false);
                    monster.Key.DestroyWithMaterials();
                }
                _totalSpawnCount -= _removingMonsters.Count;
                _removingMonsters.Clear();
            }

            if( _defaultMaterials != null)
            {
                foreach (var pair in _defaultMaterials.Values)
                    foreach (var materials in pair.Values)
                        foreach (var material in materials)
                            Destroy(material);                    
            }


            // _gameController is null when Start never ran BuildUp, and then there are no handlers
            // to remove.
            if (_gameController == null)
                return;

            _gameController.OnDeath -= OnDeath;
            _gameController.OnMonsterEscaped -= OnEscape;
            _gameController.OnMissionStarted -= OnMissionStarted;
        }

        /// <summary>
        /// Returns all tracked and dying monsters to the pool instead of destroying them. Init then
        /// replaces every collection and restarts the clock.
        /// </summary>
        public void Reset()
        {
            StopAllCoroutines();
            if (_monsters != null)
            {
                foreach (var monster in _monsters)
                {
                    _monstersPool.DespawnMonseter(MonsterDefId, monster);
                }
                _totalSpawnCount -= _monsters.Count;
            }
            if (_removingMonsters != null)
            {
                foreach (var monster in _removingMonsters)
                {
                    ClearMaterials(monster.Key, monster.Value);
                    _monstersPool.DespawnMonseter(MonsterDefId, monster.Key);
                }
                _totalSpawnCount -= _removingMonsters.Count;
            }
            Init();
        }

        private void OnMissionStarted()
        {
            SpawnMonster();
        }

        /// <summary>
        /// OnDeath is raised for every death; Remove fails for monsters from other points, so those
        /// are ignored.
        /// </summary>
        private void OnDeath(DamageData damageData)
        {
            if (_monsters.Remove(damageData.Target))
            {
                _removingMonsters.Add(damageData.Target, null);
                _needAggroMonsters.Remove(damageData.Target);
                var timeAfterDeath = _pointTimeAfterDeath == 0 ? _defData.monsters[_missionPresetDef.monsters[name]].timeAfterDeath ?? 0 : _pointTimeAfterDeath;

                // With a delay, the dissolve starts only after the body's death impact. With no
                // delay, the monster is returned to the pool as an escaped one is.
                if (timeAfterDeath != 0)
                {
                    var damageController = damageData.Target.GetComponent<DamageController>();
                    damageController.OnDeathImpact += () => StartCoroutine(WaitToDeath(timeAfterDeath, damageData.Target));
                }
                else
                {
                    StartCoroutine(WaitToHide(0, damageData.Target));
                    _renderers.Remove(damageData.Target);
                    _effects.Remove(damageData.Target);
                }
            }
        }

        /// <summary>
        /// Does nothing unless dissolve materials were made and the renderers are still recorded.
        /// It puts back the original materials and destroys the dissolve copies. Removing the
        /// renderer entry makes a second call do nothing.
        /// </summary>
        private void ClearMaterials(GameObject obj, IEnumerable<Material> deathMaterials)
        {
            Renderer[] renderers;
            if (deathMaterials != null && _renderers.TryGetValue(obj, out renderers))
            {
                foreach (var renderer in renderers)
                {
                    if (renderer == null)
                        continue;

                    var materials = renderer.sharedMaterials;
                    renderer.sharedMaterials = _defaultMaterials[obj][renderer];
                    foreach (var material in materials)
                        Destroy(material);
                }

                foreach (var material in deathMaterials)
                    Destroy(material);
                _renderers.Remove(obj);
            }
        }

        /// <summary>
        /// time is in ms. A monster that became inactive while waiting, for example through Reset,
        /// is left alone.
        /// </summary>
        private IEnumerator WaitToDeath(int time, GameObject obj)
        {
            yield return new WaitForSeconds(time/1000f);
            if (obj.activeSelf)
            {
                List<Material> deathMaterials = null;
                var renderers = _renderers[obj];
                if (_deathMaterial != null)
                {
                    deathMaterials = new List<Material>(renderers.Length);
                    foreach (var renderer in renderers)
                    {
                        var materials = _defaultMaterials[obj][renderer];
                        var deathMaterialsForRender = new Material[materials.Length];
                        // One new death material per original material slot, each carrying that
                        // slot's textures.
                        for (int i = 0; i < materials.Length; i++)
                        {
                            deathMaterialsForRender[i] = new Material(_deathMaterial);
                            var deathMat = deathMaterialsForRender[i];
                            deathMaterials.Add(deathMat);

                            deathMat.SetTexture("_MainTex", materials[i].GetTexture("_MainTex"));
                            deathMat.SetTexture("_SpecTex", materials[i].GetTexture("_SpecTex"));
                            deathMat.SetTexture("_BumpMap", materials[i].GetTexture("_BumpMap"));
                            // HasProperty guards shaders that have no _AlphaTex.
                            deathMat.SetTexture("_AlphaTex", materials[i].HasProperty("_AlphaTex")? materials[i].GetTexture("_AlphaTex") : null);
                        }
                        renderer.sharedMaterials = deathMaterialsForRender;

                    }
                    _removingMonsters[obj] = deathMaterials.ToArray();
                }

                // Drops effect renderers that have been destroyed since MonsterInit.
                _effects[obj] = _effects[obj].Where(e => e != null).ToArray();
                var activenEffects = _effects[obj].Where(e => e.enabled).ToArray();
                foreach(var effect in activenEffects)
                {
                    effect.enabled = false;
                }

                var organVisibilityComponents = obj.GetComponentsInChildHierarchy<OrganElfVisionVisibility>().ToArray();
                foreach(var visibilityComponent in organVisibilityComponents)
                {
                    visibilityComponent.enabled = false;
                }
                      
                GameObject effectGO = null;
                if (_deathEffect != null)
                {
                    var skinRenderer = obj.GetComponentInChildren<SkinnedMeshRenderer>();
                    var rootBone = skinRenderer.rootBone.gameObject;
                    effectGO = rootBone.InstantiateAsChild(_deathEffect);
                    _deathEffects.Add(effectGO);
                }

                var startLifeTime = Time.time;
                var deathImpact = true;
                // Over DEATH_TIME, _Clip falls from 2 to 0; at 0.5 s it is 2*(1-0.5)=1.
                while(Time.time - startLifeTime < DEATH_TIME)
                {
                    if(deathMaterials!=null)
                    {
                        foreach (var material in deathMaterials)
                        {
                            material.SetFloat("_Clip", 2 * (1 - (Time.time - startLifeTime) / DEATH_TIME));
                        }
                    }

                    // Runs once, halfway through the dissolve, to detach projectiles stuck in the
                    // body.
                    if (deathImpact && Time.time - startLifeTime > 0.5)
                    {
                        deathImpact = false;                        
                        var maxPenetration = Physics.minPenetrationForPenalty*2;
                        var projectiles = obj.GetComponentsInChildHierarchy<SimpleProjectile>();
                        foreach (var projectile in projectiles)
                        {
                            projectile.StopEndEffect();
                            var projectileGO = projectile.gameObject;
                            
                            var projectileMesh = projectileGO.GetComponentInChildHierarchy<MeshRenderer>(false);
                            // Projectiles without an enabled mesh stay attached and keep their
                            // parent.
                            if (projectileMesh == null || !projectileMesh.enabled)
                                continue;

                            projectile.transform.SetParent(null);
                            projectileGO.SetLayerRecursively(LayerMask.NameToLayer("FreeProjectile"));
                            
                            var trail = projectile.GetComponent<TrailRenderer>();
                            if(trail)
                                DestroyImmediate(trail);

                            var collider = projectileMesh.gameObject.AddComponent<CapsuleCollider>();
                            // Sizes are raised to at least twice Physics.minPenetrationForPenalty.
                            collider.radius = Mathf.Max(collider.radius, maxPenetration);
                            collider.height = Mathf.Max(collider.height, maxPenetration);

                            var body = projectileMesh.gameObject.AddComponent<Rigidbody>();
                            body.mass = PROJECTILE_MASS;
                            body.constraints = RigidbodyConstraints.FreezeRotationX;

                            projectileMesh.gameObject.AddComponent<TemporaryRigidBody>();
                        }
                    }
                    yield return null;
                }
                if(effectGO != null)
                {
                    var particleSystem = effectGO.GetComponentInChildren<ParticleSystem>(true);
                    // Waits for the particles' start lifetime so the effect can finish before it
                    // is destroyed.
                    yield return new WaitForSeconds(particleSystem.startLifetime);
                    _deathEffects.Remove(effectGO);
                    DestroyImmediate(effectGO);
                } 

                ClearMaterials(obj, deathMaterials);
                if (deathMaterials != null)
                    deathMaterials.Clear();

                // Re-enables what was hidden, so the pooled object is whole when spawned again.
                foreach (var effect in activenEffects)
                {
                    effect.enabled = true;
                }

                foreach (var visibilityComponent in organVisibilityComponents)
                {
                    visibilityComponent.enabled = true;
                }

                _renderers.Remove(obj);
                _effects.Remove(obj);

                // When the mission is not in progress the body is only deactivated and stays in
                // _removingMonsters, so Reset or OnDestroy deals with it later.
                if (_mission.State == MissionState.InProgress)
                {
                    _monstersPool.DespawnMonseter(MonsterDefId, obj);
                    _removingMonsters.Remove(obj);
                    _totalSpawnCount--;
                }
                else
                    obj.SetActive(false);

                _triggerManager.Trigger("ClearMonster");   
            }
        }

        /// <summary>
        /// Returns the monster to the pool after time ms, but only while the mission is in
        /// progress.
        /// </summary>
        private IEnumerator WaitToHide(int time, GameObject obj)
        {
            yield return new WaitForSeconds(time / 1000f);
            if (_mission.State == MissionState.InProgress)
            {
                _monstersPool.DespawnMonseter(MonsterDefId, obj);
                _removingMonsters.Remove(obj);
                _totalSpawnCount--;
            }
        }

        /// <summary>
        /// A delay of 0 means the despawn happens after the next yield.
        /// </summary>
        private void OnEscape(GameObject monster)
        {
            if (_monsters.Remove(monster))
            {
                _removingMonsters.Add(monster, null);
                _needAggroMonsters.Remove(monster);
                StartCoroutine(WaitToHide(0, monster));
            }
            _renderers.Remove(monster);
            _effects.Remove(monster);
        }

        /// <summary>
        /// Nothing here runs, and the clock stays still, while the mission is not in progress or is
        /// paused.
        /// </summary>
        private void Update()
        {
            if (_mission.State != MissionState.InProgress || _mission.IsPaused)
                return;

            _currentTime += Time.deltaTime;
            // Every _agroTime after the start time, one roll is made. Success forces the most
            // recently added active waiting monster to attack. The tick moves forward whether or
            // not the roll succeeds.
            if (_agroChance > 0 && _currentTime >= _nextAgroTime && _needAggroMonsters.Count > 0)
            {
                if (Random.value <= _agroChance)
                {
                    for (int i = _needAggroMonsters.Count - 1; i >= 0; i--)
                    {
                        var monster = _needAggroMonsters[i];
                        if (monster.activeSelf)
                        {
                            var mediator = monster.GetComponent<BTMediator>();
                            mediator.ForceAttack();
                            _needAggroMonsters.RemoveAt(i);
                            break;                        
                        }
                    }
                }
                _nextAgroTime += _agroTime / 1000f;
            }

            // Reaching the shared cap also skips the activation step below for this frame.
            if (_totalSpawnCount >= _totalMaxCount)
                return;

            // Needs a free per-point slot, a due time and more than FRAME_TO_NEXT_SPAWN frames
            // since any point's last spawn. With _respawnTime 0 the due time never moves, so
            // spawns follow every 11 frames until a cap is hit.
            if ((_maxCount == 0 || _maxCount > _spawnCount) && _currentTime >= _nextSpawnTime && Time.frameCount - _lastSpawnFrame> FRAME_TO_NEXT_SPAWN)
            {
                _lastSpawnFrame = Time.frameCount;
                SpawnMonster();
                _nextSpawnTime += _respawnTime / 1000f;
            }

            // Activates the monsters that were hidden before the start time and counts each one.
            // It stops at the shared cap, leaving the rest hidden, but still marks the point as
            // started.
            if (!_isStarted && _startTime > 0 && _currentTime >= _monsterStartTime)
            {
                foreach (var monster in _monsters)
                {
                    monster.SetActive(true);
                    _triggerManager.Trigger("CharacterSpawn");
                    _totalSpawnCount++;

                    if (_totalSpawnCount >= _totalMaxCount)
                        break;
                }
                _isStarted = true;
            }
        }

        /// <summary>
        /// Spawning is async; OnSpawn finishes the setup.
        /// </summary>
        public void SpawnMonster()
        {
            _monstersPool.SpawnMosterAsync(MonsterDefId, transform.rotation, GetSpawnPosition(), OnSpawn, true);
        }

        private string MonsterDefId => _missionPresetDef.monsters[name];

        /// <summary>
        /// Names the monster from the point name, monster id and a running index. It points the
        /// monster at the tag-found target, and in endless modes sets it moving at once.
        /// </summary>
        private void OnSpawn(GameObject monster)
        {
            _spawnCount++;
            var monsterDefId = _missionPresetDef.monsters[name];
            monster.name = MonsterIdAssigner.AssignId(name, monsterDefId, _currentIndex);
            _currentIndex++;
            var mediator = monster.GetComponent<BTMediator>();
            mediator.Target = _target;
            if (isMissionEndless)
                mediator.Go = true;
            _gameController.OnSpawn(monster);

            MonsterInit(monster);
            // Monsters spawned before a positive start time stay hidden and are counted only when
            // Update activates them.
            if (!_isStarted && _startTime > 0)
            {
                HideMonster(monster);
            }
            else
            {
                _totalSpawnCount++;
            }
        }

        /// <summary>
        /// Records the renderers the death sequence needs.
        /// </summary>
        private void MonsterInit(GameObject monster)
        {
            _monsters.Add(monster);
            if (_missionPresetDef.mode == "Migration")
                _needAggroMonsters.Add(monster);

            // Renderers sharing a shader with the skinned mesh's materials count as body. The
            // others, except those with OrganElfVisionVisibility, count as effects.
            var targetShaders = monster.GetComponentInChildren<SkinnedMeshRenderer>().materials.Select(m => m.shader);
            var renderers = monster.GetComponentsInChildHierarchy<Renderer>();
            var enabledRenderers = renderers.Where(r => targetShaders.Contains(r.material.shader)).ToArray();

            var renderersWithMaterials = new Dictionary<Renderer, Material[]>();
            foreach (var renderer in enabledRenderers)
            {
                renderersWithMaterials.Add(renderer, renderer.sharedMaterials);
            }

            _defaultMaterials[monster] = renderersWithMaterials;
            _renderers[monster] = enabledRenderers;
            
            var effects = renderers.Where(r => !targetShaders.Contains(r.material.shader) && !r.GetComponent<OrganElfVisionVisibility>());
            _effects.Add(monster, effects.ToArray());
        }

        private void HideMonster(GameObject monster)
        {
            monster.SetActive(false);
        }

        /// <summary>
        /// Picks a uniform random point in a disc at the point's height. The square root keeps the
        /// density even across the disc. With values 0.25 and 0.25 and radius 4, alpha is π/2 and r
        /// is 2, so the point is 2 units along +z.
        /// </summary>
        private Vector3 GetSpawnPosition()
        {
            if (_radius <= 0)
                return _transform.position;

            var alpha = 2 * Mathf.PI * Random.value;
            var r = (float)Math.Sqrt(Random.value) * _radius;

            var x = _transform.position.x + r * Mathf.Cos(alpha);
            var z = _transform.position.z + r * Mathf.Sin(alpha);

            return new Vector3(x, _transform.position.y, z);
        }

        /// <summary>
        /// Shows the point as a red cube and the spawn radius as a translucent red sphere in the
        /// editor.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawCube(transform.position, Vector3.one);
            if (_radius > 0)
            {
                Gizmos.color = new Color(1, 0, 0, 0.3f);
                Gizmos.DrawSphere(transform.position, _radius);
            }
        }
    }
}
