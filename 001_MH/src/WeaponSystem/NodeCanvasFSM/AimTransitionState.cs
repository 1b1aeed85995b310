/*
 * Aim-on or aim-off transition chosen by IsOn: true reports the start of aiming, false reports aim
 * off. Without an aim-on clip the animation is skipped and the state ends on the next update.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class AimTransitionState : AnimationDependentState
    {
        public bool IsOn;

        public override void OnExecute()
        {
            SkipAnimation = !Weapon.Animation.HaveAimOn;
            base.OnExecute();
            if (IsOn)
            {
                FsmMediator.OnStartAiming();
            }
            else
            {
                FsmMediator.OnChangeAim(false);
            }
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
