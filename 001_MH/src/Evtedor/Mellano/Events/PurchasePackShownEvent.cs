/*
 * Analytics event: a special offer was shown; TimeTillEnd is in hours.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// This is event id 15. PurchasePackBoughtEvent, id 16, has exactly these six keys, so the
    /// shown and bought records of one offer differ only in event_id and their values.
    /// </summary>
    [TalbenoEventType(MellanoEventType.PurchasePackShown)]
    public class PurchasePackShownEvent : TrackEventRequest {
        [JsonName("pack_name")]
        public string PackName { get; set; }
        [JsonName("time_till_end")]
        public int TimeTillEnd { get; set; }
        [JsonName("cost")]
        public int Cost { get; set; }
        [JsonName("discount")]
        public float Discount { get; set; }
        [JsonName("offer_name")]
        public string OfferName { get; set; }
        [JsonName("window_name")]
        public string WindowName { get; set; }
    }
}
