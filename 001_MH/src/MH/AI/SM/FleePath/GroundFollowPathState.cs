/*
 * Walks a ground creature along a waypoint chain until no waypoint is left; each frame it either
 * picks the next waypoint on arrival or steps the speed-aligning sub-state once.
 */
namespace MH.AI.SM.FleePath
{
	using System.Collections;
	using UnityEngine;

	public class GroundFollowPathState : AIBaseState
	{
		[SerializeField]
		private AIBaseState _alignSpeedState;

		public override IEnumerator Execute()
		{
			IEnumerator alignSpeedStateExecution = null;
			while (Owner.Mediator.NextWaypoint != null)
			{
				if (Owner.Mediator.NavMeshAgent.TargetReached())
				{
					// On arrival a weighted random transition is chosen, and a null result clears
					// NextWaypoint, which ends the loop.
					var w = Owner.Mediator.NextWaypoint.GetComponent<Waypoint>();
					var transition = w.Transitions.GetRandomElementByProbability(wp => wp.Weight);
					if (transition == null)
					{
						Owner.Mediator.NextWaypoint = null;
					}
					else
					{
						Owner.Mediator.NextWaypoint = transition.NextWaypoint.gameObject;
					}
				}
				else
				if (alignSpeedStateExecution == null || alignSpeedStateExecution.MoveNext() == false)
				{
					alignSpeedStateExecution = GetState(_alignSpeedState).Execute(Owner);
				}
				yield return null;
			}
		}
	}
}
