/*
 * Opens each menu screen with UiGame.Show, which runs one frame so the screen's Start has run,
 * then presses its buttons and checks the screens that open and the resources the shared logic
 * holds afterwards. Purchases first add debug hard currency, so the expected balance is the added
 * amount minus the price from the defs.
 */
using System.Linq;
using Elravan.Gui;
using Evtedor.Gui.Controllers;
using MH;
using MH.PremiumShop;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Ui {
	/// <summary>Each menu screen's job, opened through the GUI manager and run against the shared logic.</summary>
	[Collection("Framework")]
	public class ScreensTests {
		readonly UiGame game = new UiGame();

		[Fact]
		public void TheMainMenuOpensTheScreensOfItsButtons() {
			var menu = game.Show<StartMenu>(DisplayMode.MenuLayer);
			menu.OnAchievementsButton();
			menu.OnNewsButton();
			menu.OnEventsButton();
			Assert.NotNull(game.Gui.TryGet<AchievementsScreen>());
			Assert.NotNull(game.Gui.TryGet<NewsDialog>());
			Assert.NotNull(game.Gui.TryGet<EventsDialog>());
		}

		[Fact]
		public void TheStatusBarOpensTheEnergyWindowAndTheBankOnce() {
			var panel = game.Show<GameInfoPanel>(DisplayMode.CameraLinked);
			panel.Init();
			// A second energy click must not open a second window, so the whole scene is searched
			// for EnergyScreen objects, not just the manager's.
			panel.OnShowEnergyClick();
			panel.OnShowEnergyClick();
			panel.OnPurchaseClick();
			Assert.Single(UnityEngine.Object.FindObjectsOfType<EnergyScreen>());
			Assert.NotNull(game.Gui.TryGet<PremiumShopScreen>());
		}

		[Fact]
		public void TheEnergyWindowRefillsEnergyForHardCurrency() {
			game.Logic.Commands.AddDebugResources("hard", 100);
			var screen = game.Show<EnergyScreen>(DisplayMode.LeaveCurrent);
			screen.OnClickRefill();
			Assert.Equal(100 - game.Logic.Defs.energy.refillCost, game.Resource("hard"));
			// A paid refill must also close the energy window.
			Assert.Null(game.Gui.TryGet<EnergyScreen>());
		}

		[Fact]
		public void TheBankBuysAPackForHardCurrency() {
			game.Logic.Commands.AddDebugResources("hard", 10);
			int soft = game.Resource("soft");
			var shop = game.Show<PremiumShopScreen>(DisplayMode.MinimalTransition);
			shop.Init();
			// Items without Data are skipped before the name match; Single fails if pack_soft is
			// absent or listed twice.
			var pack = shop.GetComponentsInChildren<PremiumShopItem>().Single(i => i.Data != null && i.Data.name == "pack_soft");
			pack.OnItemClick();
			Assert.Equal(10 - game.Logic.Defs.packs["pack_soft"].price["hard"], game.Resource("hard"));
			Assert.True(game.Resource("soft") > soft);
		}

		[Fact]
		public void TheConsumablesShopBuysTheSelectedConsumable() {
			game.Logic.Commands.AddDebugResources("hard", 10);
			var shop = game.Show<ConsumablesMenuShopScreen>();
			int before = Amount("time_slow");
			shop.BuySelectedConsumable();
			Assert.Equal(before + 1, Amount("time_slow"));
			Assert.Equal(10 - game.Logic.Defs.consumables["time_slow"].price["hard"], game.Resource("hard"));
		}

		/// <summary>
		/// A consumable the player has never held has no state entry and counts as 0, so a first
		/// purchase expects 1.
		/// </summary>
		int Amount(string consumable) {
			evtedor.slapi.stateTypes.ConsumableState state;
			return game.Logic.Data.self.player.consumables.TryGetValue(consumable, out state) ? state.amount : 0;
		}
	}
}
