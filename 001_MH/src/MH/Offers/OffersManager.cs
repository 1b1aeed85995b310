/*
 * Follows the player's current special offers. NextOfferId is the offer the status bar shows: the
 * one that ends first, an offer without a deadline after those with one, and none while offers are
 * locked. After every shared-logic command it raises OnOfferChanged for each offer that appeared
 * (true) or went away (false). A trigger named as an offer event type (OpenShop, MissionFail, ...)
 * triggers the offers of that type and accepts them, so they become current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MH.Trigger;
using UnityDI;

namespace MH.Offers
{
    public class OffersManager : SharedLogicWatcher
    {
        private HashSet<string> _offerIds = new HashSet<string>();

        private Action<string, bool> _onOfferChanged = (offerId, isAdded) => { };

        public event Action<string, bool> OnOfferChanged
        {
            add { Watch(); _onOfferChanged += value; }
            remove { _onOfferChanged -= value; }
        }

        [Dependency]
        public TriggerManager TriggerManager
        {
            set { value.OnTrigger += OnTrigger; }
        }

        private void OnTrigger(string triggerType)
        {
            if (!SharedLogic.Defs.offers.Values.Any(o => o.type == triggerType))
            {
                return;
            }
            foreach (var offerId in _sharedLogic.Commands.TriggerOfferEvent(triggerType))
            {
                _sharedLogic.Commands.AcceptOffer(offerId);
            }
        }

        protected override void OnSharedLogicSet()
        {
            _offerIds = ReadOfferIds();
        }

        public string NextOfferId
        {
            get
            {
                if (SharedLogic.Queries.IsOffersLocked())
                {
                    return null;
                }
                return SharedLogic.Data.self.player.offers.currentOffers
                    .OrderBy(o => o.Value.endTime == null ? 1 : 0)
                    .ThenBy(o => o.Value.endTime ?? 0)
                    .Select(o => o.Key)
                    .FirstOrDefault();
            }
        }

        private HashSet<string> ReadOfferIds()
        {
            return new HashSet<string>(_sharedLogic.Data.self.player.offers.currentOffers.Keys);
        }

        protected override void OnCommandExecuted()
        {
            var old = _offerIds;
            _offerIds = ReadOfferIds();
            foreach (var id in _offerIds.Where(id => !old.Contains(id)).ToList())
            {
                _onOfferChanged(id, true);
            }
            foreach (var id in old.Where(id => !_offerIds.Contains(id)).ToList())
            {
                _onOfferChanged(id, false);
            }
        }
    }
}
