/*
 * Idle animation state that marks the FSM as idle and notifies the mediator after starting the
 * cross-fade.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class BaseIdleState : AnimationDependentState
    {
        public string ReloadEvent;
        public string FastReloadEvent;
        public override void OnExecute()
        {
            base.OnExecute();
            IsIdleState = true;
            FsmMediator.OnIdleState();
        }
    }
}
