/*
 * Health holder that takes hits through DamageData and exposes death and damage events.
 */
using System;

namespace MH.WeaponSystem
{
    public interface IDamageable
    {
        event Action OnDeath;
        event Action<float> OnReceiveDamage;

        float Health { get; }
        float HealthNormalized { get; set; }

        void Hit(DamageData damageData);

        bool Alive { get; }
    }
}
