/*
 * Adds nothing and plays its configured animator state through AnimationDependentState alone.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public class AnimateWeapon : AnimationDependentState
    {
    }
}
