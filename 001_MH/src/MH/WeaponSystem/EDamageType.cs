/*
 * Combinable damage flags; because the values are powers of two, Explosive|Poison equals 6.
 */
using System;

namespace MH.WeaponSystem
{
    [Flags]
    public enum EDamageType
    {
        Explosive = 2,
        Poison = 4
    }
}
