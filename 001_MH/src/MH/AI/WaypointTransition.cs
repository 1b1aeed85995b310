/*
 * One way out of a ground waypoint: the next waypoint and its weight in the random choice.
 */
using System;

namespace MH.AI
{
    [Serializable]
    public class WaypointTransition
    {
        public Waypoint NextWaypoint;
        public float Weight = 1f;
    }
}
