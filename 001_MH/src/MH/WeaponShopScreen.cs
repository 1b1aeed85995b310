/*
 * Runs the weapon shop screen: it builds one display item per weapon key from the player's data
 * and the weapon definitions, picks which weapon to show first, and fills the panel's list, stats
 * and buy, offer or equip sections. Selection changes from the snapping list load the weapon model
 * and redraw the widgets, and buy, equip and upgrade requests from the sub-panels become
 * shared-logic commands. After each command the affected items are rebuilt from fresh data. Init
 * must run before any handler, because every handler indexes _data with SelectedIndex. Dispose
 * detaches the data and viewer handlers, and GetRestoreParams with Restore lets the screen be
 * rebuilt later.
 */
using Elravan.Locale;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MH.Trigger;
using MH.WeaponPanel.Data;
using MH.WeaponPanel.Sound;
using Elravan.Gui;
using Evtedor;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Models;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class WeaponShopScreen : WeaponPanel.WeaponPanelBase, IRestoreGUI
    {
        /// <summary>
        /// These fields stay null until ContainerHolder.Container.BuildUp(this) runs in Init.
        /// </summary>
        [Dependency] private GuiManager _guiManager;
        [Dependency] private SpendResourcesTool _spendResourcesTool;
        [Dependency] private Elravan.Common.TimeProvider _timeProvider;
        [Dependency] private TriggerManager _triggerManager;

        /// <summary>
        /// Holds one entry per weapon still shown. UpdateItem rebuilds entries in place or removes
        /// them, so indices shift after a removal.
        /// </summary>
        private List<WeaponShopItemData> _data;
        /// <summary>
        /// Starts at -1 so the first snap to any index, including 0, is never skipped as a repeat.
        /// </summary>
        private int _prevSelectedIndex = -1;
        /// <summary>
        /// Refers to the same list passed to Init, which Init sorts in place, so GetRestoreParams
        /// returns the keys in display order.
        /// </summary>
        private List<string> _prevWeapons;
        /// <summary>
        /// When set, buying or selecting a weapon never toggles inStorePanel.
        /// </summary>
        private bool _isStore;

        public void Awake()
        {
            GameStateManager.SetGameState(GameState.Shop);
        }

        /// <summary>
        /// weaponIdToSelect decides which item starts selected. An empty value lets the key list
        /// choose one.
        /// </summary>
        public void Init(List<string> weaponKeys, bool isStore = false, string weaponIdToSelect = "")
        {
            // Fills the [Dependency] fields before base.Init and the handlers below use them.
            ContainerHolder.Container.BuildUp(this);
            base.Init();
            _isStore = isStore;

            _prevWeapons = weaponKeys;

            _sharedLogic.Data.self.player.ownedWeapons.ItemChanged += OnNewWeaponsBought;
            _sharedLogic.Data.self.player.primaryWeaponIdChanged += OnPrimaryWeaponChanged;

            _panel.buyPanel.OnBuy += OnGuiBuyRequest;
            _panel.offerPanel.OnBuy += OnGuiBuyRequest;
            _panel.equipPanel.OnEquip += OnGuiEquipRequest;
            _panel.equipPanel.OnUpgrade += OnGuiUpgradeRequest;

            // This is the number of regions the player has, compared below against each weapon's
            // min_region parameter.
            var lastRegionIdx =  _sharedLogic.Data.self.regions.Keys.Count();

            if (string.IsNullOrEmpty(weaponIdToSelect) == true)
            {
                // The value is true only when every key in weaponKeys is already owned. It then
                // selects the last key, and otherwise the first key in selector order whose
                // min_region is at least the region count.
                var hasNewWeapon = weaponKeys.Where(w => _sharedLogic.Data.GetPlayer().ownedWeapons.ContainsKey(w) == false).Count() == 0;
                if (hasNewWeapon == false)
                {
                    var comparer = new WeaponSelectorComparer(_sharedLogic);
                    weaponKeys.Sort(comparer);
                    // With 3 regions, the first weapon in comparer order with min_region 3 or more
                    // is chosen. If no weapon qualifies, the first key in that order is used.
                    weaponIdToSelect = weaponKeys.FirstOrDefault(w => _sharedLogic.Defs.weapons[w].parameters["min_region"] >= lastRegionIdx);
                    if (string.IsNullOrEmpty(weaponIdToSelect))
                    {
                        weaponIdToSelect = weaponKeys.First();
                    }
                }

                if (hasNewWeapon == true)
                {
                    weaponIdToSelect = weaponKeys.Last();
                }
            }

            var weaponIdComparer = new WeaponIdComparer(_sharedLogic.Defs);
            // Sorting for display comes after the choice above, so the chosen id is looked up
            // again by value in _data.
            weaponKeys.Sort(weaponIdComparer);

            _data = new List<WeaponShopItemData>();
            foreach (string key in weaponKeys)
            {
                _data.Add(CreateSingleItem(key));
            }
            // This gives -1 if no item has that id.
            SelectedIndex = _data.FindIndex(item => item.Id == weaponIdToSelect);

            WeaponViewer.Inst.OnModelsLoaded += OnModelsLoaded;
            WeaponViewer.Inst.interactable = true;

            // The handler is attached before Initialize, so any snap reported while the list sets
            // itself up already goes to OnGuiSelectionChanged.
            _panel.weaponList.SnapingFinished += OnGuiSelectionChanged;
            _panel.weaponList.Initialize(_data, SelectedIndex);

            var evnt = MellanoStats.CreateEvent<PurchaseWeaponShownEvent>(false);
            evnt.WindowName = _guiManager.GetPrevWindowName();
            // The weapon category reported to stats comes from the initially selected weapon,
            // looked up in the definitions by id.
            evnt.WeaponCategory = _sharedLogic.Defs.weapons[weaponIdToSelect].weaponType;
            MellanoStats.SendEvent(evnt);
        }

        public override bool OnAndroidBackButton()
        {
            _guiManager.Back();
            return true;
        }

        /// <summary>
        /// The projection runs lazily, so it always reflects the current contents of _data.
        /// </summary>
        protected override IEnumerable<string> ItemsId
        {
            get { return _data.Select(data => data.Id); }
        }

        /// <summary>
        /// Runs when the viewer finishes loading models. It refreshes every item's IsLoaded flag
        /// and redraws the selected one so its loading spinner can be hidden.
        /// </summary>
        private void OnModelsLoaded()
        {
            foreach (var data in _data)
            {
                data.IsLoaded = WeaponViewer.Inst.IsLoaded(data.Id);
            }
            UpdateWidgetData();
        }

        protected override void UpdateWidgetData()
        {
            WeaponShopItemData weapon = _data[SelectedIndex];

            _panel.weaponNameText.text = Locale.TryGet("weapon_name_" + weapon.Id);
            _panel.weaponClassText.text = Locale.TryGet(weapon.Group);

            // CreateSingleItem sets CanBuy to the opposite of IsOwned, so items built there never
            // reach the exception below. Among buyable items, HasOffer chooses between the offer
            // and buy panels.
            bool showBuyPanel = weapon.CanBuy && !weapon.HasOffer;
            bool showOfferPanel = weapon.CanBuy && weapon.HasOffer;
            bool showEquipPanel = weapon.IsOwned;
            bool showDeliveryPanel = false;

            if (showBuyPanel && showEquipPanel)
            {
                throw new UnityException("Item is in state CanBuy and IsOwned in the same time!");
            }

            _panel.buyPanel.Toggle(showBuyPanel);
            _panel.offerPanel.Toggle(showOfferPanel);
            _panel.equipPanel.Toggle(showEquipPanel);
            _panel.deliveryPanel.Toggle(showDeliveryPanel);
            _panel.deliveryTimerPanel.Toggle(false);

            if (showBuyPanel)
            {
                _panel.buyPanel.SetData(weapon.SoftPrice, weapon.HardPrice);
            }

            if (showOfferPanel)
            {
                _panel.offerPanel.SetData(weapon.OfferPrice, weapon.OfferProfit, weapon.OfferEndTime);
            }

            if (showEquipPanel)
            {
                _panel.equipPanel.SetEquippedStatus(weapon.IsEquipped);
            }

            _panel.weaponParamsList.ShowItem(weapon.WeaponParams);

            _panel.loadingImage.SetActive(!weapon.IsLoaded);
            // The spinner rotates half a turn around z every 0.8 s after a 0.3 s delay, looping.
            // Stopping it and resetting the rotation first keeps repeated redraws from stacking
            // tweens on the image.
            if (weapon.IsLoaded == false)
            {
                iTween.Stop(_panel.loadingImage);
                _panel.loadingImage.transform.rotation = Quaternion.identity;
                Hashtable argsR = iTween.Hash("amount", Vector3.forward * 0.5f, "name", "hourglass", "delay",
                    0.3f, "time", 0.8f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop);
                iTween.RotateBy(_panel.loadingImage, argsR);
            }

            WeaponViewer.Inst.OnActiveWeaponChanged(weapon.Id);
        }

        /// <summary>
        /// isOffer selects the offer price over the definition's shop price. Only the entry for
        /// currencyId is kept, so the resource check covers just the chosen currency.
        /// </summary>
        private void OnGuiBuyRequest(string currencyId, bool isOffer)
        {
            // The weapon is captured now, so a selection change while the dialog is open does not
            // alter what gets bought.
            var weapon = _data[SelectedIndex];
            var groundParams = _sharedLogic.Defs.weapons[weapon.Id];
            var priceDict = isOffer
                ? weapon.OfferPrice
                : groundParams.shopPrice;
            var price = priceDict.Where(x => x.Key == currencyId);
            var priceResource = PlayerResources.Create(
                price.ToDictionary(x => x.Key, x => x.Value));

            // Soft-currency purchases go straight to the resource check. Every other currency
            // first asks for confirmation in a modal yes/no dialog.
            if (currencyId == "soft")
            {
                // BuyWeapon runs only when the callback reports enough of the currency. Otherwise
                // nothing more happens here.
                _spendResourcesTool.CheckResource(priceResource, currencyId, (enough, id) =>
                {
                    if (enough)
                    {
                        BuyWeapon(weapon, currencyId, isOffer);
                    }
                });
            }
            else
            {
                var window = _guiManager.Show<Evtedor.Gui.Controllers.SimpleDialog>(DisplayMode.Modal);
                window.InitYesNoDialog("buy_item_dialog_title",
                    Locale.TryGet("buy_item_dialog_question", Locale.TryGet("weapon_name_" + weapon.Id)),
                    Locale.TryGet("yes"), Locale.TryGet("no"));
                window.OnYesCallback += () =>
                {
                    _spendResourcesTool.CheckResource(priceResource, currencyId, (enough, id) =>
                    {
                        if (enough)
                        {
                            BuyWeapon(weapon, currencyId, isOffer);
                        }
                    });
                };
            }
        }

        private void BuyWeapon(WeaponShopItemData weapon, string currencyId, bool isOffer)
        {
            var evnt = MellanoStats.CreateEvent<PurchaseWeaponBoughtEvent>(false);
            // The offer purchase stops here without a command or stats event when the offer id is
            // missing from currentOffers, or when its end time is at or before the provider's
            // current time.
            if (isOffer)
            {
                bool hasOffer = false;
                if (_sharedLogic.Data.self.player.offers.currentOffers.ContainsKey(weapon.OfferId))
                {
                    var endTime = _sharedLogic.Data.self.player.offers.currentOffers[weapon.OfferId].endTime;
                    if (endTime != null)
                    {
                        var time = _timeProvider.GetTime();
                        if (endTime != null && endTime <= time)
                        {
                            hasOffer = true;
                        }
                    }
                }
                else
                {
                    hasOffer = true;
                }

                if (hasOffer)
                    return;
                
                _sharedLogic.Commands.BuyOffer(weapon.OfferId);

                evnt.OfferName = weapon.OfferId;
                // The discount is the offer's profit in that currency divided by the regular price
                // in the same currency.
                evnt.Discount = (float)weapon.OfferProfit[currencyId] /
                                (currencyId == "soft" ? weapon.SoftPrice : weapon.HardPrice);
            }
            else
            {
                _sharedLogic.Commands.BuyWeapon(weapon.Id, currencyId);

                _triggerManager.Trigger("BuyWeapon");

                evnt.WeaponName = weapon.Id;
                evnt.WeaponClass = weapon.Group;
                evnt.Currency = currencyId;
                evnt.Cost = currencyId == "soft" ? weapon.SoftPrice : weapon.HardPrice;
                evnt.WindowName = _guiManager.GetPrevWindowName();
                evnt.OfferName = string.Empty;
                evnt.Discount = 0;
            }
            MellanoStats.SendEvent(evnt);

            // Offers are rechecked after any purchase, and then the selected item is rebuilt so
            // ownership and offer state show the new data.
            _sharedLogic.Commands.CheckCurrentOffers();

            UpdateItem(SelectedIndex);
            UpdateWidgetData();
                        if(!_isStore)
            _panel.inStorePanel.SetActive(_data[SelectedIndex].IsOwned);
        }

        private void OnGuiEquipRequest()
        {
            SetPrimaryWeapon();
        }

        /// <summary>
        /// Called by the list when snapping ends. The guard skips repeat reports for the index that
        /// is already shown, so the model is not reloaded.
        /// </summary>
        private void OnGuiSelectionChanged(int i)
        {
            if (_prevSelectedIndex == i)
            {
                return;
            }

            SelectedIndex = i;
            WeaponViewer.Inst.LoadWeapon(_data[SelectedIndex].BundleName);
            if (!_isStore)
                _panel.inStorePanel.SetActive(_data[SelectedIndex].IsOwned);
            _prevSelectedIndex = SelectedIndex;

            UpdateWidgetData();
        }

        private void OnGuiUpgradeRequest()
        {
            var weapon = _data[SelectedIndex];
            var upgradeScreen = _guiManager.Show<WeaponPanel.WeaponUpgradeScreen>(DisplayMode.Window);
            // The two nulls and false are passed as they stand.
            upgradeScreen.Init(weapon.Id, null, null, false);
        }

        /// <summary>
        /// Fires after the primary weapon changes. It rebuilds the selected item and every other
        /// item still flagged as equipped, so the old primary loses its equipped status and the new
        /// one gains it.
        /// </summary>
        private void OnPrimaryWeaponChanged(string weaponId)
        {
            UpdateItem(SelectedIndex);

            for (int i = 0; i < _data.Count; i++)
            {
                if (i != SelectedIndex && _data[i].IsEquipped == true)
                {
                    UpdateItem(i);
                }
            }
            UpdateWidgetData();
        }

        private void OnNewWeaponsBought(string weaponId, OwnedWeapon ownedWeapon)
        {
        }

        /// <summary>
        /// The command and the EquipWeapon trigger fire only when the selected weapon is not
        /// already primary, so pressing equip on the current primary does nothing.
        /// </summary>
        private void SetPrimaryWeapon()
        {
            var primary = _sharedLogic.Data.self.player.primaryWeaponId;
            var newWeapon = _data[SelectedIndex].Id;

            if (primary != newWeapon)
            {
                _sharedLogic.Commands.SetWeaponPrimary(_data[SelectedIndex].Id);
                _triggerManager.Trigger("EquipWeapon");
            }
        }


        /// <summary>
        /// A weapon that is still available is rebuilt from current data in place. Otherwise its
        /// entry is removed and the whole list is pushed to the widget again.
        /// </summary>
        protected override void UpdateItem(int atIndex)
        {
            WeaponShopItemData oldWeaponData = _data[atIndex];
            if (SharedLogicUtils.IsWeaponAvaliable(_sharedLogic, oldWeaponData.Id))
            {
                WeaponShopItemData weaponData = CreateSingleItem(oldWeaponData.Id);
                _data[atIndex] = weaponData;
                _panel.weaponList.UpdateItem(weaponData, atIndex);
            }
            else
            {
                _data.RemoveAt(atIndex);
                if (SelectedIndex == atIndex)
                {
                    // With 5 items and index 4 selected and removed, Count becomes 4 and the
                    // selection moves to 3. Removing a selected middle index keeps the same
                    // number, which now points at the next weapon. An emptied list gives -1.
                    SelectedIndex = System.Math.Min(SelectedIndex, _data.Count - 1);
                }
                _panel.weaponList.UpdateValues(_data);
            }
        }

        private WeaponShopItemData CreateSingleItem(string id)
        {
            var player = _sharedLogic.Data.GetPlayer();
            var playerWeapons = _sharedLogic.Data.self.player.ownedWeapons;
            var allWeapons = _sharedLogic.Defs.weapons;

            WeaponDef weaponDef = allWeapons[id];

            // TryGetValue leaves 0 when a currency is missing. For example, shopPrice {soft: 500}
            // gives priceSoft 500 and priceHard 0.
            int priceSoft;
            weaponDef.shopPrice.TryGetValue("soft", out priceSoft);
            int priceHard;
            weaponDef.shopPrice.TryGetValue("hard", out priceHard);

            WeaponShopItemData weaponData = new WeaponShopItemData(id
                , Locale.TryGet("weapon_name_" + id)
                , Locale.TryGet("region_label") + " " + weaponDef.parameters["min_region"]
                , playerWeapons.ContainsKey(id)     //weapon.IsOwned
                , !playerWeapons.ContainsKey(id) //weapon.CanBuy
                , (player.primaryWeaponId == id || player.secondaryWeaponId == id)    //weapon.IsEquipped
                , (player.primaryWeaponId == id)  //weapon.IsPrimary
                , (player.secondaryWeaponId == id) //weapon.IsSecondary
                , priceSoft
                , priceHard
                , weaponDef.bundleName
                , WeaponViewer.Inst.IsLoaded(id),
                weaponDef.weaponType,
                weaponDef.group);

            // Builds one stat row per name in WEAPON_PARAMS_LIST. The label is formatted to at
            // most one decimal, so 12.34 shows as "12.3" and 7 shows as "7", while the bar value
            // uses the raw definition parameter.
            foreach (var paramName in WeaponParamsData.WEAPON_PARAMS_LIST)
            {
                float paramValue = GetParamValue(weaponData.Id, paramName, null);
                string paramValueStr = string.Format("{0:0.#}", paramValue);

                WeaponParamsData weaponParams = new WeaponParamsData(paramName,
                    "weapon_param_" + paramName,
                    PARAM_NAME_COLOR_NORMAL, paramValueStr,
                    PARAM_VALUE_COLOR_NORMAL, (float)weaponDef.parameters[paramName], -1, GetParamMaxValue(paramName));
                weaponData.WeaponParams.Add(weaponParams);
            }

            // Offer fields are filled last, on the finished item.
            FillOfferData(id, weaponData);
            return weaponData;
        }

        /// <summary>
        /// The shared-logic and viewer handlers are removed here so that events raised after the
        /// panel is destroyed do not reach this screen.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _sharedLogic.Data.self.player.ownedWeapons.ItemChanged -= OnNewWeaponsBought;
            _sharedLogic.Data.self.player.primaryWeaponIdChanged -= OnPrimaryWeaponChanged;
            UnityEngine.Object.Destroy(_panel);
            WeaponViewer.Inst.OnModelsLoaded -= OnModelsLoaded;
        }

        /// <summary>
        /// Expects the three values in the order GetRestoreParams writes them: index, weapon keys
        /// and store flag. Arrays of any other length are ignored.
        /// </summary>
        public void Restore(object[] restoreParams)
        {
            if (restoreParams.Length == 3)
            {
                // The saved index points into the saved keys, which are in display order; the
                // weapon at it is handed to Init, which would otherwise pick one anew.
                var keys = (List<string>)restoreParams[1];
                var index = (int)restoreParams[0];
                Init(keys, (bool)restoreParams[2], index >= 0 && index < keys.Count ? keys[index] : string.Empty);
                OnGuiSelectionChanged(SelectedIndex);
            }
        }

        public object[] GetRestoreParams()
        {
            // The index saved is the last one reported by the list, not the current SelectedIndex.
            return new object[] { _prevSelectedIndex, _prevWeapons, _isStore };
        }
    }
}
