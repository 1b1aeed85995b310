/*
 * Plays the run clip without waiting for it to finish and passes its yields on.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.ApproachPath
{
	public class GargoyleFlappyState : AIMecanimState
	{
		[SerializeField] string _runState = "run";

		public override IEnumerator Execute()
		{
			IEnumerator runExecution = PlayState(_runState, false);
			while (runExecution.MoveNext()) yield return runExecution.Current;
		}
	}
}
