/*
 * Sets up the spline agent for flying creatures, then runs the shared initialization to
 * completion.
 */
namespace MH.AI.SM.Initialize
{
	using System.Collections;

	public class FlyInitializeState : InitializeState
	{
		public override IEnumerator Execute()
		{
			Owner.Mediator.InitSplineAgent();

			var baseExecution = base.Execute();
			while (baseExecution.MoveNext())
			{
				yield return baseExecution.Current;
			}
		}
	}
}
