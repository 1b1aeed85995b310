/*
 * Chooses a hit reaction from the current main state and stuns the creature while it plays: the
 * idle reaction while patrolling, and the aggressive one while chasing or on a path.
 */
namespace MH.AI.SM.Healthy
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Assertions;

	public class SwampHitState : AIMecanimState
	{
		[SerializeField]
		private string _hitIdleState = "hit_idle";
		[SerializeField]
		private string _hitAggroState = "hit_agro";

		public override IEnumerator Execute()
		{
			if (Owner.Mediator.MainState != BTMediator.MainFsmState.AttackJump)
			{
				Owner.Blackboard.Stunned = true;

				string hitState = null;
				if (Owner.Mediator.MainState == BTMediator.MainFsmState.Patrol)
				{
					hitState = _hitIdleState;
				}
				else if (Owner.Mediator.MainState == BTMediator.MainFsmState.ChasePlayer ||
						 Owner.Mediator.MainState == BTMediator.MainFsmState.ApproachPath ||
						 Owner.Mediator.MainState == BTMediator.MainFsmState.FleePath)
				{
					hitState = _hitAggroState;
				}

				// Other main states have no reaction, so Stunned is set and cleared in the same
				// step.
				if (hitState != null)
				{
					var hitExecution = PlayState(hitState, true);
					while (hitExecution.MoveNext())
					{
						yield return hitExecution.Current;
					}
				}

				Owner.Blackboard.Stunned = false;
			}
			else
			{
				// Stunned is cleared even when the hit lands during the jump attack.
				Owner.Blackboard.Stunned = false;
			}
		}
	}
}
