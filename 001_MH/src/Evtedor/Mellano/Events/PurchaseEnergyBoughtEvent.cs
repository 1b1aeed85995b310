/*
 * Analytics event: the energy was refilled for hard currency.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.PurchaseEnergyBought)]
    public class PurchaseEnergyBoughtEvent : TrackEventRequest {
        [JsonName("cost")]
        public int Cost { get; set; }
        [JsonName("window_name")]
        public string WindowName { get; set; }
    }
}
