/*
 * Lists the keys of weapon definitions whose type matches the one mapped from a shop filter,
 * optionally only owned ones. It keeps only those that SharedLogicUtils reports available.
 */
using evtedor.slapi.stateTypes;
using Evtedor;
using Evtedor.SharedLogic;

namespace MH.WeaponPanel
{
    public static class ShopUtils
    {
        public static System.Collections.Generic.List<string> GetFilterKeys(ISharedLogic logic, ShopFilter filter, bool owned = false)
        {
            var type = WeaponType.FilterToType(filter);
            var keys = new System.Collections.Generic.List<string>();
            var ownedWeapons = logic.Data.self.player.ownedWeapons;
            foreach (var w in logic.Defs.weapons)
            {
                var weaponType = w.Value.weaponType;
                if (weaponType != type)
                    continue;

                // Ownership is checked against the player's owned-weapon map; with owned false,
                // every weapon of the type passes this step.
                var weaponIsOwned = ownedWeapons.ContainsKey(w.Key);
                if (owned && !weaponIsOwned)
                    continue;

                if (SharedLogicUtils.IsWeaponAvaliable(logic, w.Key))
                    keys.Add(w.Key);
            }
            return keys;
        }
    }
}
