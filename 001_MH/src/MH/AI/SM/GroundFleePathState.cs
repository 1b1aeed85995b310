/*
 * Clears the flee flag and marks waypoints as Escape. It then heads for the nearest
 * EscapeWaypoint-tagged waypoint, which throws if there is none, and runs the sub-state to
 * completion.
 */
using System.Collections;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM
{
	public class GroundFleePathState : AIBaseState
	{
		[SerializeField] private AIBaseState _subState;

		public override IEnumerator Execute()
		{
			Owner.Blackboard.ShouldFlee = false;
			Owner.Blackboard.WaypointType = WaypointTagEnum.Escape;
			Owner.Mediator.NextWaypoint = AIUtils.FindClosestWaypoint(Owner.Mediator.transform, "EscapeWaypoint");
			var subStateExecution = GetState(_subState).Execute(Owner);
			while (subStateExecution.MoveNext())
			{
				yield return subStateExecution.Current;
			}
		}
	}
}
