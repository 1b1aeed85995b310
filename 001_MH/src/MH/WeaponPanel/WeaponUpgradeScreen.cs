/*
 * Shows one owned weapon's parts and lets the player upgrade them. Init indexes that weapon's
 * upgrade defs by part type and level, prices delivery speed-ups, builds one row per part, and
 * subscribes to panel, viewer and delivery events. CreateSingleItem works out each row's next
 * upgrade, prices, level text and stat changes. UpdateItem rebuilds a row, and UpdateWidgetData
 * redraws the side panels for SelectedIndex. Buying, speeding up and delivery run shared-logic
 * commands, then rebuild rows and redraw. SelectUpgradeByRestriction picks the part that best
 * meets a mission's weapon-parameter requirement, and Dispose removes the subscriptions that Init
 * made.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MH.Trigger;
using MH.WeaponPanel.Data;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Utils;
using Evtedor;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Models;
using Evtedor.Mellano;
using UnityEngine;
using UnityDI;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using elravan.clientapi;
using Evtedor.Mellano.Events;


namespace MH.WeaponPanel
{
	/// <summary>
	/// Relies on _sharedLogic, _panel, SelectedIndex and SelectItem, which come from
	/// WeaponPanelBase. Through IRestoreGUI it saves and rebuilds itself from the weapon id,
	/// mission id and parameter.
	/// </summary>
	public class WeaponUpgradeScreen : WeaponPanelBase, IRestoreGUI
	{
		[Dependency]
		private DeliveryNotification _deliveryNotification;

		[Dependency]
		private GuiManager _guiManager;

		[Dependency]
		private SpendResourcesTool _spendResourcesTool;

		[Dependency]
		private TimeProvider _timeProvider;

		[Dependency]
		private TriggerManager _triggerManager;

		[Dependency]
		private PlayerModel _playerModel;

		private List<WeaponUpgradeItemData> _data;
		/// <summary>
		/// Maps part type to level to upgrade def id, for the current weapon only. It is filled in
		/// Init and read by CreateSingleItem to find the def for a given level.
		/// </summary>
		private Dictionary<string, Dictionary<int, string>> _convinientUpgrades;

		/// <summary>
		/// Highest level defined for each part type, so a part at this level cannot be upgraded
		/// further.
		/// </summary>
		private Dictionary<string, int> _upgradeMaxLevels;

		/// <summary>
		/// Maps a delivery time to the hard price of skipping that whole delivery. GetUpgradePrice
		/// adds this price to the hard cost.
		/// </summary>
		private Dictionary<int, int> _deliveryPrice; 

		/// <summary>
		/// Largest value reachable for each weapon parameter, used as the maximum of each stat bar.
		/// </summary>
		private Dictionary<string, double> _maxUpgradedWeapon;

		private string _currentWeaponId;

		private OwnedWeapon _currentWeapon;

		private string _missionId;

		private string _parameter;

		[SerializeField]
		private RestrictionController _restrictionController;

		/// <summary>
		/// Row index chosen by the last automatic restriction pick. UpdateRestrictions re-picks
		/// only while the player is still on that row.
		/// </summary>
		private int _lastRestrictionIndex;

		public void Restore(object[] restoreParams)
		{
			// Expects exactly the three values GetRestoreParams returns, in the same order. Any
			// other count falls back to the primary weapon with no mission.
			if (restoreParams.Length == 3)
			{
				Init(restoreParams[0] as string, restoreParams[1] as string, restoreParams[2] as string, false);   
			}
			else
			{
				Init();
			}
		}

		public object[] GetRestoreParams()
		{
			return new object[] { _currentWeaponId, _missionId, _parameter };
		}

		public void Awake()
		{
			GameStateManager.SetGameState(GameState.Storage);
		}

		public void Init(string weaponId = null, string missionId = null, string parameter = null, bool showRestrictions = false)
		{
			// Dependencies must be injected before anything below uses _deliveryNotification,
			// _restrictionController's callbacks or the other injected fields.
			ContainerHolder.Container.BuildUp(this);

			Init(false);

			_parameter = parameter;
			// A null weaponId means the player's primary weapon is shown.
			_currentWeaponId = weaponId ?? _sharedLogic.Data.self.player.primaryWeaponId;
			_currentWeapon = _sharedLogic.Data.self.player.ownedWeapons[_currentWeaponId];
			WeaponDef weaponDef = _sharedLogic.Defs.weapons[_currentWeaponId];
			// Any change to this weapon's owned upgrades rebuilds all rows. Dispose removes this
			// handler again.
			_currentWeapon.upgrades.ItemChanged += OnNewUpgradeBought;

			_panel.buyPanel.OnBuy += OnGuiBuyRequest;
			_panel.deliveryPanel.OnSpeedUp += SpeedUpDelivery;
			_panel.deliveryPanel.OnSpeedUpByAd += SpeedUpDeliveryByAdd;
			_panel.weaponNameText.text = Locale.TryGet("weapon_name_" + _currentWeaponId);
			_panel.weaponClassText.text = Locale.TryGet(weaponDef.group);
			WeaponViewer.Inst.LoadWeapon(weaponDef.bundleName);
			WeaponViewer.Inst.interactable = false;

			Dictionary<string, WeaponUpgrade> upgrades = _sharedLogic.Defs.weaponUpgrades;

			_convinientUpgrades = new Dictionary<string, Dictionary<int, string>>();
			_upgradeMaxLevels = new Dictionary<string, int>();
			_deliveryPrice = new Dictionary<int, int>();
			List<int> deliveryTimes = new List<int>();
			// One pass over all upgrade defs keeps only the current weapon's. Two defs with the
			// same type and level would make the inner Add throw.
			foreach (var upgradeData in upgrades)
			{
				WeaponUpgrade upgrade = upgradeData.Value;
				if (upgrade.weaponId != _currentWeaponId) continue;

				if (!_convinientUpgrades.ContainsKey(upgrade.type))
				{
					_convinientUpgrades.Add(upgrade.type, new Dictionary<int, string>());
				}
				_convinientUpgrades[upgrade.type].Add(upgrade.level, upgradeData.Key);

				// The first def seen for a type seeds its maximum, and Math.Max keeps the highest
				// after that. For example, levels seen as 3, 1, 5 give 5.
				if (!_upgradeMaxLevels.ContainsKey(upgrade.type))
				{
					_upgradeMaxLevels.Add(upgrade.type, upgrade.level);
				}
				_upgradeMaxLevels[upgrade.type] = System.Math.Max(_upgradeMaxLevels[upgrade.type], upgrade.level);

				// Collects each distinct positive delivery time once, so that a single query
				// prices them all.
				if (upgrade.deliveryTime != null && upgrade.deliveryTime > 0 && !deliveryTimes.Contains(upgrade.deliveryTime.Value))
				{
					deliveryTimes.Add(upgrade.deliveryTime.Value);
				}
			}

			if (deliveryTimes.Count > 0)
			{
				// The returned list is keyed by the delivery time as a string, so each key is
				// parsed back to int for lookups in GetUpgradePrice.
				var dict = _sharedLogic.Queries.GetSpeedUpDeliveryPriceList(deliveryTimes.ToArray());
				foreach (var pair in dict)
				{
					_deliveryPrice.Add(int.Parse(pair.Key), pair.Value);
				}
			}

			_maxUpgradedWeapon = GetMaxUpgradedWeapon(_currentWeaponId);

			_data = new List<WeaponUpgradeItemData>();
			var upgradeComparer = new UpgradeIdComparer(_sharedLogic.Defs);
			// One row per part type, built from the part's current state and then sorted with
			// UpgradeIdComparer.
			foreach (var pair in _convinientUpgrades)
			{
				_data.Add(CreateSingleItem(pair.Key));
			}
			_data.Sort(upgradeComparer);

			_panel.equipPanel.Toggle(false);

			WeaponViewer.Inst.OnActiveWeaponChanged(_currentWeaponId);
			WeaponViewer.Inst.OnModelsLoaded += OnModelsLoaded;

			_deliveryNotification.OnUpgradeDelivered += OnUpgradeDelivered;

			_panel.weaponList.SelectionChanged += OnGuiSelectionChanged;
			_panel.weaponList.Initialize(_data, SelectedIndex);
			_missionId = missionId;
			// Picking a parameter in the restriction panel re-runs the best-upgrade choice for the
			// mission captured here.
			_restrictionController.Init(paramName =>
			{
				if (!string.IsNullOrEmpty(paramName))
			    {
				    SelectUpgradeByRestriction(missionId, _currentWeaponId, paramName);
			    }
			}, false);
			_restrictionController.transform.SetAsLastSibling();
			_restrictionController.UpdateRestriction(missionId);

		    // Initial auto-selection. It does nothing when there is no mission or when the
		    // parameter has no limit in that mission.
		    SelectUpgradeByRestriction(missionId, _currentWeaponId, parameter);
		}

		private void SelectUpgradeByRestriction(string missionId, string weaponId, string parameter)
		{
			// The required value is taken from the mission's min parameters first, then from its
			// max parameters.
			if (string.IsNullOrEmpty(missionId))
			{
				return;
			}
			double restParam;
			var mission = _sharedLogic.Defs.missions[missionId];
		    if (!mission.minWeaponParams.TryGetValue(parameter, out restParam) &&
		        !mission.maxWeaponParams.TryGetValue(parameter, out restParam))
		    {
		        return;
		    }

			// Scans the rows and skips parts whose owned upgrade is at its maximum level. A row whose change
			// reaches the required value wins on lowest soft price; otherwise a larger change
			// wins. Example: required 50, current 40, rows A +5 soft 100, B +12 soft 300, C +15
			// soft 200. A misses and is taken with diff 5, B reaches 52 and is taken at price 300,
			// and C reaches 55 at 200, so C is selected.
			double maxDiff = 0;
			double minPrice = double.MaxValue;
			string bestUpgradeId = null;
			string cheepestUpgradeId = null;
			double requiredValue = restParam;
			float currentValue = GetWeaponParameter(weaponId, parameter);
			var currentWeapon = _sharedLogic.Data.GetPlayer().ownedWeapons[weaponId];
			var upgrades = _sharedLogic.Defs.weaponUpgrades;
			foreach (var upgradeId in ItemsId)
			{
			    var upgrade = upgrades[upgradeId];
			    var upgradeType = upgrade.type;
			    string uid = currentWeapon.upgrades.ContainsKey(upgradeType) ? currentWeapon.upgrades[upgradeType].upgradeId : null;
			    if (uid != null && upgrades[uid].level >= _upgradeMaxLevels[upgradeType])
			    {
			        continue;
			    }
			    double currentDiff;
			    var priceDict = PlayerResources.Create(upgrade.buyPrice);
			    if (upgrade.parameters.TryGetValue(parameter, out currentDiff))
			    {
			        if (requiredValue <= currentValue + currentDiff)
			        {
			            if (priceDict["soft"] < minPrice)
			            {
			                cheepestUpgradeId = upgradeId;
			                maxDiff = currentDiff;
			                minPrice = priceDict["soft"];
			            }
			        }
			        else if (maxDiff < currentDiff)
			        {
			            cheepestUpgradeId = upgradeId;
			            maxDiff = currentDiff;
			        }
			    }
			}
		    var selectedId = cheepestUpgradeId ?? bestUpgradeId;
			if (!string.IsNullOrEmpty(selectedId))
			{
				SelectItem(selectedId);
                // Remembers where the automatic pick landed, so that UpdateRestrictions does not
                // override a row the player chose by hand.
                _lastRestrictionIndex = SelectedIndex;
			}
		}

		public override bool OnAndroidBackButton()
		{
			_guiManager.Back();
			return true;
		}

		/// <summary>
		/// Ids of the rows in their sorted order. Each id is the next upgrade to buy for that part,
		/// not the owned one.
		/// </summary>
		protected override IEnumerable<string> ItemsId
		{
			get { return _data.Select(data => data.Id); }
		}

		/// <summary>
		/// Marks every row as loaded, so the next redraw hides the hourglass.
		/// </summary>
		private void OnModelsLoaded()
		{
			foreach (var weaponUpgradeItemData in _data)
			{
				weaponUpgradeItemData.IsLoaded = true;
			}
			UpdateWidgetData();
		}

		/// <summary>
		/// Ad-based speed-up does nothing when the part is already Ready. The row is rebuilt at
		/// once, but the panels are redrawn one frame later through LateUpdateWidgetData.
		/// </summary>
		private void SpeedUpDeliveryByAdd()
		{
			var selectedItem = _data[SelectedIndex];
			var upgradeState = _currentWeapon.upgrades[selectedItem.Type].state;
			if (upgradeState.stateId == "Ready")
			{
				return;
			}

			_sharedLogic.Commands.FinishDeliveringUpgradeByAd(_currentWeaponId, selectedItem.Id);
			UpdateItem(SelectedIndex);
			StartCoroutine(LateUpdateWidgetData(UpdateWidgetData));
		}

		/// <summary>
		/// Waits one frame, then runs the given action if one was passed.
		/// </summary>
		private IEnumerator LateUpdateWidgetData(System.Action action)
		{
			yield return null;
			if (action != null)
			{
				action();
			}
		}
		/// <summary>
		/// The hard price is worked out from the current time and the delivery's end time, so a
		/// delivery closer to its end costs less.
		/// </summary>
		private void SpeedUpDelivery()
		{
			var selectedItem = _data[SelectedIndex];
			var upgradeState = _currentWeapon.upgrades[selectedItem.Type].state;
			var upgradeDef = _sharedLogic.Defs.weaponUpgrades[selectedItem.Id];
			if (upgradeState.stateId == "Ready")
			{
				return;
			}

            int amount = _sharedLogic.Queries.GetSpeedUpDeliveryPrice((double) _timeProvider.GetTime(), upgradeState.endTime);
            var price = PlayerResources.Create(new Dictionary<string, int>{ {"hard", amount} });
			_spendResourcesTool.CheckResource(price, "hard", (enough, id) =>
			{
				if (enough)
				{
					// Reads the state again inside the callback, so a delivery that finished in
					// the meantime is not paid for.
					var state = _currentWeapon.upgrades[selectedItem.Type].state;
					if (state.stateId != "Ready")
					{
						_sharedLogic.Commands.FinishDeliveringUpgrade(_currentWeaponId, selectedItem.Id, true);
					    var evt = MellanoStats.CreateEvent<WeaponUpgradeBoostEvent>(false);
					    evt.WeaponName = upgradeDef.weaponId;
					    evt.WeaponClass = _sharedLogic.Defs.weapons[upgradeDef.weaponId].weaponType;
					    evt.WeaponPart = upgradeDef.type;
					    evt.WeaponPartNewLevel = upgradeDef.level;
					    evt.UpgradeTime = upgradeDef.deliveryTime.Value / 1000; //ms -> sec
                        evt.UpgradeTimeLeft = (int) selectedItem.RemainTime / 1000; //ms -> sec
					    evt.BoostCost = amount;
					    MellanoStats.SendEvent(evt);
					    UpdateItem(SelectedIndex);
					    UpdateWidgetData();
					}
				}
			});
		}

		/// <summary>
		/// Any part may have changed, so every row is rebuilt. The grade effect plays for the
		/// selected part, which need not be the one delivered.
		/// </summary>
		private void OnUpgradeDelivered(string weaponId, string upgradeType)
		{
			for (int i = 0; i < _data.Count; i++)
			{
				UpdateItem(i);
			}
			UpdateWidgetData();
            UpdateRestrictions();

			WeaponUpgradeItemData selectedItem = _data[SelectedIndex];
			WeaponViewer.Inst.ShowGradeEffect(selectedItem.Type);
		}

	    /// <summary>
	    /// Only the first restriction whose level is not Basic drives re-selection. Its required
	    /// weapon id is passed as the weapon.
	    /// </summary>
	    public void UpdateRestrictions()
	    {
	        if (!string.IsNullOrEmpty(_missionId))
	        {
	            _restrictionController.UpdateRestriction(_missionId);
	            var restriction = _restrictionController.Restrictions.FirstOrDefault(r => r.Level != ItemPowerLevelId.Basic);
	            if (restriction != null && SelectedIndex == _lastRestrictionIndex)
	            {
	                SelectUpgradeByRestriction(_missionId, restriction.requiredWeaponId, restriction.paramToUpgrade);
	            }
	        }
	    }

		protected override void UpdateWidgetData()
		{
			var selectedItem = _data[SelectedIndex];

			// The buy panel and the offer panel exclude each other: an offer replaces the normal
			// buy panel.
			var showBuyPanel = selectedItem.CanBuy && !selectedItem.HasOffer;
			var showOfferPanel = selectedItem.CanBuy && selectedItem.HasOffer;
			_panel.buyPanel.Toggle(showBuyPanel);
			_panel.offerPanel.Toggle(showOfferPanel);
			if (showBuyPanel)
			{
				_panel.buyPanel.SetData(selectedItem.SoftPrice, selectedItem.HardPrice);
			}
			if (showOfferPanel)
			{
				_panel.offerPanel.SetData(selectedItem.OfferPrice, selectedItem.OfferProfit, selectedItem.OfferEndTime);
			}

			// The delivery panel is hidden by default. The Delivering check further down runs
			// after these toggles, so it can show the delivery panel and hide the buy panel.
			_panel.deliveryPanel.Toggle(false);
			_panel.deliveryTimerPanel.SetupTime(selectedItem.RemainTime);
			_panel.weaponParamsList.ShowItem(selectedItem.WeaponParams);

			_panel.loadingImage.SetActive(!selectedItem.IsLoaded);
			if (!selectedItem.IsLoaded)
			{
				// The running tween is stopped and the rotation reset first, so repeated redraws
				// do not stack spins. iTween then loops half a turn around z every 0.8 seconds
				// after a 0.3 second delay.
				iTween.Stop(_panel.loadingImage);
				_panel.loadingImage.transform.rotation = Quaternion.identity;
				var hash = iTween.Hash("amount", Vector3.forward*0.5f, "name", "hourglass",
					"delay", 0.3f, "time", 0.8f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop);
				iTween.RotateBy(_panel.loadingImage, hash);
			}

			var weapon = _sharedLogic.Data.self.player.ownedWeapons[_currentWeaponId];
			OwnedUpgrade upgrade;
			if (weapon.upgrades.TryGetValue(selectedItem.Type, out upgrade))
			{
				ItemState state = upgrade.state;
				// A timer is shown only for a Delivering part with a positive end time.
				if (state.stateId == "Delivering" && state.endTime > 0)
				{
					_panel.deliveryPanel.Toggle(true);
					_panel.buyPanel.Toggle(false);
					_panel.deliveryPanel.SetEndTime((long)state.endTime);
					_panel.deliveryTimerPanel.SetupEndTime((long)state.endTime);
				}
			}

			WeaponViewer.Inst.ShowUpgrade(selectedItem.Type, selectedItem.Level);
		}

		private void OnGuiBuyRequest(string currencyId, bool isOffer)
		{
			var selectedItem = _data[SelectedIndex];
			var upgradeDef = _sharedLogic.Defs.weaponUpgrades[selectedItem.Id];
			// An offer uses the offer price. Otherwise the price includes any hard-currency
			// speed-up from GetUpgradePrice, and only the clicked currency is kept as the debit.
			var price = isOffer ? selectedItem.OfferPrice : GetUpgradePrice(upgradeDef);
			Dictionary<string, int> debitReq = price.Where(x => x.Key == currencyId).ToDictionary(x => x.Key, x => x.Value);
			var priceDict = PlayerResources.Create(debitReq);
			_spendResourcesTool.CheckResource(priceDict, currencyId, (enough, id) =>
			{
				// A part counts as pending while its end time is still in the future.
				List<KeyValuePair<string, OwnedUpgrade>> pendignUpgrades =
					_currentWeapon.upgrades.Where(u => u.Value.state.endTime > _timeProvider.GetTime()).ToList();
				// Buying is allowed when nothing is pending or when the upgrade has zero delivery
				// time. A null delivery time compares as not equal to zero, so it is blocked while
				// something is pending.
				if (!pendignUpgrades.Any() || upgradeDef.deliveryTime == 0)
				{
					if (enough)
					{
						BuyUpdrade(upgradeDef.weaponId, selectedItem, currencyId, isOffer);
					}
				}
				else
				{
					var warning = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
					warning.InitOkDialog("weapon_upgrade_pending", "weapon_upgrade_finish_prev",
						"continue_button");
					// Confirming the warning jumps to the first pending part, so the player can
					// finish or speed up that delivery.
					warning.OnOkCallback += () =>
					{
						SelectItem(pendignUpgrades.First().Value.upgradeId);
					};
				}
			});
		}

		private Dictionary<string, int> GetUpgradePrice(WeaponUpgrade upgrade, bool withSpeedUp = true)
		{
			// Without a speed-up, or with no delivery time, the def's own dictionary is returned,
			// so callers must not change it. Otherwise a copy gets the surcharge. For example,
			// {soft:500} with a delivery priced 20 gives {soft:500, hard:20}. A zero delivery time
			// adds hard 0.
			if (!withSpeedUp || upgrade.deliveryTime == null)
				return upgrade.buyPrice;
			Dictionary<string, int> dictionary = new Dictionary<string, int>(upgrade.buyPrice);
			if (!dictionary.ContainsKey("hard"))
				dictionary.Add("hard", 0);
			if (upgrade.deliveryTime.Value > 0)
				dictionary["hard"] += _deliveryPrice[upgrade.deliveryTime.Value];
			return dictionary;
		}

		private void BuyUpdrade(string weaponId, WeaponUpgradeItemData upgrade, string currencyId, bool isOffer)
		{
			// Offers are bought by offer id, while normal upgrades are bought with the chosen
			// currency. Only a normal purchase fires the "BuyUpgrade" trigger.
			if (isOffer)
			{
				_sharedLogic.Commands.BuyOffer(upgrade.OfferId);

			    var offerDef = _sharedLogic.Defs.offers[upgrade.OfferId];
                var evt = MellanoStats.CreateEvent<PurchaseWeaponBoughtEvent>(false);
			    evt.OfferName = upgrade.OfferId;
                evt.Discount = (float)offerDef.profit["hard"] / offerDef.price["hard"];
			    MellanoStats.SendEvent(evt);
			}
			else
			{
				_sharedLogic.Commands.BuyWeaponUpgrade(weaponId, upgrade.Id, currencyId);

			    var upgradeDef = _sharedLogic.Defs.weaponUpgrades[upgrade.Id];
			    var evt = MellanoStats.CreateEvent<WeaponUpgradeEvent>(false);
                evt.WeaponName = upgradeDef.weaponId;
                evt.WeaponClass = _sharedLogic.Defs.weapons[upgradeDef.weaponId].weaponType;
			    evt.WeaponPart = upgradeDef.type;
			    evt.WeaponPartNewLevel = upgradeDef.level;
			    evt.Currency = currencyId;
			    // Records the def's base price in the chosen currency, without the speed-up
			    // surcharge that GetUpgradePrice adds.
			    int baseCost;
			    upgradeDef.buyPrice.TryGetValue(currencyId, out baseCost);
			    evt.Cost = baseCost;
			    if (upgradeDef.deliveryTime != null)
			    {
			        evt.UpgradeTime = upgradeDef.deliveryTime.Value / 1000; //ms -> sec
			    }
			    MellanoStats.SendEvent(evt);


				_triggerManager.Trigger("BuyUpgrade");
			}
			// Offers are re-checked after either kind of purchase. Then the selected row, the
			// panels and the restriction pick are refreshed, in that order.
			_sharedLogic.Commands.CheckCurrentOffers();
			UpdateItem(SelectedIndex);
			UpdateWidgetData();
            UpdateRestrictions();
		}

		private void OnGuiSelectionChanged(int i)
		{
			// The index is stored before redrawing, because UpdateWidgetData reads SelectedIndex.
			SelectedIndex = i;
			UpdateWidgetData();
		}

		private void OnNewUpgradeBought(string upgradeType, OwnedUpgrade upgrade)
		{
			for (int i = 0; i < _data.Count; i++)
			{
				UpdateItem(i);
			}
			UpdateWidgetData();
			WeaponViewer.Inst.ShowGradeEffect(upgradeType);
		}

		protected override void UpdateItem(int atIndex)
		{
			var oldData = _data[atIndex];
			// The row is replaced with a fresh object rather than changed in place, then pushed
			// into the list widget at the same index.
			var newData = CreateSingleItem(oldData.Type);
			_data[atIndex] = newData;
			_panel.weaponList.UpdateItem(newData, atIndex);
		}

		private WeaponUpgradeItemData CreateSingleItem(string upgradeType)
		{
			WeaponUpgradeItemData result = null;

			Dictionary<string, WeaponUpgrade> upgrades = _sharedLogic.Defs.weaponUpgrades;
			Dictionary<int, string> convinientUpgrades = _convinientUpgrades[upgradeType];
			var currentUpgrades = _sharedLogic.Data.self.player.ownedWeapons[_currentWeaponId].upgrades;
			OwnedUpgrade upgrade;
			string currentUpgradeId;
			WeaponUpgrade upgradeDef;

			int upgradeLevel;
			var upgradeLevelText = string.Empty;
			bool isReady = true;
			// Example with a maximum of 5: owned level 2 and Ready gives next level 3, text "3",
			// shown level 2, upgradable. Owned level 2 and Delivering gives next level 2 (the one
			// in transit), text "2", shown level 1, not upgradable.
			if (currentUpgrades.ContainsKey(upgradeType))
			{
				upgrade = currentUpgrades[upgradeType];
				isReady = upgrade.state.stateId == "Ready";
				currentUpgradeId = upgrade.upgradeId;
				upgradeDef = upgrades[currentUpgradeId];
				upgradeLevel = upgradeDef.level < _upgradeMaxLevels[upgradeType] && isReady ? upgradeDef.level + 1 : upgradeDef.level;
				upgradeLevelText = upgradeLevel.ToString();
			}
			else
			{
				// A part that is not owned yet starts from its level-1 def, which must exist. Its
				// shown level is 0.
				currentUpgradeId = _convinientUpgrades[upgradeType][1];
				upgradeDef = upgrades[currentUpgradeId];
				upgradeLevel = upgradeDef.level;
				upgradeLevelText = upgradeDef.level.ToString();
			}

            bool canUpgrade = upgradeDef.level < _upgradeMaxLevels[upgradeType] && isReady;
			string nextUpgradeId = convinientUpgrades[upgradeLevel];
			int softPrice;
			int hardPrice;
			var nextUpgradeDef = upgrades[nextUpgradeId];
			var dict = GetUpgradePrice(nextUpgradeDef);
			dict.TryGetValue("soft", out softPrice);
			dict.TryGetValue("hard", out hardPrice);
			result = new WeaponUpgradeItemData(
				nextUpgradeId,
				upgradeType,
				Locale.TryGet(upgrades[nextUpgradeId].name),
                Locale.TryGet("weapon_shop_level", upgradeLevelText),
				currentUpgrades.ContainsKey(upgradeType) ? (isReady ? upgradeDef.level : upgradeDef.level - 1) : 0,
				canUpgrade, canUpgrade, softPrice, hardPrice, 111, WeaponViewer.Inst.IsModelsLoaded,
                (upgradeDef.level >= _upgradeMaxLevels[upgradeType] && isReady ? 0 : nextUpgradeDef.deliveryTime) ?? 0);

			var nextParameters = nextUpgradeDef.parameters;
			foreach (string weaponParam in WeaponParamsData.WEAPON_PARAMS_LIST)
			{
				var textKey = string.Empty;
				Color nameColor = Color.yellow;
				var textValue = string.Empty;
				Color valueColor = Color.blue;

				// Each stat compares the current weapon value with the value under the next
				// upgrade's parameters.
				float currentValue = GetParamValue(_currentWeaponId, weaponParam);
				float nextValue = GetParamValue(_currentWeaponId, weaponParam, nextParameters);
				float diff = nextValue - currentValue;
				// A change is shown only when it exceeds 1e-6 and the part is either upgradable or
				// still delivering.
				bool hasDiff = Mathf.Abs(currentValue - nextValue) > 1e-06f && (canUpgrade || !isReady);
				bool isReverse = weaponParam == "reload_time";
				if (hasDiff)
				{
					textKey = "weapon_param_" + weaponParam;
					nameColor = PARAM_NAME_COLOR_UPGRADED;
					var hexNormColor = string.Format("#{0:X2}{1:X2}{2:X2}",
						(int)(PARAM_VALUE_COLOR_NORMAL.r * 255),
						(int)(PARAM_VALUE_COLOR_NORMAL.g * 255),
						(int)(PARAM_VALUE_COLOR_NORMAL.b * 255));
					var hexUpgradedColor = string.Format("#{0:X2}{1:X2}{2:X2}",
						(int)(PARAM_VALUE_COLOR_UPGRADED.r * 255),
						(int)(PARAM_VALUE_COLOR_UPGRADED.g * 255),
						(int)(PARAM_VALUE_COLOR_UPGRADED.b * 255));
					// Rich text with the current value followed by a signed change. For example,
					// current 12.34 and next 14 show "12.3" in the normal colour and "+1.7" in the
					// upgraded colour.
					textValue = "<color=" + hexNormColor + ">" + string.Format("{0:0.#}", currentValue) +
								"</color><color=" + hexUpgradedColor + ">" + string.Format("{0:+0.#;-0.#}", diff) + "</color>";
					valueColor = PARAM_VALUE_COLOR_UPGRADED;
				}
				else
				{
					textKey = "weapon_param_" + weaponParam;
					nameColor = PARAM_NAME_COLOR_NORMAL;
					textValue = string.Format("{0:0.#}", currentValue);
					valueColor = PARAM_VALUE_COLOR_NORMAL;
					// With no change shown, the next value is set to the current one, so the bar
					// shows no gain.
					nextValue = currentValue;
				}

                // Every parameter in WEAPON_PARAMS_LIST needs an entry in _maxUpgradedWeapon.
                // Negative values are clamped to 0 for the bar.
                var max = (float)_maxUpgradedWeapon[weaponParam];
                max = Mathf.Max(0, max);
                currentValue = Mathf.Max(0, currentValue);
				var paramData = new WeaponParamsData(weaponParam, textKey, nameColor, textValue, valueColor,
					currentValue, nextValue, max);

				// A lower reload_time is better, so current and next are swapped for the bar.
				if (isReverse)
				{
					paramData.Value = nextValue;
					paramData.NextValue = currentValue;
				}

				result.WeaponParams.Add(paramData);                  
			}

			FillOfferData(nextUpgradeId, result);
			return result;
		}

		private string ColorToHex(Color32 color)
		{
			string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
			return hex;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Removes the subscriptions Init made on long-lived objects, so a closed screen no
			// longer receives their events.
			_currentWeapon.upgrades.ItemChanged -= OnNewUpgradeBought;
			_deliveryNotification.OnUpgradeDelivered -= OnUpgradeDelivered;
			Destroy(_panel);
			WeaponViewer.Inst.OnModelsLoaded -= OnModelsLoaded;
		}
	}
}
