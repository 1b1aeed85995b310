/*
 * Flies toward the mediator's target on the spline. The fly-speed animation sub-state is stepped
 * each frame and started again when it ends. The chase stops once Compare reports the distance
 * LessThan AttackDistance, with floatingPoint as its extra argument, or when the spline agent
 * reaches its target.
 */
using System.Collections;
using MH.AI.SM;
using MH.Design;
using UnityEngine;

namespace MH.AI.SM.ChasePlayer
{
	public class FlyChasePlayerState : AIBaseState
	{
		[SerializeField] private AIBaseState _flySpeedAnimation;
		[SliderField(0.0f, 0.1f)]
		public float floatingPoint = 0.1f;
		
		public override IEnumerator Execute()
		{
			var splineAgent = Owner.GetComponent<SplineAgent>();
			splineAgent.DefaultTarget = Owner.Mediator.Target.transform;

			IEnumerator flyAnimationExecution = null;

			while (	!Vector3.Distance(Owner.Mediator.transform.position, Owner.Mediator.Target.transform.position
									).Compare(Owner.Blackboard.AttackDistance, CompareMethod.LessThan, floatingPoint)
					&& !splineAgent.TargetReached)
			{
				if (flyAnimationExecution == null || !flyAnimationExecution.MoveNext())
				{
					flyAnimationExecution = GetState(_flySpeedAnimation).Execute(Owner);
				}

				yield return flyAnimationExecution.Current;
			}
		}
	}
}
