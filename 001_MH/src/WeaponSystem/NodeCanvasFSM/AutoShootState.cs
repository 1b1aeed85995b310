/*
 * Shot state for automatic fire that also ends as soon as AutoShot is cleared.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class AutoShootState : ShootState
    {
        public override void OnUpdate()
        {
            base.OnUpdate();
            if(!AutoShot)
            {
                EndAction();
            }
        }
    }
}
