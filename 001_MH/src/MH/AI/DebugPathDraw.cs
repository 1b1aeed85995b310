/*
 * Debug aid: draws the monster's current navigation target and its path to it as gizmos.
 */
using UnityEngine;

namespace MH.AI
{
    public class DebugPathDraw : MonoBehaviour
    {
        private BTMediator _mediator;

        private void Start()
        {
            _mediator = GetComponent<BTMediator>();
        }

        private void OnDrawGizmos()
        {
            if (_mediator == null || _mediator.NextWaypoint == null)
            {
                return;
            }
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, _mediator.NextWaypoint.transform.position);
            Gizmos.DrawWireSphere(_mediator.NextWaypoint.transform.position, 0.5f);
        }
    }
}
