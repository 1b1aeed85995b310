/*
 * Analytics event: the energy refill was offered.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// This is event id 12. PurchaseEnergyBoughtEvent, id 13, sends the same cost and window_name
    /// keys.
    /// </summary>
    [TalbenoEventType(MellanoEventType.PurchaseEnergyShown)]
    public class PurchaseEnergyShownEvent : TrackEventRequest {
        [JsonName("cost")]
        public int Cost { get; set; }
        [JsonName("window_name")]
        public string WindowName { get; set; }
    }
}
