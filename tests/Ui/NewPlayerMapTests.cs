using System.Collections.Generic;
using Evtedor.SharedLogic;
using MH;
using MH.WeaponPanel;
using Tests.Boot;
using Tests.Gameplay;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;
using static Tests.Ui.MapShopFriendsTests;

namespace Tests.Ui {
	/// <summary>The global map of a new player, from the menu of the real start.</summary>
	[Collection("Framework")]
	public class NewPlayerMapTests {
		/// <summary>
		/// Go opens the map on region_a, which offers the contract and collective missions beside
		/// the campaign, each on its own slot; the hostage contract, picked and played, loads into
		/// its intro and its hunt begins.
		/// </summary>
		[Fact]
		public void TheMapOffersTheContractAndCollectiveMissionsAndTheHostageMissionPlaysFromIt() {
			using (var h = new Hunt()) {
				h.Gui.TryGet<StartMenu>().OnGoButton();
				var map = h.Gui.TryGet<GlobalMapController>();
				Host.RunFrames(3);
				var missions = Field<Dictionary<string, MissionItemController>>(Field<Dictionary<string, RegionController>>(map, "_regions")["region_a"], "_missions");
				Assert.Equal(new[] { "S1_collective", "S1_contract_a", "S1_contract_b", "S1_tutor2" }, new SortedSet<string>(missions.Keys));

				missions["S1_contract_b"].OnClick();
				Field<Button>(map, "_playBtn").onClick.Invoke();
				h.WaitForIntro();
				Assert.Equal("S1_contract_b", h.Logic.Data.self.currentMissionId);
				h.CloseIntro();
				Assert.Equal(MissionState.InProgress, h.Mission.State);
			}
		}

		/// <summary>
		/// Play on the region's boss with the damage-10 crossbow (below the boss's minimum of 12)
		/// opens the popup of its requirement, whose Improve opens the weapon's upgrades; with the
		/// first damage upgrade delivered (damage 12, below the maximum of 15) Play warns, and the
		/// warning's start begins the boss briefing.
		/// </summary>
		[Fact]
		public void PlayOnTheBossBelowItsDamageListsTheRequirementWhoseImproveUpgradesAndAWarningStartsTheBriefing() {
			using (var game = new StartedGame()) {
				var logic = game.Resolve<ISharedLogic>();
				OpenMapAtTheBoss(game);
				Field<Button>(game.Gui.TryGet<GlobalMapController>(), "_playBtn").onClick.Invoke();
				var popup = game.Gui.TryGet<RestrictionsScreen>();
				var item = Assert.Single(Field<List<MissionRestricionController>>(popup, "_restrictions"));
				Assert.Equal("Damage <color=#FF0000>12</color>", item.RestrictionText);
				popup.OnImproveBtn();
				var upgrades = game.Gui.TryGet<WeaponUpgradeScreen>();
				Assert.Equal(new object[] { "crossbow_r1_standart", "S1_boss1", "damage" }, upgrades.GetRestoreParams());
				upgrades.GetComponentInChildren<WeaponPanelCommon>().buyPanel.OnBuySoftClick();
				// Its delivery finished (for an ad), the crossbow deals 12.
				logic.Commands.FinishDeliveringUpgradeByAd("crossbow_r1_standart", "crossbow_damage_1");
				upgrades.Close();
				// Back to the menu, and on to the map again.
				game.Gui.TryGet<GlobalMapController>().Close();
				game.RunFor(0.1);
				game.Gui.TryGet<StartMenu>().OnGoButton();
				game.RunFor(0.1);
				Field<Button>(game.Gui.TryGet<GlobalMapController>(), "_playBtn").onClick.Invoke();
				game.Gui.TryGet<RestrictionsScreen>().OnActionBtn();
				Assert.NotNull(game.Gui.TryGet<BossesController>());
			}
		}
	}
}
