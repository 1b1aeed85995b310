/*
 * Hip-fire idle: clears IsInScope before the base idle handling, and ends on its first update
 * without waiting for the clip.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class BlindAimState : BaseIdleState
    {
        public BlindAimState()
        {
            stateName = "Idle";
            transitTime = 0.25f;
            waitUntilFinish = false;
            RestartOnAction = true;
        }

        public override void OnExecute()
        {
            IsInScope = false;
            base.OnExecute();
        }
    }
}
