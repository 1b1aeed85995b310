/*
 * Base for AI state-machine states. Execute records the owning AIFSM, pushes this state's
 * serialized main and health states to the owner's Mediator unless they are Unknown, and returns the
 * enumerator of the parameterless Execute. By default Stop does nothing, CanContinue is always
 * true and the next state is SuceessState. GetState clones a prefab state on first request and
 * hands back the same copy afterwards.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using BTMediator = MH.AI.BTMediator;

namespace MH.AI.SM
{
    public abstract class AIBaseState : BaseState
    {
        [SerializeField]
        private BTMediator.HealthFsmState _healthState;
        [SerializeField]
        private BTMediator.MainFsmState _mainState;

        /// <summary>
        /// Cache of instantiated states keyed by their prefab, so each prefab is cloned at most
        /// once per state object.
        /// </summary>
        Dictionary<AIBaseState, AIBaseState> _instances = new Dictionary<AIBaseState, AIBaseState>();

        public BTMediator.HealthFsmState HealthState { get { return _healthState; } }
        public BTMediator.MainFsmState MainState { get { return _mainState; } }

        public AIFSM Owner { get; set; }

        public IEnumerator Execute(AIFSM owner) {
            Owner = owner;

            // Unknown leaves the Mediator's current value untouched.
            if (MainState != BTMediator.MainFsmState.Unknown) {
                Owner.Mediator.MainState = MainState;
            }
            
            if (HealthState != BTMediator.HealthFsmState.Unknown) {
                Owner.Mediator.HealthState = HealthState;
            }

            return Execute();
        }

        public override void Stop() { }

        public override BaseState GetNextState() {
            return SuceessState;
        }

        public override bool CanContinue() {
            return true;
        }

        protected AIBaseState GetState(AIBaseState prefab) {
            if (prefab == null) return null;

            AIBaseState instance = null;
            if (!_instances.TryGetValue(prefab, out instance)) {
                instance = (AIBaseState)GameObject.Instantiate(prefab);
                _instances.Add(prefab, instance);
            }

            return instance;
        }
    }
}
