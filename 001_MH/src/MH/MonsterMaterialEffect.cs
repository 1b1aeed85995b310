/*
 * Swaps a monster's renderer to an effect material on a repeating timer, then back to its original
 * material. Start reads three timing values from the character preset and disables the component
 * if any is missing. Update then alternates a cooldown phase and an active phase, and starts the
 * effect only while the player is far enough away and the monster is alive. A death event, or an
 * animation state listed in _turnOffInStates, switches the effect off until OnEnable clears the
 * flag.
 */
using System.Linq;
using MH.AI;
using MH.WeaponSystem;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class MonsterMaterialEffect : MonoBehaviour
    {
        [Dependency]
        private ElfVisionCamera _elfVisionCamera;
        [SerializeField]
        private Material _effectMaterial;

        [SerializeField]
        private Renderer _renderer;

        /// <summary>
        /// Animation state names matched exactly; once one is current, the effect stays off until
        /// OnEnable runs again.
        /// </summary>
        [SerializeField]
        private string[] _turnOffInStates;

        private Animation _animator;

        private bool _turnedOff;

        private CharacterStatsDef _mdata;

        private Transform _player;
        private Material _defaultMaterial;

        private DamageController _damageController;

        /// <summary>
        /// The two *EndTime fields hold durations from the preset, while _effectCooldownTime and
        /// _effectActiveTime are the timers that count up toward them.
        /// </summary>
        private float _effectCooldownEndTime;
        private float _effectActiveEndTime;
        private float _effectMinDistanceToPlayer;

        private float _effectCooldownTime;
        private float _effectActiveTime;

        public Material EffectMaterila
        {
            get { return _effectMaterial; }
        }

        public Renderer EffectRenderer
        {
            get { return _renderer; }
        }

        private void OnEnable()
        {
            // Only a monster that was switched off is reset here; the first enable is handled by
            // Start. Both places subscribe to OnDeathImpact only while _damageController is still
            // null, so the handler is added once.
            if (_turnedOff)
            {
                if (_damageController == null)
                {
                    _damageController = GetComponent<DamageController>();
                    _damageController.OnDeathImpact += OnDeathImpact;
                }
                _turnedOff = false;
                
                StopMaterialEffect();
                _effectCooldownTime = 0;
                _effectActiveTime = 0;
            }
        }

        private void OnDestroy()
        {
            if (_damageController != null)
            {
                _damageController.OnDeathImpact -= OnDeathImpact;
            }
        }

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            _effectMaterial.FixLocalShaders();
        
            _animator = GetComponent<Animation>();
            
            _mdata = GetComponent<CharacterStats>().CurrentPreset;

            // The cycle needs all three values; if any is missing the component disables itself
            // and Update never runs.
            if (!_mdata.effectCooldownTime.HasValue ||
                !_mdata.effectActiveTime.HasValue ||
                !_mdata.effectMinDistanceToPlayer.HasValue)
            {
                enabled = false;
                return;
            }
            _effectCooldownEndTime = (float) _mdata.effectCooldownTime.Value;
            _effectActiveEndTime = (float) _mdata.effectActiveTime.Value;
            _effectMinDistanceToPlayer = (float) _mdata.effectMinDistanceToPlayer.Value;
            
            _player = GameObject.FindWithTag("Player").transform;

            // Captured before any swap so that StopMaterialEffect can restore it.
            _defaultMaterial = _renderer.material;

            if (_damageController == null)
            {
                _damageController = GetComponent<DamageController>();
                _damageController.OnDeathImpact += OnDeathImpact;
            }
        }

        private void OnDeathImpact()
        {
            StopMaterialEffect();
            _turnedOff = true;
        }

        private void Update()
        {
            if (_turnedOff)
            {
                return;
            }

            var currAnim = _animator.CurrentState();
            
            if (currAnim &&
                _turnOffInStates.Any(s => s == currAnim.name))
            {
                _turnedOff = true;
                StopMaterialEffect();
                return;
            }

            // Example with a cooldown of 3 and an active time of 2: the effect starts near 3 s and
            // stops at 5 s, and both timers reset, so the next start comes near 8 s. If the
            // distance or alive check fails when the cooldown ends, the active phase still runs
            // with the default material.
            if (_effectCooldownTime < _effectCooldownEndTime)
            {
                _effectCooldownTime += Time.deltaTime;
                if (_effectCooldownTime >= _effectCooldownEndTime &&
                    DistanceToPlayer > _effectMinDistanceToPlayer &&
                    _damageController.Alive)
                {
                    StartMaterialEffect();
                }
            }
            else
            {
                _effectActiveTime += Time.deltaTime;
                if (_effectActiveTime >= _effectActiveEndTime)
                {
                    StopMaterialEffect();
                    _effectCooldownTime = 0;
                    _effectActiveTime = 0;
                }
            }
        }

        private void StartMaterialEffect()
        {
            _renderer.material = _effectMaterial;
        }

        private void StopMaterialEffect()
        {
            _renderer.material = _defaultMaterial;
        }

        /// <summary>
        /// Straight-line distance to the object tagged Player, which is looked up once in Start.
        /// </summary>
        public float DistanceToPlayer
        {
            get { return Vector3.Distance(transform.position, _player.position); }
        }
    }
}
