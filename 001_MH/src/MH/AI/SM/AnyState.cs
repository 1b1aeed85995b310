/*
 * Waits each frame until CheckTransaction is true, then forces the FSM into _targetState and ends.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM
{
	public abstract class AnyState : AIBaseState
	{
		[SerializeField] private BaseState _targetState;

		public override IEnumerator Execute()
		{
			while (!CheckTransaction())
			{
				yield return null;
			}
			Owner.ForceStartState((AIBaseState)_targetState);
		}

		protected abstract bool CheckTransaction();
	}
}
