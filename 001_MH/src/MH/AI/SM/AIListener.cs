/*
 * When the AggroSystem on this object reports maximum aggression, the FSM is asked to recheck
 * whether its current state may go on; the handler is removed again on destroy.
 */
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM
{
	[RequireComponent(typeof(AIFSM))]
	public class AIListener : MonoBehaviour
	{
		AIFSM _fsm;
		AggroSystem _aggroSystem;

		void Start()
		{
			_fsm = GetComponent<AIFSM>();
			_aggroSystem = GetComponent<AggroSystem>();

			_aggroSystem.OnReachMaxAgro += OnReachMaxAgro;
		}

		private void OnReachMaxAgro(AggroSystem aggroSystem)
		{
			_fsm.CheckCurrentState();
		}

		void OnDestroy()
		{
			if (_aggroSystem)
				_aggroSystem.OnReachMaxAgro -= OnReachMaxAgro;
		}
	}
}
