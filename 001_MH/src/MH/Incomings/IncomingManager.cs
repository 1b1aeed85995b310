/*
 * Follows what friends sent the player (gifts, wishes, help requests), kept by type. After every
 * shared-logic command it raises OnIncomingsStateChanged with each type whose entries changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtedor.SharedLogic;
using UnityDI;

namespace MH.Incomings
{
    public class IncomingManager
    {
        private ISharedLogic _sharedLogic;
        private Dictionary<string, string> _incomings = new Dictionary<string, string>();

        private Action<string> _onIncomingsStateChanged = incomingType => { };

        public event Action<string> OnIncomingsStateChanged
        {
            add { Watch(); _onIncomingsStateChanged += value; }
            remove { _onIncomingsStateChanged -= value; }
        }

        [Dependency]
        public ISharedLogic SharedLogic
        {
            get { Watch(); return _sharedLogic; }
            set
            {
                if (_sharedLogic == value || value == null)
                    return;
                if (_sharedLogic != null)
                    _sharedLogic.CommandExecuted -= CheckIncomings;
                _sharedLogic = value;
                _sharedLogic.CommandExecuted += CheckIncomings;
                _incomings = ReadIncomings();
            }
        }

        /// <summary>
        /// Takes the shared logic from the container when nothing has handed it in yet, so the
        /// manager follows it however it was registered.
        /// </summary>
        private void Watch()
        {
            if (_sharedLogic == null)
            {
                SharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
            }
        }

        private Dictionary<string, string> ReadIncomings()
        {
            var incomings = new Dictionary<string, string>();
            foreach (var byType in _sharedLogic.Data.self.incomings)
            {
                incomings[byType.Key] = string.Join(",", byType.Value.Select(i => i.id + ":" + i.senderId).ToArray());
            }
            return incomings;
        }

        private void CheckIncomings()
        {
            var old = _incomings;
            _incomings = ReadIncomings();
            foreach (var type in _incomings.Keys.Union(old.Keys).ToList())
            {
                string oldState, newState;
                old.TryGetValue(type, out oldState);
                _incomings.TryGetValue(type, out newState);
                if (oldState != newState)
                {
                    _onIncomingsStateChanged(type);
                }
            }
        }
    }
}
