/*
 * Runs a monster's leap attack from a child node of the monster, whose parent serves as the
 * monster root. AttackStarted marks the attack and puts the death clip into the player's death
 * arms. It adds a MecanimStateEvent and a TimeScaler to the monster and fires the "MonsterAttack"
 * trigger. When the jump state starts, a tween moves and turns the root toward the target. A
 * coroutine fires "MonsterAttackHalfWay" midway through a jump at the player. SlowmoStop,
 * HostageDead and AttackHappened end the attack, and OnDisable kills the tweens and removes the
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MH.AI;
using MH.Trigger;
using MH.WeaponSystem;
using UnityDI;
using UnityEngine;


namespace MH
{
    public class MonsterAttack : MonoBehaviour, IReusable
    {
        public event Action OnAttackStarted = () => { };
        public event Action OnSlowmoStop = () => { };
        public event Action OnAttackHappened = () => { };
        public event Action OnHostageDead = () => { };

        /// <summary>
        /// Divides the jump time for the head look-at: a jump of 1 s turns the view in 0.2 s.
        /// </summary>
        private const float TweenMoment = 5f;

        /// <summary>
        /// The container fills these in Start, so they stay null until Start has run and
        /// AttackStarted must come after it.
        /// </summary>
        [Dependency("Player")]
        private Transform _playerTransform;
        [Dependency]
        private RotationController _rotationController;
        [Dependency]
        private WeaponSystem.WeaponDispatcher _weaponDispatcher;
        [Dependency]
        private TriggerManager _triggerManager;
        [Dependency]
        private LookAtController _lookAtController;

        [SerializeField]
        private AnimationClip _playerArmsDeath;

        private Animator _arms;
        private DeathCameraSetup _deathCameraSetup;
        private TimeScaler _timeScaler;
        private MecanimStateEvent _stateEvent;
        private Coroutine _hideCoroutine;
        private GameObject _monsterGameObject;
        private List<Tweener> _tweeners;

        [Range(0, 10)][SerializeField]
        private float _attackDelta = 1;

        private Coroutine _waitToHalfWay;

        private Action<float> _tweenFocusNodeAutoAim = f => { };

        /// <summary>
        /// Distance from the monster root to this node after index 1 of the offset is set to zero,
        /// plus _attackDelta. For example, a node 3 units ahead gives 4 with the default delta.
        /// </summary>
        public float AttackDistance
        {
            get
            {
                var nodePosition = transform.position - transform.parent.position;
                nodePosition = nodePosition.OverrideAtIndex(1, 0);
                var delta = nodePosition.magnitude;
                return delta + _attackDelta;
            }
        }

        private void Awake()
        {
            enabled = true;
        }

        /// <summary>
        /// Adds the offset from this node to the root, giving where the root must stand for this
        /// node to reach target.
        /// </summary>
        public Vector3 TargetPoint(Vector3 target)
        {
            var dPos = MonsterRoot.transform.position - transform.position;
            return dPos + target;
        }

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            // The death camera and arms are read from the injected player, so these lookups depend
            // on BuildUp above.
            _deathCameraSetup = _playerTransform.GetComponent<DeathCameraSetup>();
            _arms = _deathCameraSetup.DeathArmsRoot.GetComponent<Animator>();
            _monsterGameObject = transform.parent.gameObject;
        }

        public bool Attacking { get; private set; }

        public GameObject MonsterRoot
        {
            get { return _monsterGameObject; }
        }

        private string jumpStateName;


        public void AttackStarted()
        {
            Attacking = true;
            ReplaceClips();
            var btMediator = _monsterGameObject.GetComponent<BTMediator>();
            var target = btMediator.Target.transform;

            // Player targets use "jump" and other targets use "attack_jump"; only "jump" fires the
            // halfway trigger.
            jumpStateName = target.tag == "Player" ? "jump" : "attack_jump";

            if (_stateEvent)
            {
                _stateEvent.OnStart -= _tweenFocusNodeAutoAim;
                Destroy(_stateEvent);
            }

            _stateEvent = _monsterGameObject.AddComponent<MecanimStateEvent>()
                .Init(jumpStateName);

			var monster = _monsterGameObject.transform;

            if (_tweeners == null)
                _tweeners = new List<Tweener>();

            // Runs when the jump state starts, using the float passed by OnStart as the tween
            // time.
            _tweenFocusNodeAutoAim = time =>
            {
                var initRotation = monster.rotation;
                var initPos = monster.position;

                // The monster is levelled to yaw only so that its end rotation and its offset from
                // this node can be read. The start rotation is then restored before tweening.
                var monsterEulers = initRotation.eulerAngles.Canonize();
                monster.eulerAngles = new Vector3(0, monsterEulers.y, 0);

                var dPos = monster.position - transform.position;

                var monsterRootEndRotation = monster.rotation;
                var rotationNode = transform.rotation;

                monster.rotation = initRotation;

                var monsterTween = DOTween.To(t =>
                {
                    // Moves the root so this node ends on the target's position. If the mediator
                    // is disabled or the monster dies mid-jump, the tween leaves it where it is.
                    monster.position = btMediator.enabled && btMediator.IsAlive ? Vector3.Lerp(initPos, target.position + dPos, t) : monster.position;
                }, 0, 1, time)
                    .SetEase(Ease.Linear);

                var monsterRotateTween = DOTween.To(t =>
                {
                    monster.rotation = btMediator.enabled && btMediator.IsAlive ? Quaternion.Lerp(initRotation, monsterRootEndRotation, t) : monster.rotation;
                }, 0, 1, time)
                    .SetEase(Ease.Linear);

                _tweeners.Add(monsterTween);
                _tweeners.Add(monsterRotateTween);

                if (target.tag == "Player")
                {
                    var playerController = target.GetComponent<DeathCameraSetup>();
                    // The death arms take the node's rotation in the levelled pose, so the
                    // player's arms face the leap.
                    playerController.DeathArmsRoot.transform.rotation = rotationNode;

                    var head = _monsterGameObject.GetComponent<RagdollControl>().Head;
                    _lookAtController.LookAt(head, time / TweenMoment);
                }
            };

            // A fresh TimeScaler is added on each attack and hooked to the same state start. It is
            // destroyed when the attack ends or the component is disabled.
            _timeScaler = _monsterGameObject.AddComponent<TimeScaler>();
            _stateEvent.OnStart += _timeScaler.OnStart;
            _stateEvent.OnStart += _tweenFocusNodeAutoAim;
            _triggerManager.Trigger("MonsterAttack");

            _waitToHalfWay = StartCoroutine(WaitToHalfWay());

            OnAttackStarted();
        }

        private IEnumerator WaitToHalfWay()
        {
            // Polls every frame until the jump state is active, then waits half the length of the
            // jump state.
            var animation = transform.parent.GetComponent<Animation>();

            AnimationState stateInfo;

            while (true)
            {
                stateInfo = animation.ActiveStates(state => state.name == jumpStateName).FirstOrDefault();
                if (stateInfo != null)
                    break;

                yield return null;
            }

            // WaitForSeconds follows scaled time, so slow motion stretches this wait.
            yield return new WaitForSeconds(stateInfo.length / 2);

            if (jumpStateName == "jump")
                _triggerManager.Trigger("MonsterAttackHalfWay");
        }

        public void SlowmoStop()
        {
            if (_waitToHalfWay != null)
                StopCoroutine(_waitToHalfWay);

            // The halfway trigger is stopped first; the death camera and arms are set up only
            // while the parent's DamageController reports alive.
            if (transform.parent.GetComponent<DamageController>().Alive)
            {
                _rotationController.DisableInput();
                _arms.gameObject.SetActive(true);
                _arms.SetTrigger("DeadTrigger");
                // When the weapon has no gloves mounted, its skin meshes are merged into the death
                // arms.
                if (!_weaponDispatcher.ActiveWeapon.MountGloves)
                {
                    var meshes = _weaponDispatcher.ActiveWeapon.SkinMeshes;
                    SkinnedMeshCombiner.MergeMeshes(meshes, _arms.gameObject);
                }

                // The main camera is reparented to the death camera mount with a zero local pose,
                // so it follows the mount from then on.
                _deathCameraSetup.MainCamera.SetParent(_deathCameraSetup.CameraMount, false);
                _deathCameraSetup.MainCamera.localRotation = Quaternion.identity;
                _deathCameraSetup.MainCamera.localPosition = Vector3.zero;
            }

            OnSlowmoStop();
        }

        public void HostageDead()
        {
            if (_waitToHalfWay != null)
                StopCoroutine(_waitToHalfWay);
            
            Destroy(_timeScaler);

            OnHostageDead();
        }

        public void AttackHappened()
        {
            if (_waitToHalfWay != null)
                StopCoroutine(_waitToHalfWay);

            Destroy(_timeScaler);
            OnAttackHappened();
        }

        public void DontHideWeapon()
        {
            if (_hideCoroutine != null)
                StopCoroutine(_hideCoroutine);

            _hideCoroutine = null;
        }

        private void ReplaceClips()
        {
            _arms.ReplaceClip(_playerArmsDeath);
        }

        private void HideWeapon(float time)
        {
            // Unsubscribes itself, so one subscription hides the weapon at most once.
            _stateEvent.OnStart -= HideWeapon;

            _hideCoroutine = StartCoroutine(HideWeaponDO(time));
        }

        private IEnumerator HideWeaponDO(float time)
        {
            const float weaponAnimationTimeShift = 0.1f;

            // Hides the weapon 0.1 s before the jump ends: a 1.2 s jump waits 1.1 s. The hide is
            // skipped if the monster is no longer alive.
            var endJumpTime = time - weaponAnimationTimeShift;
            yield return new WaitForSeconds(endJumpTime);

            if (_monsterGameObject.GetComponent<WeaponSystem.DamageController>().Alive)
            {
                _weaponDispatcher.ForceHide();
            }
        }

        void OnDisable()
        {
            if (_waitToHalfWay != null)
                StopCoroutine(_waitToHalfWay);

            if (_tweeners != null)
            {
                foreach (var tweener in _tweeners)
                    tweener.Kill();
            }

            if (_lookAtController)
            {
                _lookAtController.KillTweeners();
            }
            
            // Without a state event no attack has started, so no handlers remain to remove.
            if (!_stateEvent) return;

            _stateEvent.OnStart -= _tweenFocusNodeAutoAim;

            if (_timeScaler)
            {
                _stateEvent.OnStart -= _timeScaler.OnStart;
                Destroy(_timeScaler);
            }
        }

        void OnDestroy()
        {
            // Destroying the component runs the same cleanup as disabling it.
            OnDisable();
        }

        /// <summary>
        /// Clears only the Attacking flag for reuse.
        /// </summary>
        public void Reset()
        {
            Attacking = false;
        }
    }
}
