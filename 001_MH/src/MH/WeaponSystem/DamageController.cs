/*
 * Tracks one monster's health and turns weapon hits into damage, wound rolls, death handling and
 * hit/miss impact events. Init must run first: it injects dependencies, loads stats and, for
 * matching missions, switches to TargetPoint mode, where a marker walks the monster through an
 * ordered list of named hit points. Hit changes health and sets a flag that the next
 * ImpactHappened call reads and clears. This is how hit and miss impacts are reported. On death it
 * notifies the game controller, moves the hit detectors onto a dead layer and drops elf-vision
 * shaders that Start cached per material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MH.AI;
using Elravan.SharedLogic;
using evtedor.slapi;
using Evtedor;
using Evtedor.SharedLogic;
using Evtedor.UI.Tweens;
using UnityDI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace MH.WeaponSystem
{
    /// <summary>
    /// Health and damage state for one monster. Other components listen to its events for damage,
    /// impacts and death.
    /// </summary>
    public class DamageController : MonoBehaviour, IDamageable
    {
        /// <summary>
        /// Normal scales damage by body part. TargetPoint only gives full damage to the current
        /// target hit point from the mission's hit sequence.
        /// </summary>
        public enum DamageMode
        {
            Normal,
            TargetPoint
        }

        /// <summary>
        /// A mission hit sequence equal to this value turns TargetPoint mode off even when the
        /// bundle pattern matches.
        /// </summary>
        private const string NoHitSequence = "no";
        /// <summary>
        /// Factor for TargetPoint hits on any detector other than the current target. For example,
        /// 40 damage becomes 0.4.
        /// </summary>
        private const float MissMultipler = 0.01f;
        /// <summary>
        /// Every event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action OnDeath = () => { };
        public event Action<float> OnReceiveDamage = (float amount) => { };

        /// <summary>
        /// Raised by ImpactHappened. OnImpact fires when the preceding Hit counted as a real hit,
        /// OnMissImpact otherwise.
        /// </summary>
        public event Action<BodyPartType> OnImpact = (BodyPartType b) => { };
        public event Action<BodyPartType> OnMissImpact = (BodyPartType b) => { };
        public event Action OnDeathImpact = () => { };

        [Dependency]
        private GameController _gameController;

        [Dependency]
        private AI.MonsterAttackSlowMo _slowMo;

        [Dependency]
        private Evtedor.SharedLogic.ISharedLogic _logic;

        [Dependency]
        private MissionLogic _missionLogic;

        [Dependency]
        private ElfVisionCamera _elfVisionCamera;

        [SerializeField]
        private GameObject _targetHitMarker;

        private float _maxHealth;
        private float _health;

        /// <summary>
        /// Point names in the order they must be hit. Filled from the mission's comma-and-space
        /// separated sequence.
        /// </summary>
        private List<string> _hitSequence;
        /// <summary>
        /// Point name to detector, built in Init. Only the first detector with a given name is
        /// kept.
        /// </summary>
        private Dictionary<string, HitDetector> _hitDetectors;
        private HitDetector _targetHitDetector;
        private DamageMode _damageMode;
        /// <summary>
        /// Set by Hit when damage counts as a real hit. Read and cleared by the next
        /// ImpactHappened.
        /// </summary>
        private bool _damaged;
        /// <summary>
        /// Last point name the marker was aimed at, so the marker is only retargeted when the point
        /// changes.
        /// </summary>
        private string _prevPointName = string.Empty;
        private DamageData _deathDamageData;

        private bool _isWounded;
        /// <summary>
        /// Wounded state captured before each hit. After death, IsWounded returns this value, which
        /// is the state before the killing blow.
        /// </summary>
        private bool _woundedCache;

        /// <summary>
        /// Original shader of each rim-lit material, so elf vision can be switched off again.
        /// </summary>
        private Dictionary<Material, Shader> _shaders = new Dictionary<Material, Shader>();

        public DamageMode Mode { get { return _damageMode; } }

        /// <summary>
        /// Shows or hides the target marker together with this component.
        /// </summary>
        private void OnEnable()
        {
            if (_targetHitMarker != null)
            {
                _targetHitMarker.SetActive(true);
            }
        }

        private void OnDisable()
        {
            // Restores the original shaders so a disabled monster does not keep the elf-vision
            // look.
            ToggleElfVision(false);

            if (_targetHitMarker != null)
            {
                _targetHitMarker.SetActive(false);
            }
        }

        /// <summary>
        /// Call this after the Hit for the same shot. It picks the hit or miss event from the flag
        /// Hit set. OnDeathImpact fires only on the first impact after death.
        /// </summary>
        public void ImpactHappened(HitDetector hitDetector)
        {
            bool deathImpact = !Alive && IsAliveImpact;
            IsAliveImpact = IsAliveImpact && Alive;
            if (_damaged)
            {
                OnImpact(hitDetector.BodyPart);
            }
            else
            {
                OnMissImpact(hitDetector.BodyPart);
            }

            _damaged = false;

            if (deathImpact)
            {
                OnDeathImpact();
            }
        }

        #region Health Props

        public float MaxHealth { get { return _maxHealth; } }

        public bool Alive { get; private set; }

        public float WoundedPercent { get; private set; }

        public float WoundedProbability { get; private set; }

        /// <summary>
        /// While alive this is the live flag. After death it is the snapshot taken at the start of
        /// the killing Hit.
        /// </summary>
        public bool IsWounded { get { return Alive ? _isWounded : _woundedCache; } }

        public bool IsAliveImpact { get; private set; }

        /// <summary>
        /// Setting a value approximately equal to the current one does nothing. Values are clamped
        /// to 0..MaxHealth. Reaching zero clears markers and sets Alive to false for good; only
        /// Init sets it back.
        /// </summary>
        public float Health
        {
            get { return _health; }
            private set
            {
                if (Mathf.Approximately(_health, value))
                {
                    return;
                }

                _health = Mathf.Clamp(value, 0, _maxHealth);

                if (_health <= float.Epsilon)
                {
                    ClearMarkers();
                    Alive = false;
                }
            }
        }

        public float HealthNormalized
        {
            get { return Mathf.Clamp01(Health / _maxHealth); }
            // Raises OnReceiveDamage with new minus old health. For example, with max 100, going
            // from 50 to 0.8 sends +30.
            set
            {
                var delta = Health;
                Health = Mathf.Clamp01(value) * _maxHealth;
                delta -= Health;
                OnReceiveDamage(-delta);
            }
        }

        public DamageData DeathDamageData { get { return _deathDamageData; } }

        #endregion

        #region Damage operations

        /// <summary>
        /// Applies one hit, updates wound state and the hit-point marker, and runs death handling
        /// if health reaches zero.
        /// </summary>
        public void Hit(DamageData damageData)
        {
            // Dead monsters ignore hits. While another monster's attack slow-mo is starting, this
            // monster ignores hits too.
            if (!Alive || ((_slowMo.State == MonsterAttackState.StartAttack) && (_slowMo.MonsterDamageController != this)))
            {
                return;
            }

            // Taken before health changes so IsWounded after death still shows the pre-hit state.
            _woundedCache = IsWounded;

            float damage = 0.0f;
            switch (_damageMode)
            {
                case DamageMode.Normal:
                    // Looks up the multiplier by the body part enum name. A part missing from the
                    // defs throws here.
                    var bodyPartDamageMultiplier = _logic.Defs.monsterBodyPartValues.damageMultipliers[damageData.Detector.BodyPart.ToString()];
                    damage = (float)(damageData.Amount * bodyPartDamageMultiplier);

                    _damaged = true;
                    break;
                case DamageMode.TargetPoint:
                    if(damageData.Detector == _targetHitDetector)
                    {
                        damage = damageData.Amount;
                        _damaged = true;
                    }
                    else
                    {
                        // An off-target hit still does a little damage but does not set _damaged,
                        // so its impact is reported as a miss.
                        damage = damageData.Amount * MissMultipler;
                    }
                    break;
            }

            Health -= damage;
            OnReceiveDamage(damage);

            // Wounding can only happen once, below WoundedPercent of max health. Random.value can
            // return exactly 1, so it is scaled just under 1 so that a probability of 1 always
            // wounds.
            if (!_isWounded && Alive && HealthNormalized < WoundedPercent && Random.value*0.999999f < WoundedProbability)
            {
                _isWounded = true;
            }

            // Runs after health has dropped so the next point is chosen from the new health.
            if(_damageMode == DamageMode.TargetPoint)
            {
                if (damageData.Detector == _targetHitDetector)
                {
                    ShowNextHitPoint();
                }
            }

            // Alive is cleared inside the Health setter, so this branch runs only on the hit that
            // kills.
            if (!Alive)
            {
                _deathDamageData = damageData;

                OnDeath();
                _gameController.OnDeath(damageData);
                
                // Moves hit detectors to the DeadCharacters layer. Elf vision is then turned off
                // and unsubscribed for good.
                SetIgnoreRaycast();

                ToggleElfVision(false);

                if (_elfVisionCamera != null)
                {
                    _elfVisionCamera.OnToggle -= ToggleElfVision;
                }
            }
        }

        #endregion

        /// <summary>
        /// Resets the monster to alive and full health from its current CharacterStats preset. Call
        /// it before any Hit, because it injects _slowMo and _logic. Returns itself so calls can be
        /// chained.
        /// </summary>
        public DamageController Init(RagdollControl r)
        {
            IsAliveImpact = true;
            Alive = true;

            ClearMarkers();

            // Fills the [Dependency] fields that the rest of this method and Hit use.
            ContainerHolder.Container.BuildUp(this);

            _slowMo.OnChangeState += OnSlowMo;

            var charStats = GetComponent<CharacterStats>().CurrentPreset;
            var missionData = _missionLogic.CurrentMissionDef;

            WoundedPercent = (float)charStats.woundedPercent;
            WoundedProbability = (float)charStats.woundedProbability;
            _maxHealth = (float)charStats.maxHealth;
            _health = _maxHealth;

            // TargetPoint is used only when the mission has a bundle pattern, the sequence is not
            // the "no" sentinel, and the pattern matches this monster's bundle name.
            if (!string.IsNullOrEmpty(missionData.monsterHitBundlePattern) &&
                missionData.monsterHitSequence != NoHitSequence &&
                _logic.Commands.MatchPattern(missionData.monsterHitBundlePattern, charStats.bundleName))
            {
                _damageMode = DamageMode.TargetPoint;
                _hitDetectors = new Dictionary<string, HitDetector>();

                _targetHitMarker = Instantiate(Resources.Load("SFX/BodyPartMarker")) as GameObject;

                // For example, "head, leg" becomes ["head", "leg"]. Empty entries are dropped.
                _hitSequence = new List<string>(missionData.monsterHitSequence.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries));

                var hitDetectors = r.RagdollRoot.gameObject.GetComponentsInChildHierarchy<HitDetector>().ToArray();

                foreach (var hitDetector in hitDetectors)
                {
                    var pointName = hitDetector.PointName;

                    if (pointName != string.Empty)
                    {
                        if (!_hitDetectors.ContainsKey(pointName))
                        {
                            _hitDetectors.Add(pointName, hitDetector);
                        }
                        else
                        {
                            Debug.LogError("PointName " + pointName + " is duplicated in monster " + gameObject.name);
                        }
                    }
                    else
                    {
                        // Detectors with no point name can never be targets in this mode, so their
                        // component is removed.
                        Destroy(hitDetector);
                    }
                }

                ShowNextHitPoint();
            }

            // Player-tagged objects never subscribe to elf vision.
            if (gameObject.tag != "Player" && _elfVisionCamera != null)
            {
                _elfVisionCamera.OnToggle += ToggleElfVision;
            }

            return this;
        }

        /// <summary>
        /// Caches the original shader of every material on renderers that have a rim-lit material,
        /// then applies the camera's current elf-vision state.
        /// </summary>
        void Start()
        {
            var renderers = GetComponentsInChildren<Renderer>();

            foreach (var renderer in renderers)
            {
                if (renderer.materials.Any(m => m.HasProperty("_RimColor")))
                {
                    for (var materialIndex = 0; materialIndex < renderer.materials.Count(); materialIndex++)
                    {
                        var material = renderer.materials[materialIndex];

                        if (!_shaders.ContainsKey(material))
                        {
                            _shaders.Add(material, material.shader);
                        }
                    }
                }
            }

            if (_elfVisionCamera != null)
            {

                ToggleElfVision(_elfVisionCamera.State);
            }
        }

        /// <summary>
        /// Swaps each cached material to the elf-vision shader or back to its stored original. Rim
        /// colour and power are set in both cases. Destroyed materials are skipped.
        /// </summary>
        private void ToggleElfVision(bool state)
        {
            foreach (var shader in _shaders)
            {
                var material = shader.Key;

                if (material != null)
                {
                    material.shader = state ? _elfVisionCamera.monsterElfVision : shader.Value;
                    material.SetColor("_RimColor", new Color32(255, 100, 0, 40));
                    material.SetFloat("_RimPower", 0.96f);
                }
            }
        }

        /// <summary>
        /// When a fatality starts, the target marker's active state is flipped, markers are cleared
        /// and elf vision is switched off.
        /// </summary>
        public void OnSlowMo(MonsterAttackState state)
        {
            if (state == MonsterAttackState.Fatality)
            {
                if (_targetHitMarker != null)
                {
                    _targetHitMarker.SetActive(!_targetHitMarker.activeInHierarchy);
                }
                ClearMarkers();
                ToggleElfVision(false);
            }
        }

        /// <summary>
        /// Unsubscribes from the long-lived slow-mo and camera events so they do not keep calling a
        /// destroyed object.
        /// </summary>
        void OnDestroy()
        {
            if(_slowMo != null)
            {
                _slowMo.OnChangeState -= OnSlowMo;
            }

            if (_elfVisionCamera != null)
            {
                _elfVisionCamera.OnToggle -= ToggleElfVision;
            }
        }

        /// <summary>
        /// Markers are destroyed immediately, not at end of frame, so they are already gone for
        /// code that runs after this call.
        /// </summary>
        private void ClearMarkers()
        {
            var markers = gameObject.GetComponentsInChildren<Marker>();

            foreach (var marker in markers)
            {
                DestroyImmediate(marker.gameObject);
            }
        }

        /// <summary>
        /// Picks the target from how much health is lost. Each point covers MaxHealth / count. For
        /// example, max 300 with 3 points gives 100 each: health 250 selects index 0 and health 180
        /// selects index 1.
        /// </summary>
        private void ShowNextHitPoint()
        {
            if (_hitSequence.Count > 0 && Health > 0)
            {
                var pieceHp = MaxHealth / _hitSequence.Count;
                var pointIndex = Mathf.FloorToInt((MaxHealth - Health) / pieceHp);
                var pointName = _hitSequence[pointIndex];

                if (_hitDetectors.ContainsKey(pointName))
                {
                    // Does nothing when the point has not changed.
                    if (pointName != _prevPointName)
                    {
                        _targetHitDetector = _hitDetectors[pointName];
                        _targetHitMarker.GetComponent<BodyPartMarker>().SetTarget(_targetHitDetector.ViewPart, Vector3.zero);
                        _prevPointName = pointName;
                    }
                }
                else
                {
                    Debug.LogError("PointName " + pointName + " doesn't found in monster " + gameObject.name);
                }
            }
            else
            {
                // With no sequence or no health left, there is no target, so every TargetPoint hit
                // gets the miss multiplier.
                _targetHitDetector = null;
                _targetHitMarker.SetActive(false);
            }
        }

        /// <summary>
        /// Searches for a skeleton root named "Bip001", then "ROOT". If neither exists, layers stay
        /// unchanged.
        /// </summary>
        private void SetIgnoreRaycast()
        {
            // Чтобы курсор не реагировал на трупы
            var sceleton = transform.FindChild("Bip001");
            if (sceleton == null)
            {
                sceleton = transform.FindChild("ROOT");
            }

            if (sceleton != null)
            {
                var deadCharacterLayer = LayerMask.NameToLayer("DeadCharacters");
                var sceletons = sceleton.GetComponentsInChildren<HitDetector>();
                foreach (var s in sceletons)
                {
                    s.gameObject.layer = deadCharacterLayer;
                }
            }
        }
    }

    /// <summary>
    /// Data about a single hit, set once in the constructor. Hit reads Detector and Amount, and the
    /// game controller receives the whole object on death.
    /// </summary>
    public class DamageData
    {
        public readonly GameObject Target;
        public readonly WeaponDispatcher Sender;
        public readonly IAmmoItem Projectile;
        public readonly HitDetector Detector;
        public readonly float Amount;
        public readonly DamageType DamageType;

        public DamageData(GameObject target, WeaponDispatcher sender, IAmmoItem projectile, HitDetector detector, float amount, DamageType damageType = DamageType.NotDefined)
        {
            this.Target = target;
            this.Sender = sender;
            this.Detector = detector;
            this.Amount = amount;
            this.Projectile = projectile;
            this.DamageType = damageType;
        }
    }

}
