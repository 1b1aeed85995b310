/*
 * Walks the waypoint graph on the NavMeshAgent. Each frame the align-speed sub-state is stepped,
 * and on arrival the first transition of the current waypoint becomes the next target. For A→B→C,
 * it ends on reaching C when C has no transitions. It also ends as soon as the NavMeshAgent is
 * gone.
 */
using System.Collections;
using System.Linq;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM.Flee
{
	public class GroundEscapeState : AIBaseState
	{
		[SerializeField] private AIBaseState _alignRunSpeed;

		public override IEnumerator Execute()
		{
			IEnumerator alignRunSpeedExecution = null;
			while (true)
			{
				if (!Owner.Mediator.NavMeshAgent) yield break;

				if (alignRunSpeedExecution == null || !alignRunSpeedExecution.MoveNext())
				{
					// A restarted sub-state is first stepped on the next frame.
					alignRunSpeedExecution = GetState(_alignRunSpeed).Execute(Owner);
				}

				if (!Owner.Mediator.NavMeshAgent.TargetReached())
				{
					yield return null;
				}
				else
				{
					var currentWaypoint = Owner.Mediator.NextWaypoint.GetComponent<Waypoint>();

					if (currentWaypoint.Transitions.Any())
					{
						Owner.Mediator.NextWaypoint = currentWaypoint.Transitions[0].NextWaypoint.gameObject;
					}
					else
					{
						yield break;
					}
					yield return null;
				}
			}
		}
	}
}
