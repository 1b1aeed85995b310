/*
 * Analytics event: a part delivery was sped up for hard currency; times are in seconds.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// This is event id 20. Its first four keys and upgrade_time match WeaponUpgradeEvent (id 19),
    /// so a boost carries the same weapon and part keys as the upgrade it sped up.
    /// </summary>
    [TalbenoEventType(MellanoEventType.WeaponUpgradeBoost)]
    public class WeaponUpgradeBoostEvent : TrackEventRequest {
        [JsonName("weapon_name")]
        public string WeaponName { get; set; }
        [JsonName("weapon_class")]
        public string WeaponClass { get; set; }
        [JsonName("weapon_part")]
        public string WeaponPart { get; set; }
        [JsonName("weapon_part_new_level")]
        public int WeaponPartNewLevel { get; set; }
        [JsonName("upgrade_time")]
        public int UpgradeTime { get; set; }
        /// <summary>
        /// This is sent beside upgrade_time. Unlike WeaponUpgradeEvent there is no currency key, so
        /// boost_cost goes out on its own.
        /// </summary>
        [JsonName("upgrade_time_left")]
        public int UpgradeTimeLeft { get; set; }
        [JsonName("boost_cost")]
        public int BoostCost { get; set; }
    }
}
