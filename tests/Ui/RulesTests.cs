/*
 * Checks single rules through the container's tools and lone widgets rather than whole screens:
 * the currency check behind a purchase, a mission restriction's level, a delivery timer's
 * countdown and an offer's prices. Each test gets a fresh UiGame, whose construction stops the
 * previous test's started game.
 */
using System.Collections.Generic;
using Evtedor.Models;
using MH;
using MH.PremiumShop;
using MH.WeaponPanel;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The rules the menu jobs rest on: the resource check before a purchase, delivery timers and offer discounts.</summary>
	[Collection("Framework")]
	public class RulesTests {
		/// <summary>
		/// Built anew for each test, as xUnit makes one class instance per test.
		/// </summary>
		readonly UiGame game = new UiGame();

		/// <summary>A component on a blank prefab copy, with blank art in its unset fields, as a screen's prefab would give it.</summary>
		static T Widget<T>() where T : Component {
			// The prefab path is Gui/Test plus the type's name, so Widget<OfferPanel> loads
			// Gui/TestOfferPanel; each call leaves a new copy in the scene.
			var copy = (GameObject) Object.Instantiate(Resources.Load<GameObject>("Gui/Test" + typeof(T).Name));
			return copy.GetComponent<T>();
		}

		[Fact]
		public void APurchaseGoesOnOnlyWithEnoughOfItsCurrencyElseTheBankOpens() {
			var tool = ContainerHolder.Container.Resolve<SpendResourcesTool>();
			int soft = game.Resource("soft");
			var results = new List<bool>();
			tool.CheckResource(soft, "soft", (enough, currency) => results.Add(enough));
			Assert.Null(game.Gui.TryGet<PremiumShopScreen>());
			// One soft but one hard more than the player holds: the hard part cannot be met, so
			// the callback must report false and the bank must open.
			tool.CheckResource(PlayerResources.Create(new Dictionary<string, int> { { "soft", 1 }, { "hard", game.Resource("hard") + 1 } }), "soft",
				(enough, currency) => results.Add(enough));
			Assert.Equal(new[] { true, false }, results);
			Assert.NotNull(game.Gui.TryGet<PremiumShopScreen>());
		}

		[Fact]
		public void ARestrictionIsUnmetBelowTheMissionMinimumPartlyMetBelowItsMaximumAndMetFromIt() {
			var restriction = Widget<MissionRestricionController>();
			restriction._missionDef = game.Logic.Defs.missions["S1_m3"];
			var crossbow = new MH.WeaponSystem.WeaponPreset(game.Logic.Defs.weapons["crossbow_r1_standart"], "crossbow_r1_standart");
			double damage = crossbow.GetValue("damage");
			// With the crossbow's damage d, a minimum of d+1 gives 0, a minimum of d-1 under a
			// maximum of d+10 gives 1, and a maximum of exactly d gives 2, so reaching the maximum
			// counts as met.
			Assert.Equal(0, restriction.GetWeaponRestrictionLevel(crossbow, "damage", damage + 1, damage + 10));
			Assert.Equal(1, restriction.GetWeaponRestrictionLevel(crossbow, "damage", damage - 1, damage + 10));
			Assert.Equal(2, restriction.GetWeaponRestrictionLevel(crossbow, "damage", damage - 10, damage));
		}

		[Fact]
		public void ADeliveryTimerCountsDownToItsEndAndThenHides() {
			var timer = Widget<DeliveryTimerPanel>();
			timer.Init();
			timer.SetupTime(60000);
			timer.SetupEndTime(game.Time.GetTime() + 90000);
			Host.RunFrame();
			Assert.True(timer.gameObject.activeSelf);
			Assert.NotEqual(string.Empty, Field<Text>(timer, "_timer").text);
			// An end time already past must hide the panel on the next frame.
			timer.SetupEndTime(game.Time.GetTime() - 1);
			Host.RunFrame();
			Assert.False(timer.gameObject.activeSelf);
		}

		[Fact]
		public void AnOfferShowsItsPriceThePriceBeforeTheDiscountAndTheDiscount() {
			var panel = Widget<OfferPanel>();
			panel.SetData(new Dictionary<string, int> { { "hard", 80 } }, new Dictionary<string, int> { { "hard", 20 } }, null);
			Assert.Equal("80", Field<Text>(panel, "_price").text);
			// The old price is price plus discount, 80+20=100, and 20 of 100 shows as 20%.
			Assert.Equal("100", Field<Text>(panel, "_oldPrice").text);
			Assert.Equal("20%", Field<Text>(panel, "_discount").text);
		}
	}
}
