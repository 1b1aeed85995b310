/*
 * Runs one creature's AI and keeps its movement, attacks and hit handling in step. InitAI builds a
 * main state machine and a health state machine that share one blackboard. Update keeps the nav
 * agent heading for the current waypoint. The damage controller's events arrive through Impact and
 * OnDeath. Attacks go through RequestAttack: when the shared slow-motion coordinator refuses, the
 * creature freezes until OnAttackApproved. Parts switched off on death are recorded so OnEnable
 * can turn them back on when a living creature is reused.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MH.AI.NodeCanvasActions;
using MH.AI.SM;
using MH.WeaponSystem;
using RootMotion.FinalIK;
using UnityDI;
using UnityEngine;

namespace MH.AI
{
    public class BTMediator : MonoBehaviour, IReusable
    {
        /// <summary>
        /// Dependency fields are filled by ContainerHolder.Container.BuildUp in Start, so they are
        /// null during Awake and the first OnEnable.
        /// </summary>
        [Dependency] private GameController _gameController;
        [Dependency] private MovementController _playerMovement;
        [Dependency] private MonsterAttackSlowMo _monsterAttackSlowMo;
        [Dependency] private MissionLogic _missionLogic;

        /// <summary>
        /// InitGrounderIK replaces this with every Grounder on the object; the empty array lets
        /// loops over it run before then.
        /// </summary>
        public Grounder[] Grounders = new Grounder[0];

        /// <summary>
        /// Holds components that the Destroy methods only disabled; OnEnable re-enables and clears
        /// them.
        /// </summary>
        private readonly List<Behaviour> _disabledComponents = new List<Behaviour>();
        private AIFSM _mainFSM;
        private AIFSM _healthFSM;
        private AIBlackboard _blackboard;
        private AggroSystem _aggroSystem;
        private DamageController _damageController;
        private NavMeshAgent _navAgent;
        private Animation _animation;
        private CharacterStats _stats;
        private GameObject _nextWaypoint;
        private SplineAgent _splineAgent;
        /// <summary>
        /// Static, so every creature shares it: only the first AttackStarted on any creature calls
        /// OnFirstAggred, until Start or Reset on some instance clears it.
        /// </summary>
        private static bool _firstAggred;

        private bool _go;
        private Transform _transform;
        private bool _isSuspended;
        /// <summary>
        /// The last position sent to the agent as its destination; Update compares the waypoint
        /// against it and resends only after the waypoint moves.
        /// </summary>
        private Vector3 _prevNextWp;

        public HealthFsmState HealthState { get; set; }
        public MainFsmState MainState { get; set; }
        public GameObject Target { get; set; }

        public bool PlayerMoving => _playerMovement && _playerMovement.IsMoving;
        /// <summary>
        /// Caches the first NavMeshAgent found on first use; SetupNavAgent overwrites this cache
        /// with the agent it adds or reuses.
        /// </summary>
        public NavMeshAgent NavMeshAgent => _navAgent ?? (_navAgent = GetComponent<NavMeshAgent>());

        public MonsterAttackState GlobalMonsterAttackState => _monsterAttackSlowMo
            ? _monsterAttackSlowMo.State
            : MonsterAttackState.NotDefined;

        private void SetupAnimator()
        {
            _animation = GetComponent<Animation>();
        }

        public void DestroyCrosshairMarkers()
        {
            var marker = _transform.GetComponentInChildren<BodyPartMarker>();
            if (marker != null)
                Destroy(marker.gameObject);
        }

        /// <summary>
        /// This getter and the nav speed and distance getters below return -1 when their agent is
        /// missing, and their setters then do nothing.
        /// </summary>
        public float SplineSpeed
        {
            get { return _splineAgent ? _splineAgent.Speed : -1; }
            set { if (_splineAgent) _splineAgent.Speed = value; }
        }

        public Tweener SmoothStarTweener { get; set; }

        public float NavMeshSpeed
        {
            get { return NavMeshAgent ? NavMeshAgent.speed : -1; }
            set { if (NavMeshAgent) NavMeshAgent.speed = value; }
        }

        public float StoppingDistance
        {
            get { return NavMeshAgent ? NavMeshAgent.stoppingDistance : -1; }
            set { if (NavMeshAgent) NavMeshAgent.stoppingDistance = value; }
        }

        /// <summary>
        /// Without a damage controller these queries give false or -1, so -1 means the creature has
        /// no health data, not a real value.
        /// </summary>
        public bool IsAlive => _damageController && _damageController.IsAliveImpact;
        public bool IsMissionAlive => _damageController && _damageController.Alive;
        public bool IsWounded => _damageController && _damageController.IsWounded;
        public float MaxHealth => _damageController ? _damageController.MaxHealth : -1;
        public float Health => _damageController ? _damageController.Health : -1;
        private float Aggro => _aggroSystem ? _aggroSystem.CurrentAggro : -1;
        /// <summary>
        /// Aggro must exceed 99; with no aggro system, Aggro is -1, so the creature never counts as
        /// aggred.
        /// </summary>
        public bool IsAggred => Aggro > 99;
        public float HealthNormalized => _damageController ? _damageController.HealthNormalized : -1;

        public bool IsMissionFinished => _missionLogic &&
                                         (_missionLogic.State == MissionState.Complete ||
                                          _missionLogic.State == MissionState.Defeat ||
                                          _missionLogic.State == MissionState.Win);

        public bool DisableGo { get; set; }

        /// <summary>
        /// DisableGo masks the stored flag without clearing it: with _go true and DisableGo true,
        /// Go reads false, and clearing DisableGo makes it read true again.
        /// </summary>
        public bool Go
        {
            get { return _go && !DisableGo; }
            set { _go = value; }
        }

        public GameObject NextWaypoint
        {
            get { return _nextWaypoint; }
            // The new destination is sent at once only while the agent is active; otherwise Update
            // sends it once the agent is active again.
            set
            {
                _nextWaypoint = value;
                if (NavMeshAgent != null && NavMeshAgent.isActiveAndEnabled && _nextWaypoint != null)
                {
                    UpdateDestination(_nextWaypoint.transform.position);
                }
            }
        }

        public bool IsSuspended => _isSuspended;
        public bool IsAttackForced { get; set; }
        public bool IsAttackApproved { get; set; }

        public void ForceAttack()
        {
            IsAttackForced = true;
        }

        public void DestroyNavMeshAgent()
        {
            // The agents are disabled and recorded, not removed, so that OnEnable can bring them
            // back on reuse.
            foreach (var agent in GetComponents<NavMeshAgent>())
            {
                agent.enabled = false;
                _disabledComponents.Add(agent);
            }
        }


        /// <summary>
        /// Asks the shared coordinator for the attack slot; on refusal the creature suspends itself
        /// until OnAttackApproved is called back.
        /// </summary>
        public void RequestAttack()
        {
            IsAttackApproved = _monsterAttackSlowMo.RequestAttack(this);
            if (!IsAttackApproved)
            {
                AwaitAttackApprove();
            }
        }

        public void AttackStarted()
        {
            if (_firstAggred)
                return;
            _gameController.OnFirstAggred();
            _firstAggred = true;
        }

        public event Action OnHit = () => { };
        public event Action OnDeathHit = () => { };

        public void AppendApproachPath()
        {
            _splineAgent.AppendApproachPath(Target.transform.position);
        }

        public void AppendFleePath()
        {
            _splineAgent.AppendFleePath();
        }

        /// <summary>
        /// At quality level 2 every grounder gets full weight and is enabled, and a
        /// GrounderSwitcher is added when there are two or more; at any other level the grounders
        /// and every LimbIK in the children are disabled.
        /// </summary>
        public void InitGrounderIK()
        {
            Grounders = GetComponents<Grounder>();
            if (QualityManager.instance.QualityLevel == 2)
            {
                if (Grounders.Length > 1)
                {
                    transform.CheckAddComponent<GrounderSwitcher>();
                }

                foreach (var grounder in Grounders)
                {
                    grounder.SetWeight(1);
                    grounder.SetEnabled(true);
                }
            }
            else
            {
                var ccd = GetComponentsInChildren<LimbIK>();
                foreach (var ik in ccd)
                {
                    ik.enabled = false;
                }

                foreach (var grounder in Grounders)
                {
                    grounder.enabled = false;
                }
            }
        }

        public void StopMainBehavior()
        {
            _mainFSM.StopBehaviour();
        }

        public void PauseMainBehaviour()
        {
            _mainFSM.PauseBehaviour();
        }

        public void ResumeMainBehaviour()
        {
            _mainFSM.StartBehaviour();
        }

        /// <summary>
        /// With _withUnloadStates the blackboard instance is destroyed too, so it is only passed on
        /// destroy or final teardown.
        /// </summary>
        public void StopAllBehaviors(bool _withUnloadStates = false)
        {
            // Either machine may still be unset if InitAI never ran, which is why each one is
            // null-checked.
            AIFSM[] fsms = new[] { _mainFSM, _healthFSM };
            foreach (var fsm in fsms)
            {
                if (fsm != null)
                    fsm.StopBehaviour(_withUnloadStates);
            }

            if (_withUnloadStates)
            {
                Destroy(_blackboard);
            }
        }

        /// <summary>
        /// Relies on InitComponents having cached _stats; a GrounderNormal, if present, is handed
        /// this agent.
        /// </summary>
        public void SetupNavAgent()
        {
            _navAgent = transform.CheckAddComponent<NavMeshAgent>();
            _stats.SetupNavMeshAgent(_navAgent);
            _navAgent.enabled = true;

            var grounder = GetComponent<GrounderNormal>();
            if (grounder)
            {
                grounder.Init(_navAgent);
            }
        }

        public void InitRagdoll()
        {
            var ragdoll = GetComponent<RagdollControl>();
        }

        /// <summary>
        /// Spline movement loops by default; approach and flee paths are appended onto it.
        /// </summary>
        public void InitSplineAgent()
        {
            _splineAgent = transform.CheckAddComponent<SplineAgent>();
            transform.CheckAddComponent<MonsterRotation>();
            _splineAgent.IsLooping = true;
        }

        /// <summary>
        /// Disabled and recorded like the nav agents, so reuse can restore spline movement and
        /// rotation.
        /// </summary>
        public void DestroySplineAgent()
        {
            foreach (var spineAgent in GetComponents<SplineAgent>())
            {
                _disabledComponents.Add(spineAgent);
                spineAgent.enabled = false;
            }

            foreach (var monsterRotation in GetComponents<MonsterRotation>())
            {
                monsterRotation.enabled = false;
                _disabledComponents.Add(monsterRotation);
            }
        }

        public void DestroyMonsterAttack()
        {
            foreach (var component in GetComponentsInChildren<MonsterAttack>())
            {
                _disabledComponents.Add(component);
                component.enabled = false;
            }
        }

        /// <summary>
        /// The grounder is destroyed, not recorded, so OnEnable has nothing to restore for it.
        /// </summary>
        public void DestroyNormalGrounder()
        {
            var grounder = GetComponent<GrounderNormal>();
            if (grounder)
            {
                Destroy(grounder);
            }
        }

        /// <summary>
        /// Coordinator callback for an attack that was refused earlier; the unpause step does
        /// nothing if the creature was never suspended.
        /// </summary>
        public void OnAttackApproved()
        {
            UnpauseAfterAttack();
            IsAttackApproved = true;
        }

        private void AwaitAttackApprove()
        {
            PauseWhenAttack();
        }

        /// <summary>
        /// Freezes animation, spline movement and the star tween; an active agent is stopped before
        /// it is disabled, and the suspended flag lets UnpauseAfterAttack undo exactly this.
        /// </summary>
        private void PauseWhenAttack()
        {
            _isSuspended = true;
            _animation.enabled = false;
            if (_splineAgent != null)
                _splineAgent.enabled = false;
            if (SmoothStarTweener != null)
                SmoothStarTweener.Pause();
            if (_navAgent != null && _navAgent.isActiveAndEnabled)
            {
                _navAgent.Stop();
                _navAgent.enabled = false;
            }
        }

        /// <summary>
        /// Guarded by IsSuspended, so a repeated call, or a call with no pause before it, changes
        /// nothing; the agent is re-enabled only if it is currently inactive.
        /// </summary>
        private void UnpauseAfterAttack()
        {
            if (!IsSuspended)
                return;

            _isSuspended = false;
            _animation.enabled = true;
            if (_splineAgent != null)
                _splineAgent.enabled = true;
            if (SmoothStarTweener != null)
                SmoothStarTweener.Play();
            if (_navAgent != null && !_navAgent.isActiveAndEnabled)
            {
                _navAgent.enabled = true;
                _navAgent.Resume();
            }
        }

        /// <summary>
        /// Clears a pending attack suspension so the creature is not left frozen waiting for
        /// approval, then disables attacks, markers and movement.
        /// </summary>
        void OnDeath()
        {
            if (IsSuspended)
            {
                UnpauseAfterAttack();
            }
            DestroyMonsterAttack();
            DestroyCrosshairMarkers();
            DestroySplineAgent();
            DestroyNavMeshAgent();
            DestroyNormalGrounder();
        }

        /// <summary>
        /// In TargetPoint mode the body part is written to the blackboard before either event
        /// fires, so listeners can read the part just hit; IsAlive picks which event fires.
        /// </summary>
        void Impact(BodyPartType b)
        {
            if (_damageController.Mode == DamageController.DamageMode.TargetPoint)
            {
                _mainFSM.Blackboard.LastHitBodyPart = b;
            }

            if (IsAlive)
            {
                OnHit();
            }
            else
            {
                OnDeathHit();
            }
        }

        public void SetAlarm()
        {
            _aggroSystem.ForceAggro();
        }

        public event Action OnMissionEnded = () => { };

        void MissionEnded()
        {
            OnMissionEnded();
        }

        private void UpdateDestination(Vector3 pos)
        {
            NavMeshAgent.destination = pos;
            _prevNextWp = pos;
        }

        /// <summary>
        /// Lets the creature follow a moving waypoint: it returns early while the agent is missing
        /// or inactive, there is no waypoint, or the waypoint still matches the last position sent.
        /// </summary>
        private void Update()
        {
            if (NavMeshAgent == null || !NavMeshAgent.isActiveAndEnabled || NextWaypoint == null ||
                _prevNextWp.Approximately(NextWaypoint.transform.position))
            {
                return;
            }

            UpdateDestination(NextWaypoint.transform.position);
        }

        public void Escape()
        {
            StopAllBehaviors();
            _gameController.OnMonsterEscaped(gameObject);
        }

        private void Awake()
        {
            SetupAnimator();
        }

        /// <summary>
        /// Injection runs here, so dependencies exist only from Start on; _transform is cached
        /// after InitComponents, so DestroyCrosshairMarkers needs Start to have run.
        /// </summary>
        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            _firstAggred = false;
            InitComponents();
            _transform = transform;
        }

        /// <summary>
        /// On the first enable _damageController is still null, so the branch runs over an empty
        /// list; on reuse, parts come back only if the creature is still alive.
        /// </summary>
        void OnEnable()
        {
            IsAttackForced = false;
            if (_damageController == null || _damageController.Alive)
            {
                foreach (var component in _disabledComponents)
                {
                    component.enabled = true;
                }

                _disabledComponents.Clear();
            }
        }

        /// <summary>
        /// Unsubscribing before subscribing keeps repeated calls from registering Impact and
        /// OnDeath twice.
        /// </summary>
        public void InitComponents()
        {
            _aggroSystem = GetComponent<AggroSystem>();
            _damageController = GetComponent<DamageController>();
            if (_damageController != null)
            {
                _damageController.OnImpact -= Impact;
                _damageController.OnDeathImpact -= OnDeath;
                _damageController.OnImpact += Impact;
                _damageController.OnDeathImpact += OnDeath;
            }

            _stats = GetComponent<CharacterStats>();
        }

        public GameObject Player
        {
            get { return _playerMovement ? _playerMovement.gameObject : null; }
        }

        /// <summary>
        /// The blackboard and both machines are created only once and share that blackboard; every
        /// call then restarts each machine by stopping and starting it, so calling it again resets
        /// the AI to its start states.
        /// </summary>
        public void InitAI()
        {
            if (_blackboard == null)
            {
                _blackboard = (AIBlackboard) Instantiate(Resources.Load<AIBlackboard>("FSM/AIBlackboard"));
            }


            if (_mainFSM == null)
            {
                _mainFSM = gameObject.AddComponent<AIFSM>();
                _mainFSM.StartState = Resources.Load<AIBaseState>("FSM/Initialize");
                _mainFSM.AnyStates = new AIBaseState[]
                {
                    Resources.Load<AIBaseState>("FSM/FleeAnyState"),
                    Resources.Load<AIBaseState>("FSM/ForceAttackAnyState"),
                };
                _mainFSM.Blackboard = _blackboard;
            }

            _mainFSM.StopBehaviour();
            _mainFSM.StartBehaviour();

            if (_healthFSM == null)
            {
                _healthFSM = gameObject.AddComponent<AIFSM>();
                _healthFSM.StartState = Resources.Load<AIBaseState>("FSM/Healthy");
                _healthFSM.Blackboard = _blackboard;
            }

            _healthFSM.StopBehaviour();
            _healthFSM.StartBehaviour();
        }

        /// <summary>
        /// True only for a creature still alive for the mission that is neither mid attack jump nor
        /// already fleeing, and only when the mission has ended or the global attack state is
        /// Fatality.
        /// </summary>
        public bool ShouldFlee
        {
            get
            {
                return IsMissionAlive &&
                       MainState != MainFsmState.AttackJump && 
                       MainState != MainFsmState.FleePath &&
                       (IsMissionFinished || GlobalMonsterAttackState == MonsterAttackState.Fatality);
            }
        }

        /// <summary>
        /// Unloads states and destroys the blackboard, then unhooks from the damage controller so
        /// it stops calling into this destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            StopAllBehaviors(true);
            if (_damageController != null)
            {
                _damageController.OnImpact -= Impact;
                _damageController.OnDeathImpact -= OnDeath;
            }
        }

        /// <summary>
        /// Prepares the creature for reuse by clearing the waypoint, Go and the shared first-aggro
        /// flag; DisableGo keeps its value.
        /// </summary>
        public void Reset()
        {
            NextWaypoint = null;
            Go = false;
            _firstAggred = false;
        }

        /// <summary>
        /// Stopped is -1 and Unknown is 0, so real health states start at 1.
        /// </summary>
        public enum HealthFsmState
        {
            Stopped = -1,
            Unknown = 0,
            Healthy = 1,
            NearDeath = 2,
            Dead = 3
        }

        /// <summary>
        /// Members after Initialize count up in declaration order, so Patrol is 2, FleePath is 7
        /// and AttackJumpRequest is 9.
        /// </summary>
        public enum MainFsmState
        {
            Stopped = -1,
            Unknown = 0,
            Initialize = 1,
            Patrol,
            DecideInAlarm,
            ApproachPath,
            ChasePlayer,
            AttackJump,
            FleePath,
            AttackHostage,
            AttackJumpRequest
        }
    }
}
