/*
 * Moves a flying monster along its route at Speed, facing where it flies. The route is the scene's
 * flying path, or else the chain of Appear and Patrol air waypoints nearest to it; while IsLooping
 * the patrol part repeats. AppendApproachPath replaces the rest of the route with the way in to a
 * target (through the nearest Approach waypoints) and AppendFleePath with the Leave chain; such a
 * route runs once, and AtEndOfPath turns true at its end. With a DefaultTarget set and the route
 * over, it flies at the target until TargetReached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MH.AI
{
    public class SplineAgent : MonoBehaviour
    {
        public const float ReachDistance = 0.5f;

        public float Speed;
        public bool IsLooping;
        public Transform DefaultTarget;

        private readonly List<Vector3> _points = new List<Vector3>();
        private int _loopStart;
        private int _next;
        private bool _routeBuilt;

        public bool AtEndOfPath { get; private set; }

        public bool TargetReached
        {
            get { return DefaultTarget != null && Vector3.Distance(transform.position, DefaultTarget.position) <= ReachDistance; }
        }

        public void AppendApproachPath(Vector3 target)
        {
            var points = Chain(AirWaypoint.ClosestWaypoint(transform, false, AirWaypoint.WaypointEnum.Approach));
            points.Add(target);
            SetRoute(points);
        }

        public void AppendFleePath()
        {
            SetRoute(Chain(AirWaypoint.ClosestWaypoint(transform, true, AirWaypoint.WaypointEnum.Leave)));
        }

        private void SetRoute(List<Vector3> points)
        {
            _routeBuilt = true;
            IsLooping = false;
            _points.Clear();
            _points.AddRange(points);
            _loopStart = 0;
            _next = 0;
            AtEndOfPath = _points.Count == 0;
        }

        private void BuildPatrolRoute()
        {
            _routeBuilt = true;
            _points.Clear();
            var path = GetComponentInParent<FlyingPath>() ?? FindObjectOfType<FlyingPath>();
            if (path != null && path.PathPoints != null && path.PathPoints.Count > 0)
            {
                _points.AddRange(path.PathPoints);
                _loopStart = 0;
            }
            else
            {
                _points.AddRange(Chain(AirWaypoint.ClosestWaypoint(transform, true, AirWaypoint.WaypointEnum.Appear)));
                _loopStart = _points.Count;
                _points.AddRange(Chain(AirWaypoint.ClosestWaypoint(transform, true, AirWaypoint.WaypointEnum.Patrol)));
                if (_loopStart >= _points.Count)
                {
                    _loopStart = 0;
                }
            }
            _next = 0;
            AtEndOfPath = _points.Count == 0;
        }

        private static List<Vector3> Chain(AirWaypoint first)
        {
            return first == null
                ? new List<Vector3>()
                : first.NextWaypoints().Select(w => w.transform.position).ToList();
        }

        private void Update()
        {
            if (!_routeBuilt)
            {
                BuildPatrolRoute();
            }

            Vector3 goal;
            if (_next < _points.Count)
            {
                goal = _points[_next];
            }
            else if (DefaultTarget != null)
            {
                goal = DefaultTarget.position;
            }
            else
            {
                return;
            }

            var step = Speed * Time.deltaTime;
            var offset = goal - transform.position;
            if (offset.sqrMagnitude > 0.0001f)
            {
                transform.rotation = Quaternion.LookRotation(offset);
            }
            transform.position = Vector3.MoveTowards(transform.position, goal, step);

            if (_next < _points.Count && Vector3.Distance(transform.position, goal) <= Mathf.Max(ReachDistance, step))
            {
                _next++;
                if (_next >= _points.Count)
                {
                    if (IsLooping && _points.Count > 0)
                    {
                        _next = _loopStart;
                    }
                    else
                    {
                        AtEndOfPath = true;
                    }
                }
            }
        }
    }
}
