/*
 * Hands the work to a per-creature sub-state. It matches the AiPreset behaviour preset name
 * against the table and falls back to the default, then forwards the continue check, the result
 * and stop calls to the chosen state.
 */
namespace MH.AI.SM
{
	using System;
	using System.Linq;
	using System.Collections;
	using UnityEngine;

	using Elravan.SharedLogic;
	using evtedor.slapi;
	using evtedor.slapi.defTypes;
	using evtedor.slapi.stateTypes;

	public class MonsterDependentState : AIBaseState
	{
		[Serializable]
		public class MonsterToState
		{
			public AiPreset.MonsterAiPresetEnum Monster;
			public AIBaseState State;
		}

		[SerializeField]
		private AIBaseState _defaultState;
		[SerializeField]
		private MonsterToState[] States;
		private AIBaseState _targetState;

		public override bool CanContinue()
		{
			return _targetState == null || _targetState.CanContinue();
		}

		public override IEnumerator Execute()
		{
			var aiPresset = Owner.Mediator.GetComponent<AiPreset>();

			// Matching compares the enum member's name as text, so the preset name must equal it
			// exactly; if entries repeat, the first match wins.
			var monsterToState = States.FirstOrDefault(state => state.Monster.ToString() == aiPresset.BehaviourPresetName);
			_targetState = GetState(monsterToState == null ? _defaultState : monsterToState.State);

			var targetStateExecution = _targetState.Execute(Owner);

			while (targetStateExecution.MoveNext())
			{
				yield return targetStateExecution.Current;
			}
		}

		public override BaseState GetNextState()
		{
			// A state that was never chosen, or that did not fail, counts as success.
			if (_targetState == null || _targetState.Status != StateStatus.Failure)
			{
				return SuceessState;
			}

			return FailureState;
		}

		public override void Stop()
		{
			if (_targetState != null)
			{
				_targetState.Stop();
			}
		}
	}
}
