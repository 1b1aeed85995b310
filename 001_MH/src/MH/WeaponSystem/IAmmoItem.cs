/*
 * Projectile contract: the owning WeaponDispatcher, damage flags, hit point and collision radius,
 * plus whether it has reached its target.
 */
using UnityEngine;

namespace MH.WeaponSystem
{
    public interface IAmmoItem
    {
        WeaponDispatcher Owner { get; set; }
        bool IsReachedTarget { get; }
        EDamageType DamageType { get; }
        GameObject GameObject { get; }
        Transform HitPoint { get; }
        Transform Transform { get; }
        float CollisionRadius { get; }
    }
}
