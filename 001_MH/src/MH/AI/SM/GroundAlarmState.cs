/*
 * Stops, plays the alarm clip without waiting and signals the attack start. It then stands idle
 * until Go is set and runs the battle-cry decision.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM
{
	public class GroundAlarmState : MH.AI.SM.DecideInAlarm.BaseDecideInAlarmState
	{
		[SerializeField] protected string _alarmState = "alarm";

		public override IEnumerator Execute()
		{
			Owner.Mediator.NavMeshSpeed = 0.0f;
			var animAlarm = PlayState(_alarmState, false);
			while (animAlarm.MoveNext()) yield return animAlarm.Current;

			Owner.Mediator.AttackStarted();
			while (!Owner.Mediator.Go) yield return null;

			var baseExecution = base.Execute();
			while (baseExecution.MoveNext()) yield return baseExecution.Current;
		}
	}
}
