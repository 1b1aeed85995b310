/*
 * Reports the player's period counters (how many rewarded ads of each kind are left in the current
 * period: UpgradeVideoAd, OfferVideoAd, ReplayVideoAd, ...). After every shared-logic command it
 * compares the counts with the last ones seen and raises OnCounterChanged for each that moved.
 */
using System;
using System.Collections.Generic;
using Evtedor.SharedLogic;
using evtedor.slapi.stateTypes;
using UnityDI;

namespace MH.PeriodCounters
{
    public class PeriodCountersManager
    {
        private ISharedLogic _sharedLogic;
        private Dictionary<string, int> _counts = new Dictionary<string, int>();

        public event Action<string, int> OnCounterChanged = (counterType, count) => { };

        [Dependency]
        public ISharedLogic SharedLogic
        {
            get { return _sharedLogic; }
            set
            {
                if (_sharedLogic == value)
                    return;
                if (_sharedLogic != null)
                    _sharedLogic.CommandExecuted -= CheckCounters;
                _sharedLogic = value;
                _sharedLogic.CommandExecuted += CheckCounters;
                _counts = ReadCounts();
            }
        }

        public int GetCount(string counterType)
        {
            PeriodCounterState state;
            if (_sharedLogic.Data.self.periodCounters.TryGetValue(counterType, out state))
            {
                return state.count;
            }
            return 0;
        }

        public void Decrease(string counterType)
        {
            _sharedLogic.Commands.DecreasePeriodCounter(counterType);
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

        private void CheckCounters()
        {
            var old = _counts;
            _counts = ReadCounts();
            foreach (var counter in _counts)
            {
                int oldCount;
                if (!old.TryGetValue(counter.Key, out oldCount) || oldCount != counter.Value)
                {
                    OnCounterChanged(counter.Key, counter.Value);
                }
            }
        }
    }
}
