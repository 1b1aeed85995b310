/*
 * Orders weapon ids by region, then by a fixed group order within each weapon type, then puts
 * soft-priced weapons before hard-only ones, then sorts by ascending price. Every id must exist in
 * the weapons dictionary and have a min_region parameter. A weapon with no soft price must have a
 * hard price.
 */
using System;
using System.Collections.Generic;
using evtedor.slapi.defTypes;

namespace MH
{
	public class WeaponIdComparer : IComparer<string>
	{
		DefData _defs;
		string[] bowsOrder = new string[2] { "crossbow", "bow" };
		string[] firearmOrder = new string[4] { "rifle", "pistol", "autorifle", "shotgun" };
		string[] magicalOrder = new string[5] { "gloves", "staff", "tesla", "machinegun", "rocket" };

		public WeaponIdComparer(DefData defs)
		{
			_defs = defs;
		}

		public int Compare(string x, string y)
		{
			WeaponDef weaponDefX = _defs.weapons[x], weaponDefY = _defs.weapons[y];
			double regX = weaponDefX.parameters["min_region"], regY = weaponDefY.parameters["min_region"];
			if (regX > regY)
				return 1;
			if (regX < regY)
				return -1;

			// Each weapon's group list is chosen from its own type. IndexOf returns -1 for an
			// unlisted group, which sorts it before the listed ones. For example, rifle (index 0)
			// comes before shotgun (index 3).
			int grouX = Array.IndexOf(GroupOrder(weaponDefX.weaponType), weaponDefX.group.ToLower()), grouY = Array.IndexOf(GroupOrder(weaponDefY.weaponType), weaponDefY.group.ToLower());
			if (grouX > grouY)
				return 1;
			if (grouX < grouY)
				return -1;

			int boolX = weaponDefX.shopPrice.ContainsKey("soft") ? 0 : 1, boolY = weaponDefY.shopPrice.ContainsKey("soft") ? 0 : 1;
			if (boolX > boolY)
				return 1;
			if (boolX < boolY)
				return -1;

			int priceX = boolX == 0 ? weaponDefX.shopPrice["soft"] : weaponDefX.shopPrice["hard"];
			int priceY = boolY == 0 ? weaponDefY.shopPrice["soft"] : weaponDefY.shopPrice["hard"];

			if (priceX < priceY)
				return -1;
			if (priceX > priceY)
				return 1;

			return 0;
		}

		/// <summary>
		/// The group order of a weapon type; an unknown type has an empty list.
		/// </summary>
		string[] GroupOrder(string weaponType)
		{
			if (weaponType == "Bow")
				return bowsOrder;
			if (weaponType == "Firearm")
				return firearmOrder;
			if (weaponType == "Magical")
				return magicalOrder;
			return new string[0];
		}
	}
}
