/*
 * Builds the end-of-mission results screen. On Start it chooses the win or lose layout from the
 * mission state and shows the description and the monster reward. It then fills two item lists
 * from the mission reward, or from the fail reward on a loss. _missionRewardCollection shows the
 * defined reward by itself, while _revenue shows the total including soft currency earned from
 * monsters. NextLevel, RestartLevel and Exit navigate through the MissionModel found in the scene,
 * and ToggleButtons locks or unlocks both button sets.
 */
using System.Collections.Generic;
using MH;
using Elravan.Common.Extensions;
using Elravan.Gui;
using Elravan.SharedLogic;
using Elravan.Locale;
using Evtedor.SharedLogic;

using evtedor.slapi.defTypes;

using UnityDI;
using UnityEngine;
using Evtedor.Mellano;
using UnityEngine.UI;

namespace MH
{
	public class MissionResultsScreen : GuiController {

		[Dependency]
		private MissionLogic _mission;

		[Dependency]
		private GameInput _gameInput;

		[Dependency]
		private ISharedLogic _sharedLogic;

		[SerializeField]
		private Text _missionState;

		[SerializeField]
		private Text _description;

		[SerializeField]
		private Transform _missionRewardCollection;

		[SerializeField]
		private GameObject _missionRewardItem;

		[SerializeField]
		private Text _rewardForMonsters;

		[SerializeField]
		private Text _energyCost;

		[SerializeField]
		private Transform _revenue;

		[SerializeField]
		private GameObject _revenueItem;

		[SerializeField]
		private Text _noRevenue;

		[SerializeField]
		private GameObject _winButtonsGO;

		[SerializeField]
		private GameObject _loseButtonsGO;

		private MissionModel _missionModel;

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			
			// The navigation methods below all call into this instance, so a MissionModel must be
			// present in the scene when the screen starts.
			_missionModel = FindObjectOfType<MissionModel>();

			_description.text = Locale.TryGet(_mission.Description);

			int earnedReward = _mission.EarnedReward;
			_rewardForMonsters.text = earnedReward.ToString();

			// Only the reward collection is cleared here; the later child-count checks read
			// whatever each container holds after UpdateReward.
			_missionRewardCollection.ClearChildren();
			
			// Defeat and Failed share the lose layout, and every other state is shown as a win.
			if (_mission.State == MissionState.Defeat || _mission.State == MissionState.Failed)
			{
				// The state text key is "mission_" followed by the fail reason.
				_missionState.text = Locale.TryGet("mission_" + _mission.FailReason);
				_missionState.color = Color.red;

				_energyCost.text = _mission.CurrentMissionDef.energyCost.ToString();

				UpdateReward(_mission.CurrentMissionDef.failReward, earnedReward);

				// If nothing with a positive value went into _revenue, the no-revenue label is
				// shown instead.
				if (_revenue.childCount == 0)
				{
					_noRevenue.gameObject.SetActive(true);
				}

				// When the fail reward adds no items, a single soft entry with value 0 is added so
				// the reward list is never blank.
				if (_missionRewardCollection.childCount == 0)
				{
					var item = Instantiate(_missionRewardItem) as GameObject;
					item.transform.SetParent(_missionRewardCollection, false);
					item.GetComponent<MissionRevenueController>().Init(0, "soft", 1f, false);
				}

				_winButtonsGO.SetActive(false);
				_loseButtonsGO.SetActive(true);
			}
			else
			{
				_missionState.text = Locale.TryGet("mission_win");
				UpdateReward(_mission.CurrentMissionDef.reward, earnedReward);
				_winButtonsGO.SetActive(true);
				_loseButtonsGO.SetActive(false);
			}
		}

		private void UpdateReward(RewardValue reward, int earnedReward)
		{
			// With no reward definition, only the monster earnings are shown, only in _revenue,
			// and only when they are positive.
			if (reward == null)
			{
				if (earnedReward > 0)
				{
					var resources = new Dictionary<string, int>();
					resources.Add("soft", earnedReward);
					FillRevenue(resources, _revenueItem, _revenue, 1.5f);
				}
				return;
			}

			if (reward.resources != null)
			{
				var resources = reward.resources;
				FillRevenue(resources, _missionRewardItem, _missionRewardCollection);

				// Copying keeps the added monster earnings out of the definition's own dictionary.
				// For example, resources soft = 50 with 30 earned shows 50 in the reward list and
				// 80 in revenue.
				var resources1 = new Dictionary<string, int>(resources);
				if (!resources1.ContainsKey("soft"))
				{
					resources1.Add("soft", earnedReward);
				}
				else
				{
					resources1["soft"] += earnedReward;
				}
				FillRevenue(resources1, _revenueItem, _revenue, 1.5f);
			}
			else
			{
				// When the reward defines no resources, the monster earnings still appear alone in
				// _revenue if they are positive.
				if (earnedReward > 0)
				{
					var resources = new Dictionary<string, int>();
					resources.Add("soft", earnedReward);
					FillRevenue(resources, _revenueItem, _revenue, 1.5f);
				}
			}

			// Consumables go unchanged into both lists, because monster earnings only add to soft.
			if (reward.consumables != null)
			{
				var resources = reward.consumables;
				FillRevenue(resources, _missionRewardItem, _missionRewardCollection);
				FillRevenue(resources, _revenueItem, _revenue, 1.5f);
			}

			// The weapon gets one item per list, at scale 1 in the reward list and 1.5 in revenue.
			if (reward.weaponId != null)
			{
				var weaponId = reward.weaponId;
				var item = Instantiate(_missionRewardItem) as GameObject;
				item.transform.SetParent(_missionRewardCollection, false);
				item.GetComponent<MissionRevenueController>().Init(1, weaponId, 1f, true);

				item = Instantiate(_revenueItem) as GameObject;
				item.transform.SetParent(_revenue, false);
				item.GetComponent<MissionRevenueController>().Init(1, weaponId, 1.5f, true);
			}
		}

		private void FillRevenue(Dictionary<string, int> resources, GameObject item, Transform collection, float scaleCoef = 1f)
		{
			// Only positive values produce an item, and since the keys are dictionary keys each
			// resource yields at most one item per call.
			foreach (var resource in resources)
			{
				if (resource.Value > 0)
				{
					var obj = Instantiate(item) as GameObject;
					obj.transform.SetParent(collection, false);
					obj.GetComponent<MissionRevenueController>().Init(resource.Value, resource.Key, scaleCoef, false);
				}
			}
		}

		/// <summary>
		/// Both button sets are changed whichever one is currently shown.
		/// </summary>
		public void ToggleButtons(bool isEnable)
		{
			foreach (var button in _winButtonsGO.GetComponentsInChildren<Button>())
			{
				button.interactable = isEnable;
			}

			foreach (var button in _loseButtonsGO.GetComponentsInChildren<Button>())
			{
				button.interactable = isEnable;
			}
		}

		public void NextLevel()
		{
			// An outro episode is used only when the mission names one and the story lookup
			// returns non-null; every other case goes to the global map.
			if (_mission.CurrentMissionDef.missionOutroId != null)
			{
				var outro = _sharedLogic.Defs.stories[_mission.CurrentMissionDef.missionOutroId];
				if (outro != null)
				{
					_missionModel.GoToEpisode(outro);
				}
				else
				{
					_missionModel.GoToGlobalMap();
				}
			}
			else
			{
				_missionModel.GoToGlobalMap();
			}
		}

		public void RestartLevel()
		{
	        _missionModel.RestartLevel();
		}

		public void Exit()
		{
			_missionModel.GoToMainMenu();
		}

		public override bool OnAndroidBackButton()
		{
			return true;
		}
	}
}
