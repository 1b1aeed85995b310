/*
 * Analytics event: a consumable pack was bought.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// This is event id 14. Unlike the energy events, it names its currency, so cost is read
    /// together with currency.
    /// </summary>
    [TalbenoEventType(MellanoEventType.PurchaseExpendableBought)]
    public class PurchaseExpendableBoughtEvent : TrackEventRequest {
        [JsonName("expendable_name")]
        public string ExpendableName { get; set; }
        [JsonName("expendable_pack")]
        public string ExpendablePack { get; set; }
        [JsonName("currency")]
        public string Currency { get; set; }
        [JsonName("cost")]
        public int Cost { get; set; }
        /// <summary>
        /// discount is a float that goes out as 0 when unset, and it is sent beside cost rather
        /// than taken off it here.
        /// </summary>
        [JsonName("discount")]
        public float Discount { get; set; }
        [JsonName("window_name")]
        public string WindowName { get; set; }
    }
}
