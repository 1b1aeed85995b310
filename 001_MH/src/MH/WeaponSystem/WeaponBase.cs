/*
 * Drives a first-person weapon. Awake builds the model through the WeaponConstructor and, in a
 * location, takes the gloves from the WeaponDispatcher. SetParameters creates the WeaponPreset
 * that Start, BindFSM and LateUpdate read, so it must run before Start. Init passes in the FSM
 * mediator, and every state call (shoot, hide, reset, enable) is forwarded to it. Show subscribes
 * to the mediator's shoot, idle and reload events and re-raises them as this class's own events,
 * and Hide removes those subscriptions. Each LateUpdate moves the rig to the camera and lets its
 * rotation trail the camera's, while ForceHide spins the weapon away and deactivates it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MecanimEventSystem;
using MH.Trigger;
using Elravan.Gui;
using Elravan.Utils;
using Evtedor;
using Evtedor.SharedLogic;
using Evtedor.Recorder;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;

namespace MH.WeaponSystem
{
    public abstract class WeaponBase : MonoBehaviour, IUpgradeable
    {
        /// <summary>
        /// Length in seconds of the drop rotation played by DropWeapon.
        /// </summary>
        public const float WeaponDropTime = 0.1f;

        /// <summary>
        /// When true, Awake passes the dispatcher's gloves to the constructor.
        /// </summary>
        [SerializeField] private bool _mountHands = true;
        /// <summary>
        /// When false, Awake deactivates the right hand inside the dispatcher's gloves.
        /// </summary>
        [SerializeField] private bool _mountGloves = true;
        [SerializeField] protected WeaponConstructor Constructor;
        [SerializeField] private string _id;

        [Dependency] private Camera _mainCamera;
        [Dependency] private GameController _gameController;
        [Dependency] private VisibilityLayerSwitcher _visibilitySwitcher;

        [Dependency] protected MissionLogic _missionLogic;
        [Dependency] protected ISharedLogic _sharedLogic;

        [Dependency] private WeaponDispatcher _weaponDispatcher;
        [Dependency] private TriggerManager _triggerManager;

        /// <summary>
        /// Set in Awake only when the game is in the Location state and a dispatcher resolves;
        /// otherwise it stays null.
        /// </summary>
        public WeaponDispatcher Owner { get; set; }

        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event Action OnHideCompleted = () => { };
        public event Action OnShootStarted = () => { };
        public event Action OnShootEnded = () => { };
        public event Action OnReloadStarted = () => { };
        public event Action OnWeaponReady = () => { };

        protected GameObject WeaponGameObject;
        private WeaponPreset _preset;
        private Transform _transformCache;
        private WeaponAnimation _animation;
        private int _myLayer;
        private bool _enabled;

        public Animator Animator { get; private set; }
        public WeaponNodeCanvasMediator FSMMediator { get; private set; }

        public string Id
        {
            get { return _id; }
        }

        public WeaponPreset Preset
        {
            get { return _preset; }
        }

        public Transform MountPoint
        {
            get { return Constructor.MountPoint; }
        }

        public Transform ShootPoint
        {
            get { return Constructor.ShootPoint; }
        }

        public Transform CameraAnimator
        {
            get { return Constructor.CameraAnimator; }
        }

        public Camera MainCamera
        {
            get { return _mainCamera; }
        }

        protected int MyLayer
        {
            get { return _myLayer; }
        }

        protected MissionLogic MissionLogic
        {
            get { return _missionLogic; }
        }

        protected Transform TransformCache
        {
            get { return _transformCache; }
        }

        protected GameController GameController
        {
            get { return _gameController; }
        }

        protected VisibilityLayerSwitcher VisibilitySwitcher
        {
            get { return _visibilitySwitcher; }
        }

        public WeaponAnimation Animation
        {
            get { return _animation; }
        }

        public List<SkinnedMeshRenderer> SkinMeshes
        {
            get { return Constructor.GetActiveMeshes(); }
        }

        public bool MountGloves
        {
            get { return _mountGloves; }
        }

        public bool ShotEndRequest { get; protected set; }
        public WeaponAnimEventDispatcher WeaponAnimEventDispatcher { get; private set; }

        /// <summary>
        /// Setting true restarts the FSM with the preset's flags, and setting false stops it. The
        /// setter does this even when the value is unchanged.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;

                if (_enabled)
                {
                    BindFSM();
                }
                else
                {
                    UnbindFSM();
                }
            }
        }

        protected virtual void Awake()
        {
            _transformCache = transform;

            // Outside the Location state no dispatcher is resolved, so Owner stays null and the
            // gloves are left as serialized.
            if (GameStateManager.GameState == GameState.Location)
            {
                // Resolved here instead of waiting for BuildUp in Start, because the gloves must
                // be known before Construct runs below.
                _weaponDispatcher = ContainerHolder.Container.Resolve<WeaponDispatcher>();

                if (_weaponDispatcher != null)
                {
                    Owner = _weaponDispatcher;

                    if (_mountHands)
                    {
                        Constructor.Gloves = Owner.Gloves;
                    }

                    if (!_mountGloves)
                    {
                        // Hand_R parent in Gloves prefab.
                        Owner.Gloves.transform.FindChildInHierarchy("Hand_R").gameObject.SetActive(false);
                    }
                }
            }

            // Construct builds the weapon model under this transform. The Animator lookup and the
            // renderer cleanup in OnDestroy both depend on the object it returns.
            WeaponGameObject = Constructor.Construct(TransformCache);
            Animator = WeaponGameObject.GetComponent<Animator>();

            WeaponAnimEventDispatcher = GetComponentInChildren<WeaponAnimEventDispatcher>();
            _animation = GetComponent<WeaponAnimation>();
        }

        public void ReloadWeapon()
        {
            // Restores normal animator playback speed.
            Animator.speed = 1f;
        }

        protected virtual void Start()
        {
            _myLayer = gameObject.layer;

            // The weapon starts in the not-shooting state until RequestShoot clears this flag.
            ShotEndRequest = true;
            // Fills the [Dependency] fields. RequestShoot and LateUpdate use them, so both rely on
            // Start having run.
            ContainerHolder.Container.BuildUp(this);

            MesSpeedManager mesSpeedManager = GetComponent<MesSpeedManager>();

            // _preset comes from SetParameters, which must have run before Start. Example: a
            // ReloadSpeedBoost of 0.25 gives a factor of 1.25 for Reload, and also for AimingOn
            // and AimingOff when IsFastReload is set. With no boosts, no speed is changed.
            if (_preset.ReloadSpeedBoost > 0f)
            {
                float reloadSpeedBoost = 1f + Preset.ReloadSpeedBoost;

                mesSpeedManager.MultiplySpeed("Reload", reloadSpeedBoost);

                if (Preset.IsFastReload)
                {
                    mesSpeedManager.MultiplySpeed("AimingOn", reloadSpeedBoost);
                    mesSpeedManager.MultiplySpeed("AimingOff", reloadSpeedBoost);
                }
            }

            // Applied separately from the reload factor, so a fast-reload weapon with both boosts
            // has both factors passed for its aiming states.
            if (_preset.AimSpeedBoost > 0)
            {
                float reloadSpeedBoost = 1f + Preset.AimSpeedBoost;

                mesSpeedManager.MultiplySpeed("AimingOn", reloadSpeedBoost);
                mesSpeedManager.MultiplySpeed("AimingOff", reloadSpeedBoost);
            }
        }

        public void Init(WeaponNodeCanvasMediator mediator)
        {
            FSMMediator = mediator;
        }

        public virtual void ResetState()
        {
            // Forces the hide, clears auto-fire, marks the shot as ended and tells the FSM it
            // ended, then restarts the FSM with the preset flags.
            FSMMediator.ForceHide();
            FSMMediator.AutoShot = false;
            RequestShootEnd();
            FSMMediator.OnShootEnd();

            BindFSM();
        }

        public void Reset()
        {
            FSMMediator.Reset();
        }

        public void SetEnable(bool isOn)
        {
            FSMMediator.SetEnable(isOn);
        }

        public void SetParameters(WeaponDef def)
        {
            if (def == null)
            {
                Debug.LogError("Parameters is empty for " + Id);
                return;
            }
            _preset = new WeaponPreset(def, Id);
        }

        public void SetUpgrade(WeaponUpgrade upgrade)
        {
            ShowUpgrade(upgrade.type, upgrade.level);
        }

        public GameObject ShowUpgrade(string type, int level)
        {
            return Constructor.ShowUpgrade(type, level);
        }

        protected virtual void OnStartShoot()
        {
            OnShootStarted();
        }

        protected virtual void OnStopShoot()
        {
            OnShootEnded();
        }

        public virtual void RequestShoot()
        {
            // The flag is cleared even when the mission is not running. The FSM fires, and the
            // Shoot trigger is raised, only while the mission is InProgress.
            ShotEndRequest = false;
            if (_missionLogic.State == MissionState.InProgress)
            {
                FSMMediator.Fire();
                _triggerManager.Trigger("Shoot");
            }
        }

        public virtual void RequestShootEnd()
        {
            ShotEndRequest = true;
        }

        protected virtual void OnReloadStart()
        {
            OnReloadStarted();
        }

        public void SetUnholster()
        {
            Animation.ReplaceClips(Animator);
        }

        public abstract void Shoot(Vector3 aDirection, bool isScope);

        /// <summary>
        /// Each Show must be matched by one Hide. Calling Show twice adds the handlers twice, and
        /// each event would then be raised twice.
        /// </summary>
        public virtual void Show()
        {
            FSMMediator.OnShootStart += OnStartShoot;
            FSMMediator.OnShootEnd += OnStopShoot;
            FSMMediator.OnIdleState += OnIdleState;
            FSMMediator.OnReloadStart += OnReloadStart;

            Constructor.OnWeaponShow();
        }

        public virtual void Hide()
        {
            FSMMediator.OnShootStart -= OnStartShoot;
            FSMMediator.OnShootEnd -= OnStopShoot;
            FSMMediator.OnIdleState -= OnIdleState;
            FSMMediator.OnReloadStart -= OnReloadStart;

            FSMMediator.Hide();
            Constructor.OnWeaponHide();
        }

        /// <summary>
        /// Skips the normal hide: the FSM is forced hidden, then the weapon drops and is
        /// deactivated.
        /// </summary>
        public void ForceHide()
        {
            FSMMediator.ForceHide();
            DropWeapon();
        }

        public int GetUpgradeLevel(string type)
        {
            return Constructor.GetUpgradeLevel(type);
        }

        private void DropWeapon()
        {
            // Disabling the component stops Update and LateUpdate, so the weapon stops following
            // the camera while it falls.
            enabled = false;

            // Adds 90 degrees about the local X axis over WeaponDropTime. SetUpdate(true) runs the
            // tween on unscaled time, so it still finishes when Time.timeScale is 0.
            transform
                .DOLocalRotate(new Vector3(90, 0, 0), WeaponDropTime, RotateMode.LocalAxisAdd)
                .SetUpdate(true)
                .OnComplete(
                    () =>
                    {
                        gameObject.SetActive(false);
                    });
        }

        public void SetHideCompleted()
        {
            OnHideCompleted();
        }

        protected virtual void OnIdleState()
        {
            OnWeaponReady();
        }

        public void SetAttackedMode(bool isAttacked)
        {
            FSMMediator.SetAttacked(isAttacked);
        }

        public virtual void BindFSM()
        {
            // Copies the preset flags into the mediator and clears the scope and attacked states
            // before every FSM start.
            FSMMediator.CanBlindShoot = Preset.CanBlindShoot;
            FSMMediator.IsInScope = false;
            FSMMediator.IsAttackedMode = false;
            FSMMediator.ExitAimOnShoot = Preset.ExitAimOnShoot;

            FSMMediator.StartFSM();
        }

        public virtual void UnbindFSM()
        {
            FSMMediator.StopFSM();
        }

        protected virtual void OnDestroy()
        {
            if (FSMMediator != null)
            {
                FSMMediator.OnShootStart -= OnStartShoot;
                FSMMediator.OnShootEnd -= OnStopShoot;
                FSMMediator.OnIdleState -= OnIdleState;
                FSMMediator.OnReloadStart -= OnReloadStart;
            }

            // Relies on Awake having built WeaponGameObject. The renderers and the override
            // controller are destroyed before the model object itself.
            var skinnedMeshRenderers = WeaponGameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var meshRenderer in skinnedMeshRenderers) {
                UnityEngine.Object.Destroy(meshRenderer);
            }
            var meshRenderers = WeaponGameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (var meshRenderer in meshRenderers) {
                UnityEngine.Object.Destroy(meshRenderer);
            }

            Animation.DestroyOverrideAnimatorController();

            Destroy(WeaponGameObject);
        }

        protected virtual void Update()
        {
        }

        protected virtual void LateUpdate()
        {
            if (MainCamera != null)
            {
                // The parent's rotation left over from the previous frame. Its gap to the camera's
                // rotation decides how far it catches up this frame.
                var previousRotation = TransformCache.parent.rotation;

                var currentRotation = MainCamera.transform.rotation;

                var localPosition = MainCamera.transform.localPosition;
                // Copies the camera's local offset with Y negated.
                TransformCache.localPosition = new Vector3(localPosition.x, -localPosition.y, localPosition.z);

                TransformCache.parent.position = MainCamera.transform.position;

                // While in scope the weapon locks to the camera with no lag.
                if (FSMMediator.IsInScope)
                {
                    TransformCache.parent.rotation = currentRotation;
                    return;
                }

                if (Preset.MaxFollowAngle == 0)
                {
                    Debug.LogError("MaxFollowAngle can't be zero");
                    return;
                }

                // Example: the camera turned 5 degrees away from the weapon and MaxFollowAngle is
                // 20, so spd is 0.25 and the weapon closes a quarter of the gap. A gap of 20
                // degrees or more snaps it fully.
                float spd = Quaternion.Angle(previousRotation, currentRotation) / Preset.MaxFollowAngle;
                AnimatorStateInfo state = Animator.GetCurrentAnimatorStateInfo(0);

                // While the aim-in animation plays, its progress is added, so at normalizedTime 1
                // the weapon is locked to the camera.
                if (state.IsName("AimingOn"))
                {
                    spd += state.normalizedTime;
                }

                // Keeps Slerp from overshooting past the camera's rotation.
                if (spd > 1f)
                {
                    spd = 1f;
                }

                TransformCache.parent.rotation = Quaternion.Slerp(previousRotation, currentRotation, spd);
            }
        }

        public void UnloadRemote()
        {
            Constructor.UnloadRemote();
            // Replaced animation clips are unloaded too, but only when that component is present.
            AnimatorReplaceClipExtended replacer = GetComponent<AnimatorReplaceClipExtended>();
            if (replacer)
            {
                replacer.Unload();
            }
        }

        public void UnloadLocal()
        {
            Constructor.UnloadLocal();
        }
    }
}
