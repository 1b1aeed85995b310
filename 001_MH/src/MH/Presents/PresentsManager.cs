/*
 * Follows the gifts and wishes the player exchanges with friends. After every shared-logic command
 * it raises OnPresentCounterChanged when the gift or wish count left moved, and
 * OnPresentStateChanged with the friend's user id for each exchange record that changed.
 */
using System;
using System.Collections.Generic;
using Evtedor.SharedLogic;
using UnityDI;

namespace MH.Presents
{
    public class PresentsManager
    {
        private ISharedLogic _sharedLogic;
        private string _counters;
        private Dictionary<string, string> _exchanges = new Dictionary<string, string>();

        public event Action OnPresentCounterChanged = () => { };

        public event Action<string> OnPresentStateChanged = userId => { };

        [Dependency]
        public ISharedLogic SharedLogic
        {
            get { return _sharedLogic; }
            set
            {
                if (_sharedLogic == value)
                    return;
                if (_sharedLogic != null)
                    _sharedLogic.CommandExecuted -= CheckPresents;
                _sharedLogic = value;
                _sharedLogic.CommandExecuted += CheckPresents;
                _counters = ReadCounters();
                _exchanges = ReadExchanges();
            }
        }

        private string ReadCounters()
        {
            var data = _sharedLogic.Data.self;
            return data.giftCount + "/" + data.wishCount;
        }

        private Dictionary<string, string> ReadExchanges()
        {
            var exchanges = new Dictionary<string, string>();
            foreach (var exchange in _sharedLogic.Data.self.friendExchanges)
            {
                var info = exchange.Value;
                exchanges[exchange.Key] = info.lastSentGiftTime + "/" + info.lastSentWishTime + "/" + info.sentGiftId;
            }
            return exchanges;
        }

        private void CheckPresents()
        {
            var counters = ReadCounters();
            if (counters != _counters)
            {
                _counters = counters;
                OnPresentCounterChanged();
            }

            var old = _exchanges;
            _exchanges = ReadExchanges();
            foreach (var exchange in _exchanges)
            {
                string oldState;
                if (!old.TryGetValue(exchange.Key, out oldState) || oldState != exchange.Value)
                {
                    OnPresentStateChanged(exchange.Key);
                }
            }
        }
    }
}
