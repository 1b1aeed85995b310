using Elravan.Locale;
using Evtedor.SharedLogic;
using MH;
using MH.Offers;
using MH.PremiumShop;
using MH.WeaponPanel;
using Tests.Boot;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The menu's armory and shop buttons, and the map's weapon requirement with its route to the upgrade, from the real start.</summary>
	[Collection("Framework")]
	public class ArmoryShopTests {
		[Fact]
		public void TheArmoryShowsThePrimaryWeaponAndLeadsOnToItsUpgradesTheCategoryMenuAndTheShop() {
			using (var game = new StartedGame()) {
				game.Gui.TryGet<StartMenu>().OnArmoryButton();
				Assert.True(game.RunUntil(() => game.Gui.TryGet<WeaponStoreScreen>() != null));
				game.RunFor(0.1);
				var store = game.Gui.TryGet<WeaponStoreScreen>();
				Assert.Equal(Locale.TryGet("weapon_name_crossbow_r1_standart"), Field<Text>(store, "_weponName").text);
				store.UpgradeWeapon();
				Assert.Equal("crossbow_r1_standart", game.Gui.TryGet<WeaponUpgradeScreen>().GetRestoreParams()[0]);
				store.ChangeWeapon();
				game.RunFor(0.1);
				game.Gui.TryGet<WeaponPanelSelectCategoryScreen>().OnPurchaseClick();
				Assert.NotNull(game.Gui.TryGet<PremiumShopScreen>());
			}
		}

		[Fact]
		public void TheShopOpensTheCategoryMenuAndMakesTheShopsOfferCurrent() {
			using (var game = new StartedGame()) {
				game.Gui.TryGet<StartMenu>().OnShopButton();
				Assert.True(game.RunUntil(() => game.Gui.TryGet<WeaponPanelSelectCategoryScreen>() != null));
				Assert.Equal("offer_starter", game.Resolve<OffersManager>().NextOfferId);
			}
		}

		/// <summary>The upgrade is bought and its delivery sped up with no exception, the crossbow's model (bundle content, the location's test data) in the screen's viewer.</summary>
		[Fact]
		public void TheBossListsItsDamageRequirementAndOffersTheFirstDamageUpgrade() {
			using (var game = new StartedGame()) {
				Tests.Gameplay.LocationScene.Register();
				var exceptions = new System.Collections.Generic.List<string>();
				Application.logMessageReceived += (text, stack, type) => {
					if (type == LogType.Exception) exceptions.Add(text + stack);
				};
				var logic = game.Resolve<ISharedLogic>();
				OpenMapAtTheBoss(game);
				var restrictions = Field<RestrictionController>(game.Gui.TryGet<GlobalMapController>(), "_restrictionController");
				var item = Assert.Single(restrictions.Restrictions);
				Assert.Equal("damage", item.ParamName);
				Assert.True(item.IsHard);
				restrictions.OnRestrictionItemClick(item);
				Field<Button>(restrictions, "_upgradeBtn").onClick.Invoke();
				var upgrades = game.Gui.TryGet<WeaponUpgradeScreen>();
				Assert.Equal(new object[] { "crossbow_r1_standart", "S1_boss1", "damage" }, upgrades.GetRestoreParams());
				// The damage upgrade offered is the first, which meets the requirement.
				// The viewer loads the crossbow's model.
				game.RunFor(0.1);
				var panel = upgrades.GetComponentInChildren<WeaponPanelCommon>();
				panel.buyPanel.OnBuySoftClick();
				var damage = logic.Data.self.player.ownedWeapons["crossbow_r1_standart"].upgrades["damage"];
				Assert.Equal("crossbow_damage_1", damage.upgradeId);
				// Its delivery sped up for hard.
				logic.Commands.AddDebugResources("hard", 20);
				panel.deliveryPanel.SpeedUpClick();
				Assert.Equal("Ready", damage.state.stateId);
				game.RunFor(0.1);
				Assert.Empty(exceptions);
			}
		}
	}
}
