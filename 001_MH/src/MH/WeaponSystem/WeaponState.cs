/*
 * Weapon firing states, with BLIND as zero, the default value.
 */
namespace MH.WeaponSystem
{
    public enum WeaponState
    {
        BLIND,
        SIGHT,
        RELOADING,
        COOLDOWN
    }
}
