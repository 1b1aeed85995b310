/*
 * Calls BoostDamage with the definition's value on the preset of every weapon the dispatcher
 * lists.
 */
using UnityDI;

namespace MH.WeaponSystem
{
    public class ConsumableDamageBoost : ConsumableBase
    {
        [Dependency]
        private WeaponDispatcher _weaponDispatcher;

        public ConsumableDamageBoost(string id) : base(id) {
            ContainerHolder.Container.BuildUp(this);
        }

        public override void Execute() {
            var weapons = _weaponDispatcher.AllWeapons;
            for (int i = 0; i < weapons.Length; i++)
            {
                WeaponBase weapon = weapons[i];
                // Null slots in the weapon array are skipped.
                if (weapon == null)
                {
                    continue;
                }
                // Each Execute call boosts every weapon again; nothing here undoes it.
                weapon.Preset.BoostDamage(Def.value);
            }

        }
    }
}
