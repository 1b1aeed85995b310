/*
 * Analytics event: the weapon shop was shown.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// This is event id 17. It sends weapon_category, while PurchaseWeaponBoughtEvent (id 18) sends
    /// weapon_class instead.
    /// </summary>
    [TalbenoEventType(MellanoEventType.PurchaseWeaponShown)]
    public class PurchaseWeaponShownEvent : TrackEventRequest {
        [JsonName("window_name")]
        public string WindowName { get; set; }
        [JsonName("weapon_category")]
        public string WeaponCategory { get; set; }
    }
}
