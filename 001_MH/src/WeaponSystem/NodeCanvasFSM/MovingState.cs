/*
 * Plays the Move animation and ends on its first update; WeaponFSM leaves Blocked only once
 * IsBlocked clears.
 */
namespace WeaponSystem.NodeCanvasFSM
{
    public class MovingState : AnimationDependentState
    {
        public MovingState()
        {
            stateName = "Move";
            transitTime = 0.25f;
            waitUntilFinish = false;
            RestartOnAction = true;
        }
    }
}
