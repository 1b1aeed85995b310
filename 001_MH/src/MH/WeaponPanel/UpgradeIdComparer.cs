/*
 * Orders upgrade rows by the position of their part type in the upgrade definitions, so the rows
 * keep the order in which the defs list the parts; equal types fall back to the level.
 */
using System.Collections.Generic;
using System.Linq;
using evtedor.slapi.defTypes;
using MH.WeaponPanel.Data;

namespace MH.WeaponPanel
{
	public class UpgradeIdComparer : IComparer<WeaponUpgradeItemData>
	{
		private readonly List<string> _typeOrder;

		public UpgradeIdComparer(DefData defs)
		{
			_typeOrder = defs.weaponUpgrades.Values.Select(u => u.type).Distinct().ToList();
		}

		public int Compare(WeaponUpgradeItemData x, WeaponUpgradeItemData y)
		{
			int result = _typeOrder.IndexOf(x.Type).CompareTo(_typeOrder.IndexOf(y.Type));
			return result != 0 ? result : x.Level.CompareTo(y.Level);
		}
	}
}
