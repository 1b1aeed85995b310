/*
 * Clears the flee flag, waits _delay seconds (0.1 by default), then runs the normal ground flee
 * path.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.Flee
{
	public class GroundFleePathDelayState : GroundFleePathState
	{
		[SerializeField] private float _delay = 0.1f;
		public override IEnumerator Execute()
		{
			Owner.Blackboard.ShouldFlee = false;
			yield return new WaitForSeconds(_delay);
			var baseExecution = base.Execute();
			while (baseExecution.MoveNext()) yield return baseExecution.Current;
		}
	}
}
