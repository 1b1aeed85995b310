/*
 * Stops, plays the alarm clip without waiting and signals the attack start. The full alarm loop
 * clip then plays again until Go is set. Go is checked only after each loop and a one-frame gap,
 * so the monster reacts at the next loop end. The battle-cry decision follows.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM
{
	public class GroundAlarmLoopState : MH.AI.SM.DecideInAlarm.BaseDecideInAlarmState
	{
		[SerializeField] protected string _alarmState = "alarm";
		[SerializeField] protected string _alarmLoopState = "alarm_loop";

		public override IEnumerator Execute()
		{
			Owner.Mediator.NavMeshSpeed = 0.0f;
			var animAlarm = PlayState(_alarmState, false);
			while (animAlarm.MoveNext()) yield return animAlarm.Current;

			Owner.Mediator.AttackStarted();
			while (!Owner.Mediator.Go)
			{
				animAlarm = PlayState(_alarmLoopState, true);
				while (animAlarm.MoveNext()) yield return animAlarm.Current;
				yield return null;
			}

			var baseExecution = base.Execute();
			while (baseExecution.MoveNext()) yield return baseExecution.Current;
		}
	}
}
