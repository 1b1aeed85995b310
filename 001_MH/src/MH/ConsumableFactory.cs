/*
 * Turns a consumable id into the matching ConsumableBase subclass, passing the id on so the
 * instance can look up its own definition.
 */
using System;
using MH.WeaponSystem;

namespace MH
{
	public static class ConsumableFactory
	{
        public static ConsumableBase GetConsumable(string id)
        {
            switch (id)
            {
                case "time_slow":
                    return new ConsumableTimeSlow(id);
                case "damage_boost":
                    return new ConsumableDamageBoost(id);
                case "extra_vision":
                    return new ConsumableExtraVision(id);
                default:
                    // Any other id, including one that differs only in casing, throws.
                    throw new ArgumentException("No logic for consumable " + id);
            }
        }
	}
}
