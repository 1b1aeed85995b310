/*
 * Holds the offer fields of a weapon panel row (IOfferItemData); a row has an offer once
 * SetupOfferData has given it an offer id.
 */
using System.Collections.Generic;

namespace MH.WeaponPanel.Data
{
	public abstract class OfferItemData : IOfferItemData
	{
		public string OfferId { get; private set; }
		public Dictionary<string, int> OfferPrice { get; private set; }
		public Dictionary<string, int> OfferProfit { get; private set; }
		public long? OfferEndTime { get; private set; }

		public bool HasOffer
		{
			get { return !string.IsNullOrEmpty(OfferId); }
		}

		public void SetupOfferData(string offerId, Dictionary<string, int> price, Dictionary<string, int> profit, long? endTime)
		{
			OfferId = offerId;
			OfferPrice = price;
			OfferProfit = profit;
			OfferEndTime = endTime;
		}
	}
}
