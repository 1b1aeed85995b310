/*
 * Plays a head or body hit reaction with Stunned held true while it runs; a creature in the jump
 * attack ignores the hit.
 */
namespace MH.AI.SM.Healthy
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Assertions;
	using Shared;

	public class BoarHitState : AIMecanimState
	{
		[SerializeField]
		private string _hitHeadState = "hit_head";
		[SerializeField]
		private string _hitBodyState = "hit_body";

		public override IEnumerator Execute()
		{
			if (Owner.Mediator.MainState != BTMediator.MainFsmState.AttackJump)
			{
				Owner.Blackboard.Stunned = true;

				// Head and Brain hits both use the head reaction, and any other body part value
				// uses the body reaction.
				var hitState = Owner.Blackboard.LastHitBodyPart == BodyPartType.Head || Owner.Blackboard.LastHitBodyPart == BodyPartType.Brain
					? _hitHeadState
					: _hitBodyState;

				var hitExecution = PlayState(hitState, true);
				while (hitExecution.MoveNext())
				{
					yield return hitExecution.Current;
				}

				Owner.Blackboard.Stunned = false;
			}

		}
	}

}
