using System.Collections.Generic;
using MH;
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
				// A new game remembers no region or mission type from another test's map.
				ForgetMapSelection();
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
	}
}
