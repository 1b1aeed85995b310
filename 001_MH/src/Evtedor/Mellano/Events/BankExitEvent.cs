/*
 * Analytics event: an offer window was closed without buying.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.BankExit)]
    public class BankExitEvent : TrackEventRequest {
        [JsonName("window_name")]
        public string WindowName { get; set; }
        [JsonName("offer_name")]
        public string OfferName { get; set; }
    }
}
