/*
 * Runs the in-mission boost bar. The list shows only unlocked consumables of type InHunt, hides
 * extra_vision when the primary weapon has no elf_vision_time, and marks entries already used this
 * mission. Clicking an owned, unused boost records it in mission stats, starts its camera or
 * vision effect, spends it through the shared logic and fires the UseConsumable trigger. Clicking
 * a boost with none left pauses the game and opens the in-game shop.
 */
using MH.Achievements;
using MH.Trigger;
using evtedor.slapi.stateTypes;
using Evtedor.Gui;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityDI;

namespace MH {

	public class ConsumableModelIngame : ConsumableModelBase {

		private const string CONSUMABLE_TAG_PREFIX = "Consumable_";

		[Dependency]
		private GuiManager _guiManager;
		[Dependency]
		private GamePause _gamePause;
		[Dependency]
		private MissionAchievementManager _missionAchievementManager;
		[Dependency]
		private TriggerManager _triggerManager;
		[Dependency]
		private MissionEventManager _missionEventManager;
		[Dependency]
		private MissionLogic _missionLogic;

		private PowerUpCamera _powerUpCamera;
		
		private bool _wasPaused;

		protected override void Start() {
			base.Start();
			ContainerHolder.Container.BuildUp(this);
			// Found after base.Start has already built the list, so it is first needed only when a
			// boost is activated.
			_powerUpCamera = UnityEngine.Object.FindObjectOfType<PowerUpCamera>();
		}

		protected override System.Collections.Generic.IEnumerable<ConsumableItem> GetConsumablesList() {
			var consumables = SharedLogic.Data.GetPlayer().consumables;
			var selectedWeaponName = SharedLogic.Data.GetPlayer().primaryWeaponId;
			// A weapon whose elf_vision_time parameter is 0 leaves supportsSlowMo false, which
			// drops extra_vision from the list.
			var supportsSlowMo = SharedLogic.Queries.GetWeaponParameter(selectedWeaponName, "elf_vision_time") > 0;

			foreach( var consumableItem in consumables) {
				if (SharedLogic.Queries.IsConsumableLocked(consumableItem.Key)) {
					continue;
				}

				var def = SharedLogic.Defs.consumables[consumableItem.Key];

				if (def.type != "InHunt") {
					continue;
				}

				if (!supportsSlowMo && consumableItem.Key == "extra_vision") {
					continue;
				}

				var item = InstantiateItem();
				item.tag = CONSUMABLE_TAG_PREFIX + consumableItem.Key;

				item.InitFromDef(consumableItem.Key, SharedLogic);

				// Restores the red used tint on rebuild for boosts already spent in this mission.
				for(int i = 0; i != SharedLogic.Data.self.currentMissionState.usedConsumables.Length; ++i) {
					if(SharedLogic.Data.self.currentMissionState.usedConsumables[i] == consumableItem.Key) {
						item.Active = true;
					}
				}
			}
			// OrderBy is stable, so entries with equal OrderInUI keep the dictionary's enumeration
			// order.
			Items = Items.OrderBy(ctx=>ctx.OrderInUI).ToList();
			return Items;
		}

		public override void ActivateConsumable(ConsumableItem item) {
			if (SharedLogic.Queries.IsConsumableAlreadyUsed(item.Id)) {
				UnityEngine.Debug.Log("Consumable already used");
				return;
			}

			if (item.Amount > 0) {

				// An id outside the switch keeps the mask at None, which is still passed to both
				// stat managers.
				MissionStatsMask consumableUsedMask = MissionStatsMask.None;
				switch(item.Id) {
				case "damage_boost":
					consumableUsedMask = MissionStatsMask.UsedDamageBoost;
					_powerUpCamera.OnDamageUpUsed();
				break;
				case "extra_vision":
					consumableUsedMask = MissionStatsMask.UsedExtraVision;
					UnityEngine.Object.FindObjectOfType<ElfVisionModel>().OnExtraVisionUsed();
				break;
				case "save_progress":
					consumableUsedMask = MissionStatsMask.UsedSaveProgress;
				break;
				case "time_slow":
					consumableUsedMask = MissionStatsMask.UsedTimeSlow;
					_powerUpCamera.OnTimeSlowUsed();
					_missionLogic.SetSlowUsed();
				break;
				}

				_missionAchievementManager.SetMissionStat(consumableUsedMask);
				_missionEventManager.SetMissionStat(consumableUsedMask);

				// Remembers whether the game was paused at use time, so CancelUseConsumable leaves
				// alone a pause it did not set.
				_wasPaused = _gamePause.IsPaused;

				UseConsumable(item);

				_triggerManager.Trigger("UseConsumable");

			} else {
				MakeProposition(item);
			}
		}

		private void UseConsumable(ConsumableItem item) {
			item.Active = true;
			SharedLogic.Commands.UseConsumable(item.Id);
			ConsumableFactory.GetConsumable(item.Id).Execute();
		}

		private void CancelUseConsumable() {
			if (_wasPaused) {
				return;
			}

			_gamePause.SetPause(false);

		}

		private void MakeProposition(ConsumableItem item) {
			// The game is paused before the shop opens. No callback is passed, unlike the restart
			// screen, which passes Execute.
			_gamePause.SetPause(true);
			var screen = _guiManager.Show<ConsumableIngameShopScreen>();
			screen.GetComponent<ConsumableIngameShopScreen>().Init(item, null);
		}

		public override void OnClose() {
			// Closes the in-game shop if it is open; otherwise logs an error and does nothing.
			var consumableMenuShopScreen = _guiManager.TryGet<ConsumableIngameShopScreen>();
			if (consumableMenuShopScreen == null) {
				Debug.LogError("Can't find screen");
				return;
			}
			_guiManager.Close(consumableMenuShopScreen);
		}
	}

}
