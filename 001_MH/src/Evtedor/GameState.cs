/*
 * Top-level game screens, with None explicitly set to zero.
 */
namespace Evtedor
{
	public enum GameState
	{
		None = 0,
		Menu,
		Location,
		GlobalMap,
		Episode,
		Shop,
		Storage,
		ShopCategorySelect,
		PremiumShop,
		Test,
	}
}
