/*
 * Analytics event base for a finished mission: which mission and weapon, how the player shot, which
 * consumables helped, how long it took and what it paid.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    /// <summary>
    /// Has no TalbenoEventType attribute of its own: MissionWinEvent (id 9) and MissionFailEvent
    /// (id 10) inherit every key here and add their own id, and MissionFailEvent also adds
    /// lose_reason.
    /// </summary>
    public class MissionEvent : TrackEventRequest {
        [JsonName("mission_name")]
        public string MissionName { get; set; }
        [JsonName("mission_type")]
        public string MissionType { get; set; }
        [JsonName("attempt_num")]
        public int AttemptNum { get; set; }
        [JsonName("mission_length")]
        public float MissionLength { get; set; }
        [JsonName("mission_reward")]
        public string MissionReward { get; set; }
        /// <summary>
        /// The four if_ flags go out as JSON true or false, and a flag left unset sends false, the
        /// bool default.
        /// </summary>
        [JsonName("if_double_damage")]
        public bool IfDoubleDamage { get; set; }
        [JsonName("if_elixir")]
        public bool IfElixir { get; set; }
        [JsonName("if_slow_time")]
        public bool IfSlowTime { get; set; }
        [JsonName("if_progress_saved")]
        public bool IfProgressSaved { get; set; }
        /// <summary>
        /// These are three separate counters, and any one left unset goes out as 0.
        /// </summary>
        [JsonName("shots_fired")]
        public int ShotsFired { get; set; }
        [JsonName("sniper_shots")]
        public int SniperShots { get; set; }
        [JsonName("accurate_shots")]
        public int AccurateShots { get; set; }
        [JsonName("weapon_name")]
        public string WeaponName { get; set; }
        [JsonName("weapon_class")]
        public string WeaponClass { get; set; }
        [JsonName("weapon_damage")]
        public float WeaponDamage { get; set; }
        [JsonName("weapon_grade")]
        public string WeaponGrade { get; set; }
        /// <summary>
        /// rec_weapon_name and rec_weapon_damage pair up the same way weapon_name and weapon_damage
        /// do, and an unset rec_weapon_damage goes out as 0.
        /// </summary>
        [JsonName("rec_weapon_name")]
        public string RecWeaponName { get; set; }
        [JsonName("rec_weapon_damage")]
        public float RecWeaponDamage { get; set; }
    }
}
