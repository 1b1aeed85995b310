/*
 * Builds a flying route as a list of positions from waypoint chains set in the inspector. The
 * nested Path reads a chain through Next and stamps each waypoint with a type; Concat returns new
 * paths and leaves its operands unchanged. ControlPoints assembles either the Attack chain alone,
 * or the Appear chain, the repeated Patrol chain and the Leave chain.
 */
namespace MH.AI
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Serialization;

    public class FlyingPath : MonoBehaviour
    {
        class Path
        {
            private readonly List<Vector3> _points;

            private Path(IEnumerable<Vector3> points)
            {
                _points = new List<Vector3>();
                _points = points.ToList();
            }

            public Path(AirWaypoint firstPoint, AirWaypoint.WaypointEnum wpType)
            {
                _points = new List<Vector3>();

                // Writes wpType onto the scene waypoints themselves, so building a path changes
                // what AirWaypoint.ClosestWaypoint filters on. A null firstPoint gives an empty
                // path.
                for (AirWaypoint next = firstPoint; next != null; next = next.Next)
                {
                    next.WaypointType = wpType;
                    _points.Add(next.transform.position);
                }
            }

            public List<Vector3> Points
            {
                get { return _points; }
            }

            public Path Concat(Path path)
            {
                return new Path((_points.Concat(path.Points)).ToList());
            }

            public Path ConcatAndLoop(Path path)
            {
                // Appends this path's first point at the end, closing the route into a loop; this
                // path must not be empty.
                return new Path((_points.Concat(path.Points)).Concat(new[] {_points[0]}).ToList());
            }
        }

        [FormerlySerializedAs("Approach"), SerializeField]
        AirWaypoint Appear;

        [SerializeField]
        AirWaypoint Patrol;

        [SerializeField]
        AirWaypoint Leave;

        [Tooltip("Исключает из пути Approach, Patrol, Leave"), SerializeField]
        AirWaypoint Attack;

        [Range(0, 15)]
        [SerializeField]
        int _patrolLoops = 0;

        [SerializeField, HideInInspector]
        List<Vector3> _pathPoints;

        public List<Vector3> PathPoints
        {
            get { return _pathPoints; }
        }

        IEnumerable<Vector3> ControlPoints
        {
            get
            {
                Path path;

                // An attack chain replaces the whole route and also clears the Appear and Patrol
                // fields.
                if (Attack != null)
                {
                    path = new Path(Attack, AirWaypoint.WaypointEnum.Approach);
                    Appear = Patrol = null;
                }
                else
                {
                    var approachPath = new Path(Appear, AirWaypoint.WaypointEnum.Appear);
                    var leavePath = new Path(Leave, AirWaypoint.WaypointEnum.Leave);
                    path = approachPath;
                    if (Patrol != null)
                    {
                        var patrolPath = new Path(Patrol, AirWaypoint.WaypointEnum.Patrol);
                        path = path.Concat(patrolPath);
                        // The patrol chain is added _patrolLoops + 2 times. With _patrolLoops 1
                        // and patrol points P1, P2, the middle of the route reads P1, P2, P1, P2,
                        // P1, P2.
                        for (var i = 0; i <= _patrolLoops; i++)
                        {
                            path = path.Concat(patrolPath);
                        }
                    }

                    path = path.Concat(leavePath);
                }

                return path.Points;
            }
        }
    }
}
