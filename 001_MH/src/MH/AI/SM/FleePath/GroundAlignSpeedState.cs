/*
 * Sets speed 0 while stunned and ends at once. Otherwise it sets the run speed and plays the run
 * clip.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.FleePath
{
	public class GroundAlignSpeedState : AIMecanimState
	{
		[SerializeField] private string _runState = "run";

		public override IEnumerator Execute()
		{
			if (Owner.Blackboard.Stunned)
			{
				Owner.Mediator.NavMeshSpeed = 0;
			}
			else
			{
				Owner.Mediator.NavMeshSpeed = Owner.Blackboard.RunSpeed;
				var runExecution = PlayState(_runState, false);
				while (runExecution.MoveNext()) yield return runExecution.Current;
			}
		}
	}
}
