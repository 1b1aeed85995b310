/*
 * Sets the NavMesh speed and run clip by wound state: wounded speed with run_wounded, otherwise
 * run speed with run.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM.Flee
{
	public class GroundAlignRunSpeedState : AIMecanimState
	{
		[SerializeField] protected string _runWoundedState = "run_wounded";
		[SerializeField] protected string _runState = "run";

		public override IEnumerator Execute()
		{
			Owner.Mediator.NavMeshSpeed = Owner.Mediator.IsWounded ? Owner.Blackboard.WoundedSpeed : Owner.Blackboard.RunSpeed;
			var runState = Owner.Mediator.IsWounded ? _runWoundedState : _runState;
			var runExecution = PlayState(runState, false);
			while (runExecution.MoveNext()) yield return runExecution.Current;
		}
	}
}
