/*
 * Finds the waypoint nearest to an agent, optionally limited to one waypoint type and to points
 * that are not behind the agent, and walks a waypoint's Next chain. ClosestWaypoint rescans the
 * scene on every call and overwrites the static _waypoints array with its filtered results.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace MH.AI
{
    public class AirWaypoint : MonoBehaviour
    {
        public enum WaypointEnum
        {
            None = 0, //If no WaypointEnum assigned
            Appear = 1,
            Patrol = 2,
            Leave = 3,
            Approach = 4,
        };

        public AirWaypoint Next;

        Transform _transform;
        static AirWaypoint[] _waypoints;
        public WaypointEnum WaypointType;

        public static void PreloadWaypoints()
        {
            _waypoints = FindObjectsOfType<AirWaypoint>();
        }

        public static AirWaypoint ClosestWaypoint(Transform agent, bool includeBackwardPoints, WaypointEnum wType = WaypointEnum.None)
        {
            _waypoints = FindObjectsOfType<AirWaypoint>();
            if (wType != WaypointEnum.None)
            {
                _waypoints = _waypoints.Where(w => w.WaypointType == wType).ToArray();
            }
            if (_waypoints == null || _waypoints.Length == 0)
            {
                return null;
            }
            if (!includeBackwardPoints)
            {
                _waypoints = _waypoints.Where(w => SameDirection(agent.position, agent.position + agent.forward, w.transform.position)).ToArray();
            }
            if (!_waypoints.Any())
            {
                return null;
            }
            return _waypoints.Select(wp => new { Waypoint = wp, DistanceSqr = (wp.transform.position - agent.position).sqrMagnitude })
                             .Aggregate((p1, p2) => p1.DistanceSqr < p2.DistanceSqr ? p1 : p2).Waypoint;
        }

        /// <summary>
        /// Keeps points where the dot product of the agent's unit forward step and the unnormalized
        /// offset to the point exceeds -0.5. A point 0.3 units straight behind gives -0.3 and is
        /// kept, while one 10 units behind gives -10 and is dropped.
        /// </summary>
        public static bool SameDirection(Vector3 agent, Vector3 target, Vector3 point)
        {
            return Vector3.Dot(target - agent, point - agent) > -0.5f;
        }

        public IList<AirWaypoint> NextWaypoints()
        {
            var list = new List<AirWaypoint>();
            // Stops at null or at the first repeated waypoint, so a loop A→B→C→A yields A, B, C.
            for (var current = this; current != null && !list.Contains(current); current = current.Next)
            {
                list.Add(current);
            }
            return list;
        }
    }
}
