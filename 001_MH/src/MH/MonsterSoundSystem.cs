/*
 * Plays a creature's sounds by listening to events from its damage, aggro, attack and
 * animation-event components, which Init finds and subscribes to after the base Start. Hit, attack
 * and aggro sounds follow the creature as it moves. Footsteps cast a ray down to the Ground layer
 * for a surface sound and can add the creature's own step sound. OnDestroy unsubscribes and
 * removes the sound groups created at start.
 */
using UnityEngine;
using System.Collections;
using MH.AI;
using MecanimEventSystem;
using MH.WeaponSystem;

namespace MH
{
    public class MonsterSoundSystem : CharacterSoundSystem, IReusable
    {
        [SerializeField]
        MonsterAttack _monsterAttack;

        [SerializeField]
        string _hitSound = "werewolf_hit";
        [SerializeField]
        string _deathSound = "werewolf_death";
        [SerializeField]
        string _aggroSound = "werewolf_howl";

        [SerializeField]
        string _attackSound = "werewolf_attack";
        [SerializeField]
        string _stepSelfSound = string.Empty;

        [SerializeField, Range(0f, 1f)]
        float _stepGroundVolume = 1f;   
        [SerializeField, Range(0f, 1f)]
        float _stepSelfVolume = 1f;
        
        DamageController _damageController;
        AggroSystem _aggroSystem;
        CharacterAnimEventDispatcher _animEventDispatcher;
        DynamicSoundGroupCreator _dynamicSound;
        bool _isAttacking;
        int _groundLayer;   

        protected override void Start ()
    	{
            base.Start();

            // Sound groups on an optional child are registered with Master Audio here and removed
            // again in OnDestroy.
            _dynamicSound = GetComponentInChildren<DynamicSoundGroupCreator>();
             if (_dynamicSound != null)
             {
                 _dynamicSound.CreateItems();
             }
            // Turns the layer index into a one-bit mask; for example, a Ground layer at index 8
            // gives 256.
            _groundLayer = 1 << LayerMask.NameToLayer("Ground");
            Init();
        }

        /// <summary>
        /// Throws if the DamageController, AggroSystem or child CharacterAnimEventDispatcher is
        /// missing; the attack component is optional.
        /// </summary>
        public void Init()
        {
            _damageController = GetComponent<DamageController>();
            _aggroSystem = GetComponent<AggroSystem>();
            _animEventDispatcher = GetComponentInChildren<CharacterAnimEventDispatcher>();
            _animEventDispatcher.OnFootStep += OnFootStep;
            _damageController.OnReceiveDamage += OnHit;
            _aggroSystem.OnBattleCry += OnBecameAggressive;
            if (_monsterAttack != null)
            {
                _monsterAttack.OnAttackStarted += OnAttackStarted;
            }
        }

        void OnDestroy()
        {
            if (_damageController != null)
            {
                _damageController.OnReceiveDamage -= OnHit;
            }
            if (_aggroSystem != null)
            {
                _aggroSystem.OnBattleCry -= OnBecameAggressive;
            }
            if (_animEventDispatcher != null)
            {
                if (_monsterAttack != null)
                {
                    _monsterAttack.OnAttackStarted -= OnAttackStarted;
                }
                _animEventDispatcher.OnFootStep -= OnFootStep;
            }
            if (_dynamicSound != null)
            {
                _dynamicSound.RemoveItems();
            }
        }
        /// <summary>
        /// While the creature is alive, the hit sound is skipped whenever _isAttacking is set,
        /// which OnAttackStarted does. On death, every sound on this creature stops first, and the
        /// death sound starts 0.7 s later.
        /// </summary>
        void OnHit(float amount)
        {
            if (_damageController.Alive)
            {
                if (_isAttacking)
                {
                    return;
                }
                MasterAudio.PlaySound3DFollowTransform(_hitSound, transform);
            }
            else
            {
                MasterAudio.StopAllSoundsOfTransform(transform);
                StartCoroutine(PlayDeathSound());
            }
    	}
        IEnumerator PlayDeathSound()
        {
            // This is scaled time, so slow motion lengthens the delay.
            yield return new WaitForSeconds(0.7f);

            MasterAudio.PlaySound3DFollowTransform(_deathSound, transform);
        }
        /// <summary>
        /// A pooled monster comes back not attacking, so its hit sounds play again.
        /// </summary>
        public void Reset()
        {
            _isAttacking = false;
        }
        void OnAttackStarted()
        {
            _isAttacking = true;
            MasterAudio.PlaySound3DFollowTransform(_attackSound, transform);
        }
        void OnBecameAggressive()
        {
            MasterAudio.PlaySound3DFollowTransform(_aggroSound, transform);
        }
        void OnFootStep()
        {
            RaycastHit hit;
            // Only colliders on Ground within 10 units below count; a miss leaves hit.collider
            // null, and no surface sound plays.
            Physics.Raycast(transform.position, -transform.up, out hit, 10f, _groundLayer);
            if (hit.collider != null)
            {
                PlayStepSound(hit.collider.sharedMaterial, _stepGroundVolume);
            }

            if (_stepSelfSound != string.Empty)
            {
                // Played at the current position instead of following the creature.
                MasterAudio.PlaySound3DAtTransform(_stepSelfSound, transform, _stepSelfVolume);
            }
        }
    }
}
