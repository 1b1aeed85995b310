/*
 * Builds the mission intro panel. On Start it injects dependencies and sets the mission
 * description. It then fills the revenue container with one item per positive resource and
 * consumable in the mission reward, plus one for a reward weapon. CloseIntro hands off to the
 * Intro component, then enables game input, starts the mission timer, fires the StartMission
 * trigger and clears the GUI history.
 */
using MH;
using Elravan.Common.Extensions;
using Elravan.Gui;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using Evtedor.UnityLogic;
using UiData;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;

namespace MH
{
	public class IntroWindow : GuiController
	{
		[Dependency]
		private MissionLogic _mission;

		[Dependency]
		private GameInput _gameInput;

		[Dependency]
		private MH.Trigger.TriggerManager _triggerManager;

		[Dependency]
		private Evtedor.Gui.GuiManager _guiManager;

		[SerializeField]
		private Text _description;

		[SerializeField]
		private Transform _revenue;

		[SerializeField]
		private GameObject _revenueItem;

		private void Start()
		{
			// BuildUp must run before any field marked Dependency is read, since _mission and the
			// rest are unset until then.
			ContainerHolder.Container.BuildUp(this);

			_description.text = Elravan.Locale.Locale.TryGet(_mission.Description);

			if (_mission.CurrentMissionDef.reward.resources != null)
			{
				foreach (var resource in _mission.CurrentMissionDef.reward.resources)
				{
					// Zero or negative amounts get no item, so a reward entry such as soft = 0
					// adds nothing to the panel.
					if (resource.Value > 0)
					{
						var item = Instantiate(_revenueItem) as GameObject;
						item.transform.SetParent(_revenue, false);
						item.GetComponent<MissionRevenueController>().Init(resource.Value, resource.Key, 1.5f, false);
					}
				}
			}

			if (_mission.CurrentMissionDef.reward.consumables != null)
			{
				foreach (var resource in _mission.CurrentMissionDef.reward.consumables)
				{
					if (resource.Value > 0)
					{
						var item = Instantiate(_revenueItem) as GameObject;
						item.transform.SetParent(_revenue, false);
						item.GetComponent<MissionRevenueController>().Init(resource.Value, resource.Key, 1.5f, false);
					}
				}
			}

			if (_mission.CurrentMissionDef.reward.weaponId != null)
			{
				var item = Instantiate(_revenueItem) as GameObject;
				item.transform.SetParent(_revenue, false);
				// A weapon is always shown with a count of 1, and it is the only item passed true
				// as the last Init argument.
				item.GetComponent<MissionRevenueController>().Init(1, _mission.CurrentMissionDef.reward.weaponId, 1.5f, true);
			}
		}

		public void CloseIntro()
		{
			GetComponent<Intro>().CloseIntro();
			_gameInput.Enabled = true;
			_mission.StartTimer();
			_triggerManager.Trigger("StartMission");
			_guiManager.ClearHistory();
		}

		public override bool OnAndroidBackButton()
		{
			return true;
		}
	}
}
