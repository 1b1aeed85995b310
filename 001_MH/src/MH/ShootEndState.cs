/*
 * Closes a shot: for queue-animated weapons it clears IsQueueStarted and cross-fades into
 * ShotQueueEnd on layer 0, with a 0.01 s transition converted to normalized time.
 */
using UnityEngine;

namespace MH
{	
    public class ShootEndState : global::WeaponSystem.NodeCanvasFSM.StateBase
    {
        public bool IgnoreAutoShot;
        public override void OnExecute()
        {
            base.OnExecute();
            if(IsQueueAnimated)
            {
                IsQueueStarted = false;
                var stateInfo = Animator.GetCurrentAnimatorStateInfo(0);
                Animator.CrossFade("ShotQueueEnd", 0.01f / (stateInfo.length > 0f ? stateInfo.length : 1f), 0, 0f);
            }
        }
    }

}
