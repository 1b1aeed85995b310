/*
 * A ground route point placed in the scene and tagged PatroolWaypoint, ApproachWaypoint or
 * EscapeWaypoint. A creature that reaches it idles for IdleTime plus up to IdleTimeDispersion
 * seconds on patrol, then picks one of its Transitions by weight.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MH.AI
{
    public class Waypoint : MonoBehaviour
    {
        public List<WaypointTransition> Transitions = new List<WaypointTransition>();
        public float IdleTime;
        public float IdleTimeDispersion;

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            foreach (var transition in Transitions)
            {
                if (transition != null && transition.NextWaypoint != null)
                {
                    Gizmos.DrawLine(transform.position, transition.NextWaypoint.transform.position);
                }
            }
        }
    }
}
