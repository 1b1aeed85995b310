/*
 * Follows the player's current special offers. NextOfferId is the offer the status bar shows: the
 * one that ends first, an offer without a deadline after those with one, and none while offers are
 * locked. After every shared-logic command it raises OnOfferChanged for each offer that appeared
 * (true) or went away (false).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtedor.SharedLogic;
using UnityDI;

namespace MH.Offers
{
    public class OffersManager
    {
        private ISharedLogic _sharedLogic;
        private HashSet<string> _offerIds = new HashSet<string>();

        public event Action<string, bool> OnOfferChanged = (offerId, isAdded) => { };

        [Dependency]
        public ISharedLogic SharedLogic
        {
            get { return _sharedLogic; }
            set
            {
                if (_sharedLogic == value)
                    return;
                if (_sharedLogic != null)
                    _sharedLogic.CommandExecuted -= CheckOffers;
                _sharedLogic = value;
                _sharedLogic.CommandExecuted += CheckOffers;
                _offerIds = ReadOfferIds();
            }
        }

        public string NextOfferId
        {
            get
            {
                if (_sharedLogic.Queries.IsOffersLocked())
                {
                    return null;
                }
                return _sharedLogic.Data.self.player.offers.currentOffers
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

        private void CheckOffers()
        {
            var old = _offerIds;
            _offerIds = ReadOfferIds();
            foreach (var id in _offerIds.Where(id => !old.Contains(id)).ToList())
            {
                OnOfferChanged(id, true);
            }
            foreach (var id in old.Where(id => !_offerIds.Contains(id)).ToList())
            {
                OnOfferChanged(id, false);
            }
        }
    }
}
