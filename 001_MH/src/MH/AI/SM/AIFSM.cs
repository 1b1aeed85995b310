/*
 * Runs one monster's behaviour as a chain of ScriptableObject states, stepped by Unity coroutines.
 * Each state prefab is copied on first use, and the copy is cached, so every later visit reuses
 * the same instance and its fields. One coroutine drives the current state's enumerator and moves
 * to its next state when it ends or can no longer continue. A second coroutine steps all AnyStates
 * each frame so they can force a jump to another state. Play, Pause and Stop are flags that both
 * loops check every frame; StartBehaviour, StopBehaviour and external calls such as
 * CheckCurrentState and ForceStartState change which coroutines run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MH.AI.SM;
using UnityEngine;

namespace MH.AI.SM
{
	public class AIFSM : MonoBehaviour
	{
		/// <summary>
		/// None is the value before the first start; StartBehaviour treats it like Stop and
		/// launches fresh coroutines.
		/// </summary>
		public enum State
		{
			None,
			Play,
			Stop,
			Pause
		}

		public AIBaseState StartState;
		public AIBaseState[] AnyStates;

		[SerializeField] private AIBaseState _currentState;

		public AIBlackboard Blackboard { get; set; }
		public BTMediator Mediator { get; private set; }

		private Coroutine _execution;
		private Coroutine _anyStateExecution;
		private State _state;
		private Dictionary<AIBaseState, AIBaseState> _instances;
		private bool _inited;

		/// <summary>
		/// Coming from Play or Pause, this only flips the flag, so the running coroutines resume
		/// instead of being duplicated.
		/// </summary>
		public void StartBehaviour()
		{
			if (_state != State.Stop && _state != State.None)
			{
				_state = State.Play;
				return;
			}
			// Coroutines cannot start on an inactive object, so only the flag is set; OnEnable
			// sees Play later and restarts the machine.
			if (!gameObject.activeSelf)
			{
				_state = State.Play;
				return;
			}
			if (!_inited) Init();
			_state = State.Play;
			_execution = StartCoroutine(Execution());
			_anyStateExecution = StartCoroutine(AnyStateExecution());
		}

		public void StopBehaviour(bool _withUnloadStates = false)
		{
			_state = State.Stop;
			if (_withUnloadStates) UnloadStates();
			Reset();
			if (_withUnloadStates) UnloadStates();
		}

		public void PauseBehaviour()
		{
			_state = State.Pause;
		}

		/// <summary>
		/// On re-enable, a machine left in Play is rewound to StartState and its coroutines are
		/// started again.
		/// </summary>
		void OnEnable()
		{
			if (_state != State.Play) return;
			StopBehaviour();
			StartBehaviour();
		}

		void Start()
		{
			if (!_inited) Init();
			if (_currentState == null)
			{
				_currentState = GetState(StartState);
			}
		}

		private void Init()
		{
			_instances = new Dictionary<AIBaseState, AIBaseState>();
			Mediator = GetComponent<BTMediator>();
			if (Mediator == null)
			{
				Mediator = gameObject.AddComponent<BTMediator>();
			}
			_inited = true;
		}

		/// <summary>
		/// Stops the driving coroutine, lets the current state clean up if it has an owner, then
		/// rewinds to the cached StartState instance.
		/// </summary>
		public void Reset()
		{
			if (_execution != null) StopCoroutine(_execution);
			if (_currentState != null && _currentState.Owner != null) _currentState.Stop();

			if (_inited) _currentState = GetState(StartState);
			if (_anyStateExecution != null) StopCoroutine(_anyStateExecution);
		}

		private IEnumerator AnyStateExecution()
		{
			if (AnyStates == null) yield break;

			// Each AnyState enumerator is created once per start, so an AnyState whose Execute has
			// finished does not run again until the next StartBehaviour.
			var anyStatesList = AnyStates.Select(state => GetState(state).Execute(this)).ToList();

			while (anyStatesList.Count > 0)
			{
				if (_state == State.Play)
				{
					// The loop walks backwards so that RemoveAt does not shift entries that are
					// still to be visited.
					for (int i = anyStatesList.Count - 1; i >= 0; i--)
					{
						if (!anyStatesList[i].MoveNext())
						{
							anyStatesList.RemoveAt(i);
						}
					}
				}
				yield return null;
			}
		}

		private IEnumerator Execution()
		{
			while (true)
			{
				if (_currentState != null)
				{
					var execution = _currentState.Execute(this);

					// While paused, the last yielded value is returned again without advancing the
					// state; leaving Play, a false CanContinue or the end of the enumerator all
					// fall through to the transition.
					while (_state == State.Pause || (_state == State.Play && _currentState.CanContinue() && execution.MoveNext()))
					{
						yield return execution.Current;
					}
					
					// When GetNextState gives null, _currentState becomes null and the loop only
					// waits one frame at a time.
					_currentState = GetState((AIBaseState)_currentState.GetNextState());
				}
				
				yield return null;
			}
		}

		/// <summary>
		/// When the current state can no longer continue, it is stopped and the driver is restarted
		/// at its next state, so the switch does not wait for the old enumerator's next step.
		/// </summary>
		public void CheckCurrentState()
		{
			if (_currentState != null && !_currentState.CanContinue())
			{
				_currentState.Stop();
				_currentState = GetState((AIBaseState)_currentState.GetNextState());

				if (_execution != null) StopCoroutine(_execution);
				_execution = StartCoroutine(Execution());
			}
		}

		public void ForceStartState(AIBaseState state)
		{
			_currentState = GetState(state);

			if (_execution != null) StopCoroutine(_execution);
			_execution = StartCoroutine(Execution());
		}

		/// <summary>
		/// A null prefab gives null. Otherwise the prefab asset is the key, so one copy is made per
		/// prefab.
		/// </summary>
		private AIBaseState GetState(AIBaseState prefab)
		{
			if (prefab == null) return null;
			AIBaseState state;
			if (!_instances.TryGetValue(prefab, out state))
			{
				state = Instantiate(prefab);
				_instances.Add(prefab, state);
			}
			return state;
		}

		/// <summary>
		/// Unloads the state assets, destroys their cached copies and the Blackboard, and empties
		/// the cache, so a later GetState makes new copies.
		/// </summary>
		public void UnloadStates()
		{
			if (AnyStates != null) Destroy(_currentState);

			Resources.UnloadAsset(StartState);

			if(AnyStates != null)
				foreach (var anyState in AnyStates)
				{
					Resources.UnloadAsset(anyState);
				}
			foreach (var instance in _instances)
			{
				Resources.UnloadAsset(instance.Key);
				Destroy(instance.Value);
			}
			_instances.Clear();
			Destroy(Blackboard);
		}
	}
}
