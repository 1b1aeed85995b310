/*
 * While the hit clip plays below its exit time, waits one frame and leaves the speed as it is.
 * Otherwise it sets the spline speed to the wounded or run speed and plays the run clip. After one
 * step or one clip it ends, so callers start it again.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.FleePath
{
	public class FlySpeedAnimationState : AIMecanimState
	{
		[SerializeField] private string _hitState = "hit";
		[SerializeField] private float _hitExitNormolizeTime = 1f;

		[SerializeField] private string _runState = "run";

		public override IEnumerator Execute()
		{
			if (InMecanimState(_hitState, _hitExitNormolizeTime))
			{
				yield return null;
			}
			else if (Owner.Mediator.IsWounded)
			{
				Owner.Mediator.SplineSpeed = Owner.Blackboard.WoundedSpeed;
				var runExecution = PlayState(_runState, false);
				while (runExecution.MoveNext()) yield return runExecution.Current;
			}
			else
			{
				Owner.Mediator.SplineSpeed = Owner.Blackboard.RunSpeed;
				var runExecution = PlayState(_runState, false);
				while (runExecution.MoveNext()) yield return runExecution.Current;
			}
		}
	}
}
