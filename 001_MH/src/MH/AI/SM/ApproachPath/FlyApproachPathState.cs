/*
 * Adds the approach path to the spline agent, then keeps running the fly subtree, starting it
 * again each time it ends, until the agent reaches the end of the path.
 */
using System.Collections;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM.ApproachPath
{
	public class FlyApproachPathState : AIBaseState
	{
		[SerializeField] private AIBaseState _flyApproachPathSubtree;

		public override IEnumerator Execute()
		{
			Owner.Mediator.AppendApproachPath();

			var splineAgent = Owner.GetComponent<SplineAgent>();
			IEnumerator _flySubtreeExecution = null;

			while (!splineAgent.AtEndOfPath)
			{
				if (_flySubtreeExecution == null || !_flySubtreeExecution.MoveNext())
				{
					_flySubtreeExecution = GetState(_flyApproachPathSubtree).Execute(Owner);
				}
				// Only null is yielded here, not the subtree's values.
				yield return null;
			}
		}
	}
}
