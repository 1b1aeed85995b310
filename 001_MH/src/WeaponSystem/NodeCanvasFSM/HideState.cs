/*
 * Plays the holster animation; when the state stops, the weapon is told hiding finished and the
 * Holster animator bool is reset.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class HideState : AnimationDependentState
    {
        public HideState()
        {
            stateName = "Holster";
            transitTime = 0.25f;
            waitUntilFinish = true;
        }

        public override void OnStop()
        {
            base.OnStop();
            Weapon.SetHideCompleted();
            Weapon.Animator.SetBool("Holster", false);
        }
    }
}
