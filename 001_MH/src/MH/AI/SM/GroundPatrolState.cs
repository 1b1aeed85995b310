/*
 * Patrols a ground creature between patrol waypoints until it becomes aggro. It starts at the
 * closest waypoint and walks there; on arrival it stops, plays a random idle variant and waits,
 * then takes a weighted random transition onward. SpeedAnimation picks walk or idle from the
 * current NavMesh speed, so the speed must be set before calling it.
 */
namespace MH.AI.SM
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Assertions;

	using Hints;

	public class GroundPatrolState : AIMecanimState
	{
		[SerializeField]
		protected string _idleStateName = "idle";
		[SerializeField]
		protected string _walkStateName = "walk";

		/// <summary>
		/// Speeds below this count as stopped and select the idle animation.
		/// </summary>
		private const float Tolerance = 0.01f;

		public override IEnumerator Execute()
		{
			Owner.Blackboard.WaypointType = WaypointTagEnum.Patrol;
			Owner.Mediator.NavMeshSpeed = Owner.Blackboard.PatrolSpeed;

			var speedAnimation = SpeedAnimation();
			while (speedAnimation.MoveNext())
			{
				yield return speedAnimation.Current;
			}

			while (CanContinue())
			{
				if (Owner.Mediator.NextWaypoint == null)
				{
					// Without a target, the closest waypoint found by this name starts the route.
					Owner.Mediator.NextWaypoint = AIUtils.FindClosestWaypoint(Owner.Mediator.transform, "PatroolWaypoint");
				}
				else if (Owner.Mediator.NavMeshAgent.TargetReached())
				{
					Owner.Mediator.NavMeshSpeed = 0f;
					speedAnimation = SpeedAnimation();
					while (speedAnimation.MoveNext())
					{
						yield return speedAnimation.Current;
					}

					var waypoint = Owner.Mediator.NextWaypoint.GetComponent<Waypoint>();

					// Aggro may arrive while the creature stops; idling is then skipped, but
					// walking still resumes.
					if (CanContinue())
					{
						// The integer overload excludes 4, so rnd is 1, 2 or 3, which gives idle01
						// to idle03 with the default name.
						var rnd = UnityEngine.Random.Range(1, 4);
						var idleRndState = PlayState(_idleStateName + "0" + rnd, true);
						while (idleRndState.MoveNext())
						{
							yield return idleRndState.Current;
						}

						var idleState = PlayState(_idleStateName, true);
						while (idleState.MoveNext())
						{
							yield return idleState.Current;
						}

						yield return new WaitForSeconds(waypoint.IdleTime + UnityEngine.Random.Range(0f, waypoint.IdleTimeDispersion));
					}

					Owner.Mediator.NavMeshSpeed = Owner.Blackboard.PatrolSpeed;
					speedAnimation = SpeedAnimation();
					while (speedAnimation.MoveNext())
					{
						yield return speedAnimation.Current;
					}

					var transition = waypoint.Transitions.GetRandomElementByProbability(wp => wp.Weight);
					// A waypoint without a transition clears the target, so the next pass looks up
					// the closest waypoint again.
					if (transition == null)
					{
						Owner.Mediator.NextWaypoint = null;
						yield return null;
					}
					else
					{
						Owner.Mediator.NextWaypoint = transition.NextWaypoint.gameObject;
					}
				}
				yield return null;
			}

		}

		private IEnumerator SpeedAnimation()
		{
			var moveState = Owner.Mediator.NavMeshSpeed < Tolerance ? _idleStateName : _walkStateName;
			var moveExecution = PlayState(moveState, false);
			while (moveExecution.MoveNext())
			{
				yield return moveExecution.Current;
			}
		}

		public override bool CanContinue()
		{
			return !Owner.Mediator.IsAggred;
		}
	}
}
