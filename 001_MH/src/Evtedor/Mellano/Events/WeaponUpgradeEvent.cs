/*
 * Analytics event: a weapon part upgrade was bought.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// This is event id 19. WeaponUpgradeBoostEvent (id 20) repeats weapon_name, weapon_class,
    /// weapon_part, weapon_part_new_level and upgrade_time.
    /// </summary>
    [TalbenoEventType(MellanoEventType.WeaponUpgrade)]
    public class WeaponUpgradeEvent : TrackEventRequest {
        [JsonName("weapon_name")]
        public string WeaponName { get; set; }
        [JsonName("weapon_class")]
        public string WeaponClass { get; set; }
        [JsonName("weapon_part")]
        public string WeaponPart { get; set; }
        [JsonName("weapon_part_new_level")]
        public int WeaponPartNewLevel { get; set; }
        /// <summary>
        /// currency names what cost is counted in, and the caller sets both of them; an unset cost
        /// goes out as 0.
        /// </summary>
        [JsonName("currency")]
        public string Currency { get; set; }
        [JsonName("cost")]
        public int Cost { get; set; }
        [JsonName("upgrade_time")]
        public int UpgradeTime { get; set; }
    }
}
