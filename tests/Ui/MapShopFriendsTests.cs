/*
 * UI tests that show one screen at a time on a fresh UiGame, drive it through its public handlers
 * and check the result in the shared logic's data or in private widget fields. xUnit builds a new
 * instance of the class for each test, so every test gets its own game. The Framework collection
 * keeps these tests from running in parallel with the others in that collection. The static Field
 * helper and OpenMapAtTheBoss are imported by the other UI test classes through using static.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Evtedor;
using Evtedor.Models;
using MH;
using MH.Achievements;
using MH.PremiumShop;
using MH.WeaponPanel;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Tests.Ui {
	/// <summary>The menus' jobs around the global map, the weapon shop and upgrades, the level-up dialog, options and friends.</summary>
	[Collection("Framework")]
	public class MapShopFriendsTests {
		readonly UiGame game = new UiGame();

		/// <summary>
		/// Reads a private instance field by name. It starts at the owner's runtime type and steps
		/// to each base type until one declares the field, because GetField with NonPublic does not
		/// return private fields declared on a base class. The value is cast to T, so asking for
		/// the wrong type throws InvalidCastException.
		/// </summary>
		internal static T Field<T>(object owner, string name) {
			// A private field of a base class is found on that class.
			for (var type = owner.GetType(); ; type = type.BaseType) {
				var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				if (field != null) {
					return (T) field.GetValue(owner);
				}
			}
		}

		/// <summary>The campaign played up to region_a's boss, and the map opened from the menu.</summary>
		internal static void OpenMapAtTheBoss(Tests.Boot.StartedGame game) {
			var logic = game.Resolve<Evtedor.SharedLogic.ISharedLogic>();
			// Each pass force-starts region_a's current campaign mission, completes it and
			// advances with NextMission, so two passes move the campaign on by two missions.
			for (int i = 0; i < 2; i++) {
				logic.Commands.ForceBeginMission("Campaign", "region_a");
				logic.Commands.ForceCompleteMission();
				logic.Commands.NextMission(0);
			}
			// The Go button opens the map, and 0.1 s of running lets it build before callers read
			// its controllers.
			game.Gui.TryGet<StartMenu>().OnGoButton();
			game.RunFor(0.1);
		}

		[Fact]
		public void TheShopCategoryMenuOpensTheBankWithArtifactsAndTheOffersShop() {
			var menu = game.Show<WeaponPanelSelectCategoryScreen>(DisplayMode.MenuLayer);
			menu.OnArtifactsClick();
			Assert.NotNull(game.Gui.TryGet<PremiumShopScreen>());
			menu.OnOffersClick();
			Assert.NotNull(game.Gui.TryGet<MH.PacksShop.OffersShopScreen>());
		}

		[Fact]
		public void TheArmoryShowsThePrimaryWeaponAndOpensItsUpgrades() {
			var store = game.Show<WeaponStoreScreen>(DisplayMode.MenuLayer);
			Assert.Equal(Elravan.Locale.Locale.TryGet("weapon_name_crossbow_r1_standart"), Field<Text>(store, "_weponName").text);
			store.UpgradeWeapon();
			var upgrades = game.Gui.TryGet<WeaponUpgradeScreen>();
			Assert.NotNull(upgrades);
			store.ChangeWeapon();
			Assert.NotNull(game.Gui.TryGet<WeaponPanelSelectCategoryScreen>());
		}

		[Fact]
		public void ACategoryButtonOpensTheShopOnItsWeaponsWhichBuysTheSelectedOneForSoft() {
			var menu = game.Show<WeaponPanelSelectCategoryScreen>(DisplayMode.MenuLayer);
			// The buttons are compared as sorted strings, so their order in the hierarchy doesn't
			// matter, and Distinct counts several weapons of one type once. Each filter's enum
			// name must spell its weapon type exactly.
			var buttons = menu.GetComponentsInChildren<WeaponPanelStarter>();
			// One button for each weapon category of the definitions.
			Assert.Equal(game.Logic.Defs.weapons.Values.Select(w => w.weaponType).Distinct().OrderBy(t => t),
				buttons.Select(b => Field<ShopFilter>(b, "_filter").ToString()).OrderBy(t => t));
			buttons.Single(b => Field<ShopFilter>(b, "_filter") == ShopFilter.Firearm).OnClick();
			var shop = game.Gui.TryGet<WeaponShopScreen>();
			var panel = shop.GetComponentInChildren<WeaponPanelCommon>();
			// The active-item card is also a WeaponPanelListItem and is left out, so only the
			// list's weapon cards are counted against the filter's keys.
			var cards = panel.weaponList.GetComponentsInChildren<WeaponPanelListItem>().Where(c => !(c is WeaponPanelActiveItem));
			Assert.Equal(ShopUtils.GetFilterKeys(game.Logic, ShopFilter.Firearm).Count, cards.Count());
			// A selection snaps the list to its card, which then shows as the shop's weapon.
			foreach (var weapon in new[] { "shotgun_r2_premium", "rifle_r1" }) {
				shop.SelectItem(weapon);
				// Forty frames let the list settle before the name is read. The loop ends with
				// rifle_r1 selected, which is the weapon the soft purchase below buys.
				Host.RunFrames(40);
				Assert.Equal(Elravan.Locale.Locale.TryGet("weapon_name_" + weapon), panel.weaponNameText.text);
			}
			int soft = game.Resource("soft");
			panel.buyPanel.OnBuySoftClick();
			Assert.True(game.Logic.Data.self.player.ownedWeapons.ContainsKey("rifle_r1"));
			Assert.Equal(soft - game.Logic.Defs.weapons["rifle_r1"].shopPrice["soft"], game.Resource("soft"));
		}

		[Fact]
		public void EquipMakesTheSelectedOwnedWeaponPrimary() {
			game.Logic.Commands.AddDebugResources("hard", 100);
			game.Logic.Commands.BuyWeapon("rifle_r1", "soft");
			game.Logic.Commands.FinishDeliveringWeapon("rifle_r1", true);
			var shop = game.Show<WeaponShopScreen>(DisplayMode.Screen);
			// The rifle is preselected, so Equip acts on it and must replace the crossbow as
			// primary.
			shop.Init(new List<string> { "crossbow_r1_standart", "rifle_r1" }, false, "rifle_r1");
			shop.GetComponentInChildren<WeaponPanelCommon>().equipPanel.OnEquipClick();
			Assert.Equal("rifle_r1", game.Logic.Data.self.player.primaryWeaponId);
		}

		/// <summary>The crossbow's damage bought up to its top level (2) shows level 2, a level that exists.</summary>
		[Fact]
		public void AFullyUpgradedPartShowsItsTopLevel() {
			// Each damage level is bought for soft and its delivery finished before the next, so
			// level 2 is bought on top of an owned level 1.
			game.Logic.Commands.AddDebugResources("soft", 600);
			game.Logic.Commands.AddDebugResources("hard", 100);
			foreach (var upgrade in new[] { "crossbow_damage_1", "crossbow_damage_2" }) {
				game.Logic.Commands.BuyWeaponUpgrade("crossbow_r1_standart", upgrade, "soft");
				game.Logic.Commands.FinishDeliveringUpgrade("crossbow_r1_standart", upgrade, true);
			}
			var upgrades = game.Show<WeaponUpgradeScreen>(DisplayMode.Popup);
			upgrades.Init("crossbow_r1_standart");
			// Single requires exactly one damage row in the screen's private list.
			var damage = Field<List<MH.WeaponPanel.Data.WeaponUpgradeItemData>>(upgrades, "_data").Single(row => row.Type == "damage");
			Assert.Equal(Elravan.Locale.Locale.TryGet("weapon_shop_level", "2"), damage.InfoText);
		}

		[Fact]
		public void TheBossBriefingLetsOnlyTheCurrentBossStart() {
			bool started = false;
			var briefing = game.Gui.Show<BossesController>(DisplayMode.Screen);
			briefing.Init("S1_boss1", "region_a", () => started = true);
			// One frame runs the briefing's Start; after it the start button must show and the
			// locker text must not.
			Host.RunFrame();
			Assert.True(Field<Button>(briefing, "_startButton").gameObject.activeSelf);
			Assert.False(Field<Text>(briefing, "_lockerText").gameObject.activeSelf);
			briefing.StartBattle();
			Assert.True(started);
		}
	
		GlobalMapController OpenMap() {
			var map = game.Show<GlobalMapController>(DisplayMode.PopUp);
			map.Init();
			Host.RunFrames(3);
			return map;
		}

		[Fact]
		public void TheGlobalMapSelectsTheRegionsMissionAndShowsTheNextRegionLocked() {
			var map = OpenMap();
			// The map's pages are keyed by region id; on a fresh game, region_a's page selects
			// S1_tutor2.
			var page = Field<Dictionary<string, RegionController>>(map, "_regions")["region_a"];
			Assert.Equal("S1_tutor2", page.SelectedMissionId);
			Assert.Equal(Elravan.Locale.Locale.TryGet("region_a_name"), Field<Text>(map, "_regionName").text);
			Assert.True(Field<MissionInfoController>(map, "_missionInfoController").gameObject.activeSelf);
			Assert.True(Field<Button>(map, "_playBtn").gameObject.activeInHierarchy);
			map.NextRegion();
			Assert.Equal(Elravan.Locale.Locale.TryGet("region_b_name"), Field<Text>(map, "_regionName").text);
			Assert.False(Field<MissionInfoController>(map, "_missionInfoController").gameObject.activeSelf);
			// Play lies in the hidden mission panel: a locked page has none.
			Assert.False(Field<Button>(map, "_playBtn").gameObject.activeInHierarchy);
		}

		[Fact]
		public void PlayBeginsTheSelectedMissionOnlyWithEnoughEnergy() {
			// The energy model is refreshed and then emptied, so the first Play click must open
			// the energy screen and leave the state on the global map.
			var energy = ContainerHolder.Container.Resolve<EnergyModel>();
			energy.UpdateData();
			energy.SpendAllEnergy();
			var map = OpenMap();
			Field<Button>(map, "_playBtn").onClick.Invoke();
			Assert.NotNull(game.Gui.TryGet<EnergyScreen>());
			Assert.Equal(GameState.GlobalMap, GameStateManager.GameState);
			game.Logic.Commands.AddDebugResources("hard", 100);
			game.Logic.Commands.BuyFullEnergy();
			Field<Button>(map, "_playBtn").onClick.Invoke();
			// The mission's intro story plays first.
			Assert.Equal(GameState.Episode, GameStateManager.GameState);
			// For instance, a cap of 30 and a cost of 5 must leave 25.
			Assert.Equal(energy.MaxEnergy - game.Logic.Defs.missions["S1_tutor2"].energyCost, game.Logic.Data.self.player.energy.amount);
			// The story's load runs to its end, which lets the next location load start (as a later test's game needs).
			Host.RunFrames(300);
		}
	
		[Fact]
		public void TheOptionsSlidersSetAndSaveTheVolumesAndTheTouchSensitivity() {
			game.Gui.TryGet<StartMenu>().OnOptionsButton();
			Host.RunFrame();
			var settings = game.Gui.TryGet<OptionsDialog>().GetComponentInChildren<Settings>();
			// Setting Slider.value fires onValueChanged, so each assignment runs the settings
			// handlers. Each value is then checked both live and in PlayerPrefs; 0.25, 0.5 and
			// 0.75 are exact floats, so plain equality holds.
			Field<Slider>(settings, "_soundSlider").value = 0.25f;
			Field<Slider>(settings, "_musicSlider").value = 0.5f;
			Field<Slider>(settings, "_sensitivitySlider").value = 0.75f;
			Assert.Equal(0.25f, MasterAudio.MasterVolumeLevel);
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("MasterVolumeLevel"));
			Assert.Equal(0.5f, MasterAudio.PlaylistMasterVolume);
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("PlaylistMasterVolume"));
			Assert.Equal(0.75f, ContainerHolder.Container.Resolve<GameInput>().TouchSensivityY);
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("TouchSensivity"));
		}

		[Fact]
		public void TheFriendsScreenShowsGiftsAndWishesAndRefusesAGiftWithNoneLeft() {
			var friends = game.Show<FriendsController>(DisplayMode.PopUp);
			friends.Init(FriendsController.FriendsControllerMode.GiftsExchange);
			Assert.True(Field<GameObject>(friends, "_giftPanel").activeSelf);
			Assert.False(Field<GameObject>(friends, "_helpPanel").activeSelf);
			Assert.NotNull(game.Gui.TryGet<GameInfoPanel>());

			// A row as the list makes it for a friend the server reported.
			var row = ((GameObject) Object.Instantiate(Field<GameObject>(friends, "_friendPresentItem"))).GetComponent<FriendItemController>();
			row.Init(new Evtedor.Social.PlayerGameData { UserId = "u2", Name = "Friend", LastMissionId = "S1_m3" }, FriendsController.FriendsControllerMode.GiftsExchange);
			// Each gift goes to an id built from the current count, so counts 3, 2, 1 give u13,
			// u12, u11. The loop relies on each SendGift lowering the count.
			while (game.Logic.Data.self.giftCount > 0) {
				game.Logic.Commands.SendGift("u" + (10 + game.Logic.Data.self.giftCount), "gift_energy");
			}
			// With no gifts left, sending from the row must open a SimpleDialog.
			row.SendOneEnergy();
			Assert.NotNull(game.Gui.TryGet<Evtedor.Gui.Controllers.SimpleDialog>());
		}
	}
}
