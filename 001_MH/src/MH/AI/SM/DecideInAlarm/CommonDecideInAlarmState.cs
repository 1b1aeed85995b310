/*
 * Signals the attack start, waits until the mediator's Go is set, then runs the battle-cry
 * decision.
 */
using System.Collections;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM.DecideInAlarm
{
	public class CommonDecideInAlarmState : BaseDecideInAlarmState
	{
		public override IEnumerator Execute()
		{
			Owner.Mediator.AttackStarted();
			while (!Owner.Mediator.Go) yield return null;

			var baseExecution = base.Execute();
			while (baseExecution.MoveNext()) yield return baseExecution.Current;
		}
	}
}
