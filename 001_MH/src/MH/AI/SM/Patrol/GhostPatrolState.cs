/*
 * Sets patrol spline speed and starts the wounded run animation, then waits frame by frame until
 * the ghost becomes aggro, which ends the state.
 */
namespace MH.AI.SM.Patrol
{
	using System.Collections;
	using UnityEngine;

	public class GhostPatrolState : AIMecanimState
	{
		[SerializeField]
		private string _runWoundedState = "run_wounded";

		public override IEnumerator Execute()
		{
			Owner.Mediator.SplineSpeed = Owner.Blackboard.PatrolSpeed;

			var runExecution = PlayState(_runWoundedState, false);
			while (runExecution.MoveNext())
			{
				yield return runExecution.Current;
			}

			while (CanContinue())
			{
				yield return null;
			}
		}

		public override bool CanContinue()
		{
			return !Owner.Mediator.IsAggred;
		}
	}
}
