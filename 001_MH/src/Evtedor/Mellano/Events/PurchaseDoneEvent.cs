/*
 * Analytics event: a store purchase went through: what was bought, for how much, and from which
 * window and offer.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.PurchaseDone)]
	public class PurchaseDoneEvent : TrackEventRequest
	{
		[JsonName("bought_amt")]
		public int BoughtAmt { get; set; }

		[JsonName("tier_name")]
		public string TierName { get; set; }

		[JsonName("trans_currency")]
		public string TransCurrency { get; set; }

		[JsonName("trans_id")]
		public string TransId { get; set; }

		[JsonName("trans_sum")]
		public int TransSum { get; set; }

		[JsonName("trans_sum_us_eqv")]
		public string TransSumUsEqv { get; set; }

		[JsonName("currency_name")]
		public string CurrencyName { get; set; }

		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("offer_name")]
		public string OfferName { get; set; }
	}
}
