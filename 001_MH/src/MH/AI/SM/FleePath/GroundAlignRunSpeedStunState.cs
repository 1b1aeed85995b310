/*
 * A stunned monster gets speed 0 and the state ends at once without yielding. Otherwise the
 * wound-based run speed and clip apply.
 */
using System.Collections;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM.FleePath
{
	public class GroundAlignRunSpeedStunState : MH.AI.SM.Flee.GroundAlignRunSpeedState
	{
		public override IEnumerator Execute()
		{
			if (Owner.Blackboard.Stunned)
			{
				Owner.Mediator.NavMeshSpeed = 0;
			}
			else
			{
				var baseExecution = base.Execute();
				while (baseExecution.MoveNext()) yield return baseExecution.Current;
			}
		}
	}
}
