/*
 * Runs the idle entry, forwards Lock to the fire UI lock, then ends immediately.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class ToggleShootUIState : BaseIdleState
    {
        public bool Lock;
        public override void OnExecute()
        {
            base.OnExecute();
            FsmMediator.OnForceLockFireUI(Lock);
            EndAction();
        }
    }

}
