/*
 * Unholster: the animator object is hidden for 0.5 s, then the clip plays with no blend. The
 * weapon is told to unholster on entry.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class ShowState : AnimationDependentState
    {
        public ShowState()
        {
            stateName = "Unholster";
            transitTime = 0f;
            waitUntilFinish = true;
            RestartOnAction = true;
            delay = 0.5f;
        }

        public override void OnExecute()
        {
            base.OnExecute();
            Weapon.SetUnholster();
        }
    }
}
