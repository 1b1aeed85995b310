/*
 * Plays the reload animation with an almost instant cross-fade, reporting reload start on entry
 * and reload end when the state stops. WeaponFSM waits for that stop before leaving Reload.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class ReloadState : AnimationDependentState
    {

        public ReloadState()
        {
            stateName = "Reload";
            transitTime = 0.01f;
            waitUntilFinish = true;
        }

        public override void OnExecute()
        {
            base.OnExecute();
            FsmMediator.OnReloadStart();
        }

        public override void OnStop()
        {
            base.OnStop();
            FsmMediator.OnReloadEnd();
        }
    }
}
