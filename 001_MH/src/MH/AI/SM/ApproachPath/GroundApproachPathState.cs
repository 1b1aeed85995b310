/*
 * Heads for the nearest ApproachWaypoint-tagged waypoint. The escape sub-state drives the walk and
 * its end ends this state. Alongside it, the align-speed sub-state is stepped and started again
 * each time it finishes.
 */
using System.Collections;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM.ApproachPath
{
	public class GroundApproachPathState : AIBaseState
	{
		[SerializeField] private AIBaseState _alignSpeedState;
		[SerializeField] private AIBaseState _escapeState;

		public override IEnumerator Execute()
		{
			Owner.Blackboard.WaypointType = WaypointTagEnum.Approach;
			// FindClosestWaypoint throws if no waypoint has this tag.
			Owner.Mediator.NextWaypoint = AIUtils.FindClosestWaypoint(Owner.Mediator.transform, "ApproachWaypoint");

			AIBaseState alignSpeedState = GetState(_alignSpeedState);
			var alignSpeedExecution = alignSpeedState.Execute(Owner);
			var escapeExecution = GetState(_escapeState).Execute(Owner);
			while (escapeExecution.MoveNext())
			{
				if (!alignSpeedExecution.MoveNext())
				{
					alignSpeedExecution = alignSpeedState.Execute(Owner);
				}
				yield return escapeExecution.Current;
			}
		}
	}
}
