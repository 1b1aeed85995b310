/*
 * Shared base for weapon states: WeaponFSM calls OnExecute on entry, OnUpdate each frame while
 * IsActive, and OnStop on exit or when a state ends itself through EndAction. Weapon, Animator and
 * mediator are read from the dispatcher's active weapon on every access. The state flags are read
 * and written on the owning WeaponFSM, so Fsm must be assigned before any flag is used.
 */
using MH;
using MH.WeaponSystem;
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
	[MH.Design.Category("WeaponSystem")]
    public class StateBase
    {
        /// <summary>
        /// Filled by injection when available; otherwise resolved from the container on first use.
        /// </summary>
        [UnityDI.Dependency] private WeaponDispatcher _weaponDispatcher;
        
        private bool DebugLog = false;

        public bool IsActive { get; private set; }

        public WeaponFSM Fsm { get; set; }

        public virtual void OnExecute()
        {
            IsActive = true;
            
            if(DebugLog)
                Debug.Log(Fsm.CurrentState + " OnExecute");
        }

        public virtual void OnUpdate()
        {
            if(DebugLog)
                Debug.Log(Fsm.CurrentState + " OnUpdate");
        }

        public virtual void OnStop()
        {
            IsActive = false;
            
            if(DebugLog)
                Debug.Log(Fsm.CurrentState + " OnStop");
        }

        /// <summary>
        /// Guarded by IsActive, so repeated calls stop the state only once; an ended state stays
        /// current in WeaponFSM until its transition rule sees it inactive.
        /// </summary>
        public void EndAction()
        {
            if(IsActive)
                OnStop();
        }

        protected WeaponDispatcher WeaponDispatcher
        {
            get
            {
                if (_weaponDispatcher == null)
                {
                    _weaponDispatcher = ContainerHolder.Container.Resolve<WeaponDispatcher>();
                }
                return _weaponDispatcher;
            }
        }

        /// <summary>
        /// Follows the currently active weapon, so a weapon switch changes what every state talks
        /// to.
        /// </summary>
        protected WeaponNodeCanvasMediator FsmMediator
        {
            get{ return WeaponDispatcher.ActiveWeapon.FSMMediator; }
        }
        
        protected WeaponBase Weapon
        {
            get{ return WeaponDispatcher.ActiveWeapon; }
        }

        protected Animator Animator
        {
            get{ return WeaponDispatcher.ActiveWeapon.Animator; }
        }

        /// <summary>
        /// The default allows exit; TimedStateBase asks this before sending its end event.
        /// </summary>
        protected virtual bool IsCanExit()
        {
            return true;
        }

        #region States Flags
        /// <summary>
        /// These flags live on WeaponFSM, so all states share one set of values.
        /// </summary>
        protected bool IsInScope
        {
            get{ return Fsm.IsInScope; }
            set{ Fsm.IsInScope = value; }
        }
        
        protected bool IsFastReload
        {
            get { return Fsm.IsFastReload;}
        }
        
        protected int CurrentAmmo
        {
            get { return Fsm.CurrentAmmo;}
        }
        
        protected bool AutoShot
        {
            get { return Fsm.AutoShot; }
            set { Fsm.AutoShot = value; }
        }
        
        protected bool IsCoolDown
        {
            get { return Fsm.IsCoolDown;}
            set { Fsm.IsCoolDown = value; }
        }
        
        protected bool IsIdleState
        {
            get { return Fsm.IsIdleState; }
            set { Fsm.IsIdleState = value; }
        }
        
        protected bool IsBlocked
        {
            get { return Fsm.IsBlocked; }
        }

        protected bool IsAttacked
        {
            get { return Fsm.IsAttacked; }
        }

        protected bool IsQueueAnimated
        {
            get { return Fsm.IsQueueAnimated; }
        }

        protected bool IsQueueStarted
        {
            get { return Fsm.IsQueueStarted; }
            set { Fsm.IsQueueStarted = value; }
        }
        #endregion
    }
}
