/*
 * Plays the aim-on animation and reports the start of aiming; weapons without an aim-on clip skip
 * the animation and finish on the next update.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class AimOnState : AnimationDependentState
    {
        public AimOnState()
        {
            stateName = "AimingOn";
            transitTime = 0.25f;
            // The state may finish at 80% of the clip, so Scope begins before the raise animation
            // fully ends.
            exitPercent = 0.8f;
            waitUntilFinish = true;
            RestartOnAction = true;
        }

        public override void OnExecute()
        {
            SkipAnimation = !Weapon.Animation.HaveAimOn;
            base.OnExecute();
            FsmMediator.OnStartAiming();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (SkipAnimation)
            {
                EndAction();
            }
        }
    }
}
