/*
 * Prepares grounder IK and the NavMesh agent for ground creatures, then runs the shared
 * initialization, so both exist when it starts.
 */
namespace MH.AI.SM
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.Assertions;

	public class GroundInitializeState : InitializeState
	{
		public override IEnumerator Execute()
		{
			Owner.Mediator.InitGrounderIK();

			Owner.Mediator.SetupNavAgent();

			var baseExecution = base.Execute();
			while (baseExecution.MoveNext())
			{
				yield return baseExecution.Current;
			}
		}

	}

}
