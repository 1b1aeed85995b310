/*
 * SetupOfferData fills the id, price, profit and optional end time that the getters expose; price
 * and profit map string keys to integers.
 */
using System.Collections.Generic;

namespace MH.WeaponPanel.Data
{
    public interface IOfferItemData
    {
        string OfferId { get; }
        Dictionary<string, int> OfferPrice { get; }
        Dictionary<string, int> OfferProfit { get; }
        long? OfferEndTime { get; }

        void SetupOfferData(string offerId, Dictionary<string, int> price,
            Dictionary<string, int> profit, long? endTime);
    }
}
