/*
 * Contract that every state fulfils: success and failure links to other states, a Status that
 * subclasses set, and execution, stopping and continuation hooks.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI.SM
{
	public abstract class BaseState : ScriptableObject
	{
		public BaseState SuceessState;
		public BaseState FailureState;

		public StateStatus Status { get; protected set; }
		public abstract BaseState GetNextState();
		public abstract IEnumerator Execute();
		public abstract void Stop();
		public abstract bool CanContinue();
	}
}
