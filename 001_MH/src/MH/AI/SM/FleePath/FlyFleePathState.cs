/*
 * Clears the blackboard flee flag and adds the flee path to the spline agent. Until the agent
 * reaches the end of the path, the fly-speed sub-state is stepped and started again whenever it
 * ends.
 */
using System.Collections;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM.FleePath
{
	public class FlyFleePathState : AIMecanimState
	{
		[SerializeField] private AIBaseState _flySpeedAnimation;

		public override IEnumerator Execute()
		{
			Owner.Blackboard.ShouldFlee = false;
			var splineAgent = Owner.GetComponent<SplineAgent>();
			Owner.Mediator.AppendFleePath();

			IEnumerator flySpeedExecution = null;
			while (!splineAgent.AtEndOfPath)
			{
				if (flySpeedExecution == null || !flySpeedExecution.MoveNext())
				{
					flySpeedExecution = GetState(_flySpeedAnimation).Execute(Owner);
				}
				yield return flySpeedExecution.Current;
			}
		}		
	}
}
