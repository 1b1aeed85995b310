/*
 * Reports the player's period counters (how many rewarded ads of each kind are left in the current
 * period: UpgradeVideoAd, OfferVideoAd, ReplayVideoAd, ...). After every shared-logic command it
 * compares the counts with the last ones seen and raises OnCounterChanged for each that moved.
 */
using System;
using System.Collections.Generic;
using evtedor.slapi.stateTypes;

namespace MH.PeriodCounters
{
    public class PeriodCountersManager : SharedLogicWatcher
    {
        private Dictionary<string, int> _counts = new Dictionary<string, int>();

        private Action<string, int> _onCounterChanged = (counterType, count) => { };

        public event Action<string, int> OnCounterChanged
        {
            add { Watch(); _onCounterChanged += value; }
            remove { _onCounterChanged -= value; }
        }

        protected override void OnSharedLogicSet()
        {
            _counts = ReadCounts();
        }

        public int GetCount(string counterType)
        {
            PeriodCounterState state;
            if (SharedLogic.Data.self.periodCounters.TryGetValue(counterType, out state))
            {
                return state.count;
            }
            return 0;
        }

        public void Decrease(string counterType)
        {
            SharedLogic.Commands.DecreasePeriodCounter(counterType);
        }

        private Dictionary<string, int> ReadCounts()
        {
            var counts = new Dictionary<string, int>();
            foreach (var counter in _sharedLogic.Data.self.periodCounters)
            {
                counts[counter.Key] = counter.Value.count;
            }
            return counts;
        }

        protected override void OnCommandExecuted()
        {
            var old = _counts;
            _counts = ReadCounts();
            foreach (var counter in _counts)
            {
                int oldCount;
                if (!old.TryGetValue(counter.Key, out oldCount) || oldCount != counter.Value)
                {
                    _onCounterChanged(counter.Key, counter.Value);
                }
            }
        }
    }
}
