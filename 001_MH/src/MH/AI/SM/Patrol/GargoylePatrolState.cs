/*
 * Loops a gargoyle's patrol flight at patrol spline speed until it becomes aggro: glide, wait,
 * switch to run, wait, then blend back through the flappy-to-glide transition.
 */
namespace MH.AI.SM.Patrol
{
	using System.Collections;
	using UnityEngine;

	public class GargoylePatrolState : AIMecanimState
	{
		[SerializeField]
		private string _glideState = "Glide";
		[SerializeField]
		private string _runState = "run";

		/// <summary>
		/// This blend value goes to PlayState for the flappy-to-glide transition and is limited to
		/// 0..1 in the inspector.
		/// </summary>
		[SerializeField, Range(0.0f, 1f)]
		private float _flappyTransition = 0.2f;
		[SerializeField]
		private string _flappyToGlideState = "FlappyToGlide";

		public override IEnumerator Execute()
		{
			Owner.Mediator.SplineSpeed = Owner.Blackboard.PatrolSpeed;

			while (CanContinue())
			{
				var glideExecution = PlayState(_glideState, false);
				while (glideExecution.MoveNext())
				{
					yield return glideExecution.Current;
				}

				// The integer overload of Random.Range excludes its upper bound, so the glide
				// lasts 4 to 8 whole seconds and the run below lasts 2 to 4.
				yield return new WaitForSeconds(Random.Range(4, 9));

				var runExecution = PlayState(_runState, false);
				while (runExecution.MoveNext())
				{
					yield return runExecution.Current;
				}

				yield return new WaitForSeconds(Random.Range(2, 5));

				var flappyToGlideExecution = PlayState(_flappyToGlideState, true, _flappyTransition);
				while (flappyToGlideExecution.MoveNext())
				{
					yield return flappyToGlideExecution.Current;
				}

				var finalRunExecution = PlayState(_runState, false);
				while (finalRunExecution.MoveNext())
				{
					yield return null;
				}
			}
		}

		public override bool CanContinue()
		{
			return !Owner.Mediator.IsAggred;
		}

		/// <summary>
		/// Stopping leaves the creature in the run state: the first step of the playback starts
		/// the crossfade, and nothing waits for it to end.
		/// </summary>
		public override void Stop()
		{
			PlayState(_runState, false).MoveNext();
		}
	}
}
