/*
 * Chases the mediator's target by running the subtree to completion again and again. Distance is
 * checked only between runs, so the monster may close past AttackDistance during a run. The
 * NavMeshAgent is removed when the chase ends.
 */
using System.Collections;
using MH.AI.SM;
using MH.Design;
using UnityEngine;

namespace MH.AI.SM.ChasePlayer
{
	public class GroundChasePlayerState : AIBaseState
	{
		[SerializeField] private AIBaseState _monsterSubTree;

		[SliderField(0.0f, 0.1f)]
		public float floatingPoint = 0.05f;
		public override IEnumerator Execute()
		{
			Owner.Mediator.NextWaypoint = Owner.Mediator.Target;
			while (!Vector3.Distance(Owner.Mediator.transform.position, Owner.Mediator.NextWaypoint.transform.position
									).Compare(Owner.Blackboard.AttackDistance, CompareMethod.LessThan, floatingPoint))
			{
				var monsterSubTreeExecution = GetState(_monsterSubTree).Execute(Owner);
				while (monsterSubTreeExecution.MoveNext())
				{
					yield return monsterSubTreeExecution.Current;
				}

				yield return null;
			}
			Owner.Mediator.DestroyNavMeshAgent();
		}
	}
}
