/*
 * Plays the aim-off animation and tells the mediator that aiming ended; weapons without an aim-on
 * animation skip it and end on the first update.
 */
namespace WeaponSystem.NodeCanvasFSM
{
    public class AimOffState : AnimationDependentState
    {
        public AimOffState()
        {
            stateName = "AimingOff";
            transitTime = 0.1f;
            waitUntilFinish = true;
            RestartOnAction = true;
        }

        public override void OnExecute()
        {
            // Must be set before base.OnExecute so the base skips its CrossFade.
            SkipAnimation = !Weapon.Animation.HaveAimOn;
            base.OnExecute();
            FsmMediator.OnChangeAim(false);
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
