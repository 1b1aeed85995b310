/*
 * Follows what friends sent the player (gifts, wishes, help requests), kept by type. After every
 * shared-logic command it raises OnIncomingsStateChanged with each type whose entries changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MH.Incomings
{
    /// <summary>
    /// Keeps a snapshot of the incomings, one string per type, and compares it with a fresh one
    /// after each command. A type is reported when its string differs.
    /// </summary>
    public class IncomingManager : SharedLogicWatcher
    {
        private Dictionary<string, string> _incomings = new Dictionary<string, string>();

        private Action<string> _onIncomingsStateChanged = incomingType => { };

        public event Action<string> OnIncomingsStateChanged
        {
            // Every subscription calls Watch before the handler is added.
            add { Watch(); _onIncomingsStateChanged += value; }
            remove { _onIncomingsStateChanged -= value; }
        }

        protected override void OnSharedLogicSet()
        {
            _incomings = ReadIncomings();
        }

        private Dictionary<string, string> ReadIncomings()
        {
            var incomings = new Dictionary<string, string>();
            foreach (var byType in _sharedLogic.Data.self.incomings)
            {
                // Entries (a, sender u1) and (b, sender u2) give "a:u1,b:u2"; the comparison is by
                // string, so a change of order also counts as a change.
                incomings[byType.Key] = string.Join(",", byType.Value.Select(i => i.id + ":" + i.senderId).ToArray());
            }
            return incomings;
        }

        protected override void OnCommandExecuted()
        {
            var old = _incomings;
            _incomings = ReadIncomings();
            // The union includes types that vanished; a missing side reads as null, so a type
            // appearing or disappearing is reported. The keys are copied before any handler runs.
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
