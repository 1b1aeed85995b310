/*
 * Request body for one analytics event. Each property is written under its JsonName key, so the
 * receiver sees the JSON key, not the property name; for example, BucksAmt goes out as crystall
 * and GoldAmt as gold. Changing a JsonName string changes the wire format, while renaming a
 * property does not. MellanoStats.SendEvent sends only instances whose DistinctId is non-empty,
 * which is why events are created through MellanoStats.CreateEvent.
 */
using JsonFx.Json;
using Elravan.Native.DeviceInfo;

namespace Evtedor.Mellano {
    /// <summary>
    /// Marks the class as the track_event request kind, in the same way that UpdateProfileRequest
    /// is marked update_profile. Subclasses such as LocationChangeEvent are sent through SendEvent
    /// as instances of this body.
    /// </summary>
    [MellanoRequestClass("track_event")]
    public class TrackEventRequest : BaseMellanoRequest {
        
        /// <summary>
        /// distinct user id
        /// </summary>
        [JsonName("distinct_id")]
        public string DistinctId { get; set; }
        /// <summary>
        /// operating system
        /// </summary>
        [JsonName("platform")]
        public string Platform { get; set; }
        /// <summary>
        /// Социальная сеть
        /// </summary>
        [JsonName("social")]
        public string Social { get; set; }
        /// <summary>
        /// Id Евента
        /// </summary>
        [JsonName("event_id")]
        public int EventId { get; set; }
        /// <summary>
        /// UTC timestamp
        /// </summary>
        [JsonName("logged_at")]
        public long LoggedAt { get; set; }
        /// <summary>
        /// client timestamp
        /// </summary>
        [JsonName("client_timestamp")]
        public long ClientTimestamp { get; set; }
        /// <summary>
        /// the difference in minutes between UTC and local time
        /// </summary>
        [JsonName("timezone")]
        public string Timezone { get; set; }
        /// <summary>
        /// user id in my system (on my server).
        /// </summary>
        [JsonName("app_user_id")]
        public string AppUserId { get; set; }
        /// <summary>
        /// user id in Social Platform
        /// </summary>
        [JsonName("social_id")]
        public string SocialId { get; set; }
        /// <summary>
        /// app version that user has on his device.
        /// </summary>
        [JsonName("client_version")]
        public string ClientVersion { get; set; }
        /// <summary>
        /// WiFi || Cellular data connection
        /// </summary>
        [JsonName("connetction_type")]
        public string ConnetctionType { get; set; }
        /// <summary>
        /// true || false
        /// </summary>
        [JsonName("if_tester")]
        public bool IfTester { get; set; }
        /// <summary>
        /// user rating.
        /// </summary>
        [JsonName("user_rating")]
        public int UserRating { get; set; }
        /// <summary>
        /// user level.
        /// </summary>
        [JsonName("user_level")]
        public int UserLevel { get; set; }
        /// <summary>
        /// country 2-letters code
        /// </summary>
        [JsonName("country")]
        public string Country { get; set; }
        /// <summary>
        /// content version
        /// </summary>
        [JsonName("content_version")]
        public string ContentVersion { get; set; }
        /// <summary>
        /// user crystal count
        /// </summary>
        [JsonName("crystall")]
        public int BucksAmt { get; set; }
        /// <summary>
        /// user coin count
        /// </summary>
        [JsonName("gold")]
        public int GoldAmt { get; set; }
        /// <summary>
        /// Device OS version
        /// </summary>
        [JsonName("platform_os_version")]
        public string PlatformOsVersion { get; set; }
        /// <summary>
        /// referrer type
        /// </summary>
        [JsonName("referrer_type")]
        public string ReferrerType { get; set; }
        /// <summary>
        /// referrer campaign
        /// </summary>
        [JsonName("referrer_campaign")]
        public string ReferrerCampaign { get; set; }
        /// <summary>
        /// referrer ответ (название источника)
        /// </summary>
        [JsonName("referrer_source")]
        public string ReferrerSource { get; set; }
        /// <summary>
        /// session count
        /// </summary>
        [JsonName("session_num")]
        public long SessionNum { get; set; }
        /// <summary>
        /// device display height
        /// </summary>
        [JsonName("screen_height")]
        public int ScreenHeight { get; set; }
        /// <summary>
        /// device display width
        /// </summary>
        [JsonName("screen_width")]
        public int ScreenWidth {get; set; }
        /// <summary>
        /// registration date (user created in my system)
        /// </summary>
        [JsonName("reg_date")]
        public long RegDate { get; set; }
        /// <summary>
        /// Counts such as this one are 32-bit ints. The timestamps, RegDate and SessionNum are
        /// 64-bit longs, so values above 2,147,483,647 still fit.
        /// </summary>
        [JsonName("real_buy_count")]
        public int RealBuyCount { get; set; }
        /// <summary>
        /// device model
        /// </summary>
        [JsonName("device_model")]
        public string DeviceModel { get; set; }
        /// <summary>
        /// IDFA for iOS / AndroidId for Android.
        /// </summary>
        [JsonName("platform_id")]
        public string PlatformId { get; set; }
        /// <summary>
        /// Количество реальных денег пользователь потратил
        /// </summary>
        [JsonName("real_spent")]
        public int RealSpent { get; set; }
        /// <summary>
        /// ServerVersion and ContentVersion are plain strings passed through unchanged; nothing
        /// here parses or compares them.
        /// </summary>
        [JsonName("server_version")]
        public string ServerVersion { get; set; }
        /// <summary>
        /// А/Б код
        /// </summary>
        [JsonName("ab_code")]
        public string AbCode { get; set; }
        /// <summary>
        /// А/Б группа
        /// </summary>
        [JsonName("ab_group")]
        public string AbGroup { get; set; }
        /// <summary>
        /// Количество экземпляров двойного урона.
        /// </summary>
        [JsonName("double_damage")]
        public int DoubleDamage { get; set; }
        /// <summary>
        /// Количество экземпляров эликсира.
        /// </summary>
        [JsonName("elixir")]
        public int Elixir { get; set; }
        /// <summary>
        /// Количество экземпляров замедления.
        /// </summary>
        [JsonName("slow_time")]
        public int SlowTime { get; set; }
        /// <summary>
        /// Количество экземпляров сферы судьбы.
        /// </summary>
        [JsonName("destiny_sphere")]
        public int DestinySphere { get; set; }
        /// <summary>
        /// запись вида <числовой id>-<буквенный id>
        /// </summary>
        [JsonName("last_opened_region")]
        public string LastOpenedRegion { get; set; }
        /// <summary>
        /// запись вида <буквенный id>
        /// </summary>
        [JsonName("last_opened_boss_mission")]
        public string LastOpenedBossMission { get; set; }
        /// <summary>
        /// число завершённых уровней
        /// </summary>
        [JsonName("finished_mission_amt")]
        public int FinishedMissionAmt { get; set; }
        /// <summary>
        /// число завершённых контрактов
        /// </summary>
        [JsonName("finished_contract_amt")]
        public int FinishedContractAmt { get; set; }
        /// <summary>
        /// число купленных премиальных вещей (гранат и редкого оружия)
        /// </summary>
        [JsonName("premium_weapon_bought")]
        public int PremiumWeaponBought {get; set; }
        /// <summary>
        /// id последней купленной премиальной вещи, или null
        /// </summary>
        [JsonName("last_premium_weapon_bought")]
        public string LastPremiumWeaponBought {get; set; }
        /// <summary>
        /// id последней использованной премиальной вещи, или null
        /// </summary>
        [JsonName("last_premium_weapon_used")]
        public string LastPremiumWeaponUsed {get; set; }

        /// <summary>
        /// An empty hook that takes the device info provider. Subclasses can override it to fill
        /// their own fields, and because the base does nothing, calling base from an override has
        /// no effect.
        /// </summary>
        public virtual void FillData(IDeviceInfoProvider deviceInfo) {
        }
    }
}
