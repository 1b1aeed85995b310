/*
 * Follows the gifts and wishes the player exchanges with friends. After every shared-logic command
 * it raises OnPresentCounterChanged when the gift or wish count left moved, and
 * OnPresentStateChanged with the friend's user id for each exchange record that changed.
 */
using System;
using System.Collections.Generic;

namespace MH.Presents
{
    public class PresentsManager : SharedLogicWatcher
    {
        /// <summary>
        /// The counters are kept as one string, so 3 gifts and 1 wish give "3/1", and any change to
        /// either count shows up as a string mismatch.
        /// </summary>
        private string _counters;
        /// <summary>
        /// The map is keyed by friend user id, and each value joins the gift time, wish time and
        /// gift id with "/".
        /// </summary>
        private Dictionary<string, string> _exchanges = new Dictionary<string, string>();

        private Action _onPresentCounterChanged = () => { };
        private Action<string> _onPresentStateChanged = userId => { };

        public event Action OnPresentCounterChanged
        {
            // Subscribing calls Watch, which takes the first snapshot. Events therefore report
            // only changes from commands run after the first subscription.
            add { Watch(); _onPresentCounterChanged += value; }
            remove { _onPresentCounterChanged -= value; }
        }

        public event Action<string> OnPresentStateChanged
        {
            add { Watch(); _onPresentStateChanged += value; }
            remove { _onPresentStateChanged -= value; }
        }

        protected override void OnSharedLogicSet()
        {
            _counters = ReadCounters();
            _exchanges = ReadExchanges();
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

        protected override void OnCommandExecuted()
        {
            var counters = ReadCounters();
            if (counters != _counters)
            {
                _counters = counters;
                _onPresentCounterChanged();
            }

            // Only keys in the new map are checked, so a friend who is new, or whose joined string
            // differs, raises the event. For example, "0/0/" becoming "123/0/x" raises it.
            var old = _exchanges;
            _exchanges = ReadExchanges();
            foreach (var exchange in _exchanges)
            {
                string oldState;
                if (!old.TryGetValue(exchange.Key, out oldState) || oldState != exchange.Value)
                {
                    _onPresentStateChanged(exchange.Key);
                }
            }
        }
    }
}
