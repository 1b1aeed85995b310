/*
 * Weapon shop filters. Each member is named exactly as a WeaponDef.weaponType value, because
 * callers turn a weapon type into a filter with Enum.Parse and back with WeaponType.FilterToType.
 */
namespace MH.WeaponPanel
{
	public enum ShopFilter
	{
		Bow,
		Firearm,
		Magical
	}
}
