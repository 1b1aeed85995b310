/*
 * Orders weapon ids by ascending region, then puts weapons with a hard price first. Within that,
 * weapons are sorted by descending price, using the hard price when present and otherwise the soft
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using evtedor.slapi.defTypes;
using Evtedor.SharedLogic;

namespace MH
{
	public class WeaponSelectorComparer : IComparer<string>
	{
		ISharedLogic _sharedLogic;

		public WeaponSelectorComparer(ISharedLogic defs)
		{
			_sharedLogic = defs;
		}

		public int Compare(string x, string y)
		{
			WeaponDef weaponDefX = _sharedLogic.Defs.weapons[x], weaponDefY = _sharedLogic.Defs.weapons[y];
			double regX = weaponDefX.parameters["min_region"], regY = weaponDefY.parameters["min_region"];
			if (regX > regY)
				return 1;
			if (regX < regY)
				return -1;

			int boolX = weaponDefX.shopPrice.ContainsKey("hard") ? 1 : 0, boolY = weaponDefY.shopPrice.ContainsKey("hard") ? 1 : 0;
			if (boolX > boolY)
				return -1;
			if (boolX < boolY)
				return 1;

			int priceX = boolX == 1 ? weaponDefX.shopPrice["hard"] : weaponDefX.shopPrice["soft"];
			int priceY = boolY == 1 ? weaponDefY.shopPrice["hard"] : weaponDefY.shopPrice["soft"];

			// The reversed signs make the order descending: prices 500 and 200 return -1, so 500
			// comes first.
			if (priceX < priceY)
				return 1;
			if (priceX > priceY)
				return -1;

			return 0;
		}
	}
}
