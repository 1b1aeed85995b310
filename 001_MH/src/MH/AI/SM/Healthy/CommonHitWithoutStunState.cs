/*
 * Plays a single hit reaction without touching Stunned, so the creature keeps acting; a hit during
 * the jump attack plays nothing.
 */
namespace MH.AI.SM.Healthy
{
	using System.Collections;
	using UnityEngine;

	public class CommonHitWithoutStunState : AIMecanimState
	{
		[SerializeField]
		private string _hitState = "hit";

		public override IEnumerator Execute()
		{
			if (Owner.Mediator.MainState != BTMediator.MainFsmState.AttackJump)
			{
				var hitExecution = PlayState(_hitState, false);
				while (hitExecution.MoveNext())
				{
					yield return hitExecution.Current;
				}
			}

		}
	}

}
