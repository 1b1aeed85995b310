/*
 * Restriction levels of a weapon against a mission requirement: 0 cannot meet it, 1 meets it only
 * partly, 2 meets it. Basic is the level at which nothing needs improving.
 */
namespace MH.WeaponPanel
{
	public static class ItemPowerLevelId
	{
		public const int Basic = 2;
	}
}
