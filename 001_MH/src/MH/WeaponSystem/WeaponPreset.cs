/*
 * A weapon's numbers for one mission: its definition's parameters with the player's installed
 * upgrades applied (as the shared logic sums them), and its flags. Missing parameters take
 * working defaults (one projectile, one shot per queue, a follow angle of 20 degrees), so no
 * division by zero follows. BoostDamage multiplies the damage for the damage_boost consumable.
 */
using System.Collections.Generic;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;

namespace MH.WeaponSystem
{
    public class WeaponPreset
    {
        /// <summary>
        /// Parameter key of iron-sight weapons: a value above 0 aims over the sights instead of
        /// through a scope.
        /// </summary>
        public const string IronSight = "iron_sight";

        private readonly Dictionary<string, double> _values = new Dictionary<string, double>();

        public WeaponPreset(WeaponDef def, string id)
        {
            if (def.parameters != null)
            {
                foreach (var parameter in def.parameters)
                {
                    _values[parameter.Key] = parameter.Value;
                }
            }

            var logic = ContainerHolder.Container.Resolve<ISharedLogic>();
            if (logic != null && id != null)
            {
                var upgraded = logic.Queries.GetWeaponAllParameters(id);
                if (upgraded != null)
                {
                    foreach (var parameter in upgraded)
                    {
                        _values[parameter.Key] = parameter.Value;
                    }
                }
            }

            IsAutomatic = def.isAutomatic;
            IsFastReload = def.fastReload;
            ExitAimOnShoot = def.exitAimOnShoot;
            CanBlindShoot = def.canBlindShoot;
            IsIronSight = GetValue(IronSight) > 0;

            FireRange = Get(WeaponParam.FireRange, 1000f);
            Damage = Get(WeaponParam.Damage, 0f);
            RateOfFire = Get(WeaponParam.RateOfFire, 1f);
            ReloadTime = Get(WeaponParam.ReloadTime, 1f);
            ProjectileSpeed = Get(WeaponParam.ProjectileSpeed, 400f);
            BlindShootSpread = Get(WeaponParam.BlindShootSpread, 0f);
            BuckshotSpread = Get(WeaponParam.BuckshotSpread, 0f);
            AimBuckshotSpread = Get(WeaponParam.AimBuckshotSpread, BuckshotSpread);
            StartBuckshotSpread = Get(WeaponParam.StartBuckshotSpread, 0f);
            MaxFollowAngle = Get(WeaponParam.MaxFollowAngle, 20f);
            ReloadSpeedBoost = Get(WeaponParam.ReloadSpeedBoost, 0f);
            AimSpeedBoost = Get(WeaponParam.AimSpeedBoost, 0f);
            ElfVisionTime = Get(WeaponParam.ElfVisionTime, 0f);
            MaxAmmo = (int)Get(WeaponParam.MaxAmmo, 1f);
            ProjectilesNum = System.Math.Max(1, (int)Get(WeaponParam.ProjectilesNum, 1f));
            ShotQueueLength = System.Math.Max(1, (int)Get(WeaponParam.ShotQueueLength, 1f));
        }

        public float FireRange { get; private set; }
        public float Damage { get; private set; }
        public float RateOfFire { get; private set; }
        public float ReloadTime { get; private set; }
        public float ProjectileSpeed { get; private set; }
        public float BlindShootSpread { get; private set; }
        public float BuckshotSpread { get; private set; }
        public float AimBuckshotSpread { get; private set; }
        public float StartBuckshotSpread { get; private set; }
        public float MaxFollowAngle { get; private set; }
        public float ReloadSpeedBoost { get; private set; }
        public float AimSpeedBoost { get; private set; }
        public float ElfVisionTime { get; private set; }

        public int MaxAmmo { get; private set; }
        public int ProjectilesNum { get; private set; }
        public int ShotQueueLength { get; private set; }

        public bool IsAutomatic { get; private set; }
        public bool IsFastReload { get; private set; }
        public bool CanBlindShoot { get; private set; }
        public bool ExitAimOnShoot { get; private set; }
        public bool IsIronSight { get; private set; }

        /// <summary>
        /// Set while the FSM locks the fire button (during an aim transition).
        /// </summary>
        public bool LockFireButton { get; set; }

        /// <summary>
        /// A parameter's value, 0 when the weapon doesn't have it.
        /// </summary>
        public double GetValue(string parameterName)
        {
            if (parameterName == WeaponParam.Damage)
            {
                return Damage;
            }
            double value;
            return _values.TryGetValue(parameterName, out value) ? value : 0d;
        }

        public void BoostDamage(double multiplier)
        {
            Damage = (float)(Damage * multiplier);
        }

        private float Get(string key, float defaultValue)
        {
            double value;
            return _values.TryGetValue(key, out value) ? (float)value : defaultValue;
        }
    }
}
