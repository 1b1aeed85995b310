/*
 * On the first cooldown of a queue-animated burst, cross-fades into ShotQueueLoop and sets
 * IsQueueStarted, so following ShootState entries skip ShotQueueStart.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    internal class ShotCooldownState : StateBase
    {
        public override void OnExecute()
        {
            base.OnExecute();
            if(IsQueueAnimated && !IsQueueStarted)
            {
                var stateInfo = Animator.GetCurrentAnimatorStateInfo(0);
                Animator.CrossFade("ShotQueueLoop", 0.01f / (stateInfo.length > 0f ? stateInfo.length : 1f), 0, 0f);
                IsQueueStarted = true;
            }
        }
    }
}
