/*
 * Maps a shop filter to the WeaponDef.weaponType value it selects; the filter names are the type
 * names.
 */
namespace MH.WeaponPanel
{
	public static class WeaponType
	{
		public static string FilterToType(ShopFilter filter)
		{
			return filter.ToString();
		}
	}
}
