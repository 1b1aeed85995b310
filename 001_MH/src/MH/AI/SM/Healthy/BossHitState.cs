/*
 * Plays a boss damage reaction matched to the struck weak point and keeps the boss stunned while
 * it plays; hits elsewhere, or hits during the jump attack, do nothing.
 */
namespace MH.AI.SM.Healthy
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Assertions;
	using Shared;

	public class BossHitState : AIMecanimState
	{
		[SerializeField]
		private string _damageHeadState = "damage_head";
		[SerializeField]
		private string _damageKneeState = "damage_knee";
		[SerializeField]
		private string _damageStomachState = "damage_stomach";

		public override IEnumerator Execute()
		{
			if (Owner.Mediator.MainState != BTMediator.MainFsmState.AttackJump)
			{
				// Only these three parts get past this check, so the chain below always finds a
				// state and damageState is never left null.
				if (Owner.Blackboard.LastHitBodyPart == BodyPartType.BossHead ||
					Owner.Blackboard.LastHitBodyPart == BodyPartType.BossKnee ||
					Owner.Blackboard.LastHitBodyPart == BodyPartType.BossStomach)
				{
					// Stunned goes true before the reaction starts, so it covers the whole
					// animation.
					Owner.Blackboard.Stunned = true;

					string damageState = null;
					if (Owner.Blackboard.LastHitBodyPart == BodyPartType.BossHead)
					{
						damageState = _damageHeadState;
					}
					else if (Owner.Blackboard.LastHitBodyPart == BodyPartType.BossKnee)
					{
						damageState = _damageKneeState;
					}
					else if (Owner.Blackboard.LastHitBodyPart == BodyPartType.BossStomach)
					{
						damageState = _damageStomachState;
					}

					var damageStateExecution = PlayState(damageState, true);
					while (damageStateExecution.MoveNext())
					{
						yield return damageStateExecution.Current;
					}

					// Stunned is reset only after the reaction enumerator is exhausted.
					Owner.Blackboard.Stunned = false;
				}
			}

		}
	}

}
