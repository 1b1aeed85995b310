/*
 * Decides whether the monster fights. A brave monster stops and plays the battle cry to its end,
 * except in Survival and Hostage modes. Status is Success for any brave monster, so in those modes
 * a brave monster succeeds without a battle cry.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.DecideInAlarm
{
	public class BaseDecideInAlarmState : AIMecanimState
	{
		[SerializeField] protected string _battlecryState = "battlecry";

		public override IEnumerator Execute()
		{
			if (Owner.Blackboard.IsBrave && Owner.Blackboard.MissionMode != "Survival" && Owner.Blackboard.MissionMode != "Hostage")
			{
				Owner.Mediator.NavMeshSpeed = 0.0f;
				var animBattlecry = PlayState(_battlecryState, true);
				while (animBattlecry.MoveNext())
				{
					yield return animBattlecry.Current;
				}
			}
			Status = Owner.Blackboard.IsBrave ? StateStatus.Success : StateStatus.Failure;
		}
	}
}
