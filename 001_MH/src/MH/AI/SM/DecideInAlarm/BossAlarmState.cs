/*
 * Waits while the boss is stunned, then runs the ground alarm sequence.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.DecideInAlarm
{
	public class BossAlarmState : GroundAlarmState
	{
		public override IEnumerator Execute()
		{
			while (Owner.Blackboard.Stunned) yield return null;
			var baseExecution = base.Execute();
			while (baseExecution.MoveNext()) yield return baseExecution.Current;
		}
	}
}
