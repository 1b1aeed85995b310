/*
 * Weapon parameter keys as string constants; because they are const, they can appear in switch
 * labels and attribute arguments. In places the constant names and the snake_case values differ,
 * and the value is the actual key.
 */
namespace MH.WeaponSystem
{
    public static class WeaponParam
    {
        public const string MinRegion = "min_region";
        public const string MaxRegion = "max_region";
        public const string FireRange = "fire_range";
        /// <summary>
        /// The constant reads MaxAmmo, but the key is written ammo_max.
        /// </summary>
        public const string MaxAmmo = "ammo_max";
        public const string CritChance = "critical_chance";
        public const string ReloadSpeedBoost = "reload_speed_boost";
        public const string AimSpeedBoost = "aim_speed_boost";
        public const string ShotsToFullAggro = "shots_to_full_aggro";
        public const string ProjectileSpeed = "projectile_speed";
        public const string BlindShootSpread = "blind_shoot_spread";
        public const string RateOfFire = "rate_of_fire";
        public const string ReloadTime = "reload_time";
        /// <summary>
        /// The name is spelled Stablity, but the key itself is stability.
        /// </summary>
        public const string Stablity = "stability";
        public const string AimZoom = "aim_zoom";
        public const string AimRecoilAmplitude = "aim_recoil_amplitude";
        public const string MaxZoom = "max_zoom";
        public const string Damage = "damage";
        public const string ElfVisionTime = "elf_vision_time";
        public const string MaxFollowAngle = "max_follow_angle";
        public const string ProjectilesNum = "projectiles_num";
        public const string BuckshotSpread = "buckshot_spread";
        /// <summary>
        /// Buckshot spread has three distinct keys, and each one must be used exactly as written.
        /// </summary>
        public const string StartBuckshotSpread = "start_buckshot_spread";
        public const string AimBuckshotSpread = "aim_buckshot_spread";
        /// <summary>
        /// The key uses the plural shots_ while the constant name is singular.
        /// </summary>
        public const string ShotQueueLength = "shots_queue_length";
    }
}
