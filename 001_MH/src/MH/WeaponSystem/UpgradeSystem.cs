/*
 * Applies a weapon's installed upgrades from saved state to a live weapon and reads their optional
 * parameters. Both public methods return early unless at least one installed upgrade is in the
 * Ready state. They then expand the installed ids through GetUpgrades into every level of the same
 * type up to the installed one, and GetOptionalParameter returns the first match in that order.
 */
using System.Collections.Generic;
using System.Linq;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;

namespace MH.WeaponSystem
{
	public static class UpgradeSystem
	{
		public static string GetOptionalParameter(DefData defData, OwnedWeapon model, string parameterName)
		{
			if (!IsAnyUpgradeInstalled(model))
			{
				return null;
			}
			List<string> list = model.upgrades.Values.Select((OwnedUpgrade u) => u.upgradeId).ToList();
			foreach (WeaponUpgrade upgrade in GetUpgrades(defData, list))
			{
				OwnedUpgrade ownedUpgrade = model.upgrades[upgrade.type];
				if (ownedUpgrade.state.stateId != "Ready" && defData.weaponUpgrades[ownedUpgrade.upgradeId] == upgrade)
				{
					continue;
				}
				if (upgrade.optionalParameters.ContainsKey(parameterName))
				{
					return upgrade.optionalParameters[parameterName];
				}
			}
			return null;
		}

		public static void ProcessStateUpgrades(DefData defData, IUpgradeable weapon, OwnedWeapon model)
		{
			if (!IsAnyUpgradeInstalled(model))
			{
				return;
			}
			List<string> list = model.upgrades.Values.Select((OwnedUpgrade u) => u.upgradeId).ToList();
			foreach (WeaponUpgrade upgrade in GetUpgrades(defData, list))
			{
				// model.upgrades is indexed by the upgrade's type here. A candidate is skipped
				// only when it is exactly the installed level and that install is not Ready, so
				// lower levels of the same type are still applied.
				OwnedUpgrade ownedUpgrade = model.upgrades[upgrade.type];
				WeaponUpgrade weaponUpgrade = defData.weaponUpgrades[ownedUpgrade.upgradeId];
				if (ownedUpgrade.state.stateId != "Ready" && weaponUpgrade == upgrade)
				{
					continue;
				}
				weapon.SetUpgrade(upgrade);
			}
		}

		private static IEnumerable<WeaponUpgrade> GetUpgrades(DefData defData, IEnumerable<string> ids)
		{
			List<WeaponUpgrade> list = new List<WeaponUpgrade>();
			foreach (string id in ids)
			{
				WeaponUpgrade weaponUpgrade = defData.weaponUpgrades[id];
				// Example: an installed level 3 yields every defined level up to 3 of that type
				// for the same weapon, in the order the dictionary enumerates.
				foreach (KeyValuePair<string, WeaponUpgrade> entry in defData.weaponUpgrades)
				{
					bool sameWeapon = weaponUpgrade.weaponId == entry.Value.weaponId;
					bool sameType = weaponUpgrade.type == entry.Value.type;
					bool notHigher = entry.Value.level <= weaponUpgrade.level;
					if (sameType && sameWeapon && notHigher)
					{
						list.Add(entry.Value);
					}
				}
			}
			return list;
		}

		private static bool IsAnyUpgradeInstalled(OwnedWeapon weaponState)
		{
			if (weaponState != null && weaponState.upgrades != null && weaponState.upgrades.Count > 0)
			{
				return weaponState.upgrades.Any((KeyValuePair<string, OwnedUpgrade> kvp) => kvp.Value.state.stateId == "Ready");
			}
			return false;
		}
	}
}
