/*
 * Consumes the forced-attack flag and makes the creature brave; outside Survival and Hostage
 * missions it also halts the creature and plays the battle cry to its end.
 */
namespace MH.AI.SM.ForceAttack
{
	using System.Collections;
	using UnityEngine;

	public class ForceAttackState : AIMecanimState
	{
		[SerializeField]
		protected string _battlecryState = "battlecry";

		public override IEnumerator Execute()
		{
			Owner.Mediator.IsAttackForced = false;
			Owner.Blackboard.IsBrave = true;
			if (Owner.Blackboard.MissionMode != "Survival" &&
				Owner.Blackboard.MissionMode != "Hostage")
			{
				// Zero speed keeps the creature in place for the cry.
				Owner.Mediator.NavMeshSpeed = 0f;

				var battleCryExecution = PlayState(_battlecryState, true);
				while (battleCryExecution.MoveNext())
				{
					yield return battleCryExecution.Current;
				}
			}
		}
	}
}
