/*
 * Aimed idle: sets IsInScope, skips the animation when the weapon has no aim-idle clip, and tells
 * the mediator that aiming is on. The state ends on its first update, but WeaponFSM stays in Scope
 * until a message or AutoShot moves it.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class ScopeAimState : BaseIdleState
    {
        public bool exitAtOnce;
        public ScopeAimState()
        {
            stateName = "AimIdle";
            transitTime = 0.1f;
            waitUntilFinish = false;
            RestartOnAction = true;
        }

        public override void OnExecute()
        {
            IsInScope = true;
            SkipAnimation = !Weapon.Animation.HaveAimIdle;
            base.OnExecute();
            FsmMediator.OnChangeAim(true);
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if(exitAtOnce)
            {
                EndAction();
            }
        }
    }
}
