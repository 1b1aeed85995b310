/*
 * Integration tests that boot the whole game into its start menu and check the menu's energy
 * display, level-up news, offer purchase and hard-currency upgrade against the shared logic. Each
 * test gets its own StartedGame from the field initialiser, and xUnit calls Dispose after the
 * test, which tears that game down. The logic is resolved once, in the constructor.
 */
using System;
using System.Reflection;
using Evtedor;
using Evtedor.Gui.Controllers;
using Evtedor.SharedLogic;
using MH;
using MH.Offers;
using MH.WeaponPanel;
using Tests.Boot;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TimeProvider = Elravan.Common.TimeProvider;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The menus' energy, level-up news, special offers and upgrades, from the menu the game starts into.</summary>
	[Collection("Framework")]
	public class MenuOfferTests : IDisposable {
		readonly StartedGame game = new StartedGame();
		readonly ISharedLogic logic;

		public MenuOfferTests() {
			logic = game.Resolve<ISharedLogic>();
		}

		public void Dispose() {
			game.Dispose();
		}

		[Fact]
		public void TheMenusEnergyIsTheSharedLogicsAcrossARefillStep() {
			var energy = game.Resolve<EnergyModel>();
			var clock = game.Resolve<TimeProvider>();
			// The shared logic's own count: the stored amount with the refill since the last spend.
			var context = (evtedor.Context) logic.GetType().BaseType.GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logic);
			// Three spends take energy below the cap so the refill runs; the clock time read right
			// after counts as the moment of the spend.
			for (int i = 0; i < 3; i++) {
				logic.Commands.DebugSpendEnergy();
			}
			var bar = Field<Slider>(game.Gui.TryGet<GameInfoPanel>(), "_energySlider");
			long spent = clock.GetTime();
			long step = (long) logic.Defs.energy.onePointRefillDuration;
			// The offsets are 0, 0.5, 1.5 and 2.5 refill steps. Each one syncs the clock and runs
			// 0.05 s so the menu refreshes before it is compared with the energy module's own
			// count at that time.
			foreach (long passed in new[] { 0, step / 2, step * 3 / 2, step * 5 / 2 }) {
				clock.Sync(spent + passed);
				game.RunFor(0.05);
				int now = context.modules.energy.getCurrentAmount(clock.GetTime());
				// The status bar (its bar running to the cap) and the energy window show Amount; Play checks TotalAmount.
				Assert.Equal(now, energy.Amount);
				Assert.Equal(now + logic.Data.self.player.extraEnergy, energy.TotalAmount);
				// The fill is the base amount over the cap, checked to three decimals: 7 of 10
				// must read 0.700.
				Assert.Equal((float) now / energy.MaxEnergy, bar.normalizedValue, 3);
			}
		}

		[Fact]
		public void OneLevelUpShowsOneDialog() {
			// A completed mission gives exp equal to its energy cost; the tenth reaches level 2.
			for (int i = 0; i < 10; i++) {
				logic.Commands.ForceCompleteMission();
			}
			Assert.Equal(2, logic.Queries.GetLevel(logic.Data.self.player.exp.Value));
			game.Gui.TryGet<StartMenu>().OnNewsButton();
			game.RunFor(0.1);
			// Assert.Single fails if the one level gained produced more than one dialog.
			var dialog = Assert.Single(UnityEngine.Object.FindObjectsOfType<LevelUpDialog>());
			Assert.Equal("2", Field<Text>(dialog, "_levelLabel").text);
			Assert.Equal("+" + logic.Queries.GetLevelUpPrize(), Field<Text>(dialog, "_reward").text);
			dialog.OnOk();
			Assert.Null(game.Gui.TryGet<LevelUpDialog>());
		}

		[Fact]
		public void EnteringTheShopMakesAnOfferCurrentThatTheStatusBarShowsAndThatIsBoughtForCurrency() {
			GameStateManager.InitShopCategorySelect();
			Assert.True(game.RunUntil(() => game.Gui.TryGet<WeaponPanelSelectCategoryScreen>() != null && game.Gui.TryGet<GameInfoPanel>() != null));
			Assert.Equal("offer_starter", game.Resolve<OffersManager>().NextOfferId);
			var widget = game.Gui.TryGet<GameInfoPanel>().GetComponentInChildren<OfferInfoController>();
			Assert.True(Field<GameObject>(widget, "_offerInfo").activeSelf);
			Assert.Equal(Elravan.Locale.Locale.TryGet("offer_starter_name"), Field<Text>(widget, "_caption").text);

			widget.OnOfferClick();
			var window = game.Gui.TryGet<OfferController>();
			Assert.NotNull(window);
			// Soft is granted and the time-slow count noted before the purchase. The purchase asks
			// for confirmation through a SimpleDialog, whose yes button is pressed directly.
			logic.Commands.AddDebugResources("soft", 400);
			int timeSlow = logic.Data.self.player.consumables["time_slow"].amount;
			window.OnBuy();
			game.Gui.TryGet<SimpleDialog>()._controls._yesButton.onClick.Invoke();
			// The offer's products: 500 soft and 3 time slows, for its price of 2000 soft.
			Assert.Equal(timeSlow + 3, logic.Data.self.player.consumables["time_slow"].amount);
			Assert.Equal(500, logic.Data.self.player.resources["soft"]);
			Assert.True(logic.Data.self.player.offers.acceptedOffers["offer_starter"].bought);
		}

		[Fact]
		public void AnUpgradeBoughtForHardCurrencyIsReadyAtOnce() {
			logic.Commands.AddDebugResources("hard", 20);
			GameStateManager.InitStorage();
			Assert.True(game.RunUntil(() => game.Gui.TryGet<WeaponStoreScreen>() != null));
			game.RunFor(0.1);
			game.Gui.TryGet<WeaponStoreScreen>().UpgradeWeapon();
			var screen = game.Gui.TryGet<WeaponUpgradeScreen>();
			screen.SelectItem("crossbow_damage_1");
			screen.GetComponentInChildren<WeaponPanelCommon>().buyPanel.OnBuyHardClick();
			var part = logic.Data.self.player.ownedWeapons["crossbow_r1_standart"].upgrades["damage"];
			Assert.Equal("crossbow_damage_1", part.upgradeId);
			// Bought for hard, the part must be Ready at once with no delivery wait, and some of
			// the 20 hard must be gone.
			Assert.Equal("Ready", part.state.stateId);
			Assert.True(logic.Data.self.player.resources["hard"] < 20);
		}
	}
}
