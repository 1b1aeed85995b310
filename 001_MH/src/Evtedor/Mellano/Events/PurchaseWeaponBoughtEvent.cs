/*
 * Analytics event: a weapon or a weapon offer was bought in the weapon shop or upgrade screen.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.PurchaseWeaponBought)]
    public class PurchaseWeaponBoughtEvent : TrackEventRequest {
        [JsonName("offer_name")]
        public string OfferName { get; set; }
        [JsonName("discount")]
        public float Discount { get; set; }
        [JsonName("weapon_name")]
        public string WeaponName { get; set; }
        [JsonName("weapon_class")]
        public string WeaponClass { get; set; }
        [JsonName("currency")]
        public string Currency { get; set; }
        [JsonName("cost")]
        public int Cost { get; set; }
        [JsonName("window_name")]
        public string WindowName { get; set; }
    }
}
