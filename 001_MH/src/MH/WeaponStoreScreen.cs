/*
 * Shows the player's primary weapon in the shop: localized name and class, its 3D model in the
 * shared WeaponViewer with a spinner until the model reports loaded, and a parameter list. Start
 * does all setup once after dependency injection. CreateSingleItem packs shop data and, for each
 * name in WeaponParamsData.WEAPON_PARAMS_LIST, takes a display value from GetParamValue and a
 * scale maximum from GetParamMaxValue. GetParamValue builds on GetWeaponParameter, which adds
 * every upgrade tier the owned weapon has reached to the base definition value. The buttons open
 * the category picker or the upgrade popup.
 */
using System;
using elravan.clientapi;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using Elravan.Gui;
using Elravan.Locale;
using MH.WeaponPanel.Data;
using UnityDI;
using MH.WeaponPanel;
using Evtedor.Gui;
using evtedor.slapi.defTypes;
using Evtedor.SharedLogic;
using evtedor.slapi.stateTypes;
using UnityObject = UnityEngine.Object;

namespace MH
{
    public class WeaponStoreScreen : GuiController
    {
        [Dependency] private ISharedLogic _sharedLogic;
        [Dependency] private GuiManager _guiManager;

        [SerializeField] private Text _weponName;
        [SerializeField] private Text _weaponClass;

        [SerializeField] public RawImage weaponImage;

        [SerializeField] private WeaponPanelInfoList _paramList;
        
        [SerializeField] private GameObject _loadingIcon;
        
        /// <summary>
        /// This id is read once in Start, and UpgradeWeapon keeps using it even if the primary
        /// weapon changes while the screen is open.
        /// </summary>
        private string _currentWeaponId;
        private WeaponDef _currentWeapon;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            _currentWeaponId = _sharedLogic.Data.self.player.primaryWeaponId;
            _currentWeapon = _sharedLogic.Defs.weapons[_currentWeaponId];
            _weponName.text = Locale.TryGet( "weapon_name_" + _currentWeaponId );

            _weaponClass.text = Locale.TryGet( _currentWeapon.group );

            // The spinner is reset to identity so the loop always starts from the same angle.
            // iTween turns it by half a turn around z every 0.8 s after a 0.3 s delay and repeats
            // until OnModelLoaded hides it.
            _loadingIcon.SetActive(true);
            _loadingIcon.transform.rotation = Quaternion.identity;
            Hashtable ht =
                iTween.Hash(
                    "amount", new Vector3(0, 0, 0.5f),
                    "name", "hourglass",
                    "delay", 0.3f,
                    "time", 0.8f,
                    "easetype", iTween.EaseType.linear,
                    "looptype", iTween.LoopType.loop
                );

            iTween.RotateBy(_loadingIcon, ht);
            GetComponent<WeaponViewerControls>().Initialize(false);
            // The handler is attached before LoadWeapon, so a completion raised during that call
            // still hides the spinner.
            WeaponViewer.Inst.OnModelsLoaded += OnModelLoaded;
            WeaponViewer.Inst.LoadWeapon( _currentWeapon.bundleName );
            WeaponViewer.Inst.OnActiveWeaponChanged( _currentWeaponId );

            WeaponViewer.Inst.interactable = true;

            WeaponShopItemData item = CreateSingleItem( _currentWeaponId );
            _paramList.ShowItem( item.WeaponParams );
        }

        public override bool OnAndroidBackButton()
        {
            _guiManager.Back();
            return true;
        }

        private void OnModelLoaded()
        {
            _loadingIcon.SetActive( false );
        }

        private void OnDestroy()
        {
            WeaponViewer.Inst.OnModelsLoaded -= OnModelLoaded;
        }

        public void ChangeWeapon()
        {
            _guiManager.Show<WeaponPanelSelectCategoryScreen>(DisplayMode.Popup);

        }

        public void UpgradeWeapon()
        {
            var screen = _guiManager.Show<WeaponUpgradeScreen>(DisplayMode.Popup);
            screen.Init(_currentWeaponId, null, null, false);
        }

        private WeaponShopItemData CreateSingleItem( string id )
        {
            // Only WeaponParams of the result is shown here; the remaining fields describe
            // ownership, slot and price for the shop data type.
            Player player = _sharedLogic.Data.GetPlayer();

            Dictionary<string, OwnedWeapon> ownedWeapons = _sharedLogic.Data.self.player.ownedWeapons;
            Dictionary<string, WeaponDef> weapons = _sharedLogic.Defs.weapons;

            WeaponDef weapon = weapons[id];
            int softPrice;
            // TryGetValue leaves the out value at 0 when the currency key is missing, so a weapon
            // without a soft or hard price reports 0.
            weapon.shopPrice.TryGetValue( "soft", out softPrice );

            int hardPrice;
            weapon.shopPrice.TryGetValue( "hard", out hardPrice );


            // The owned and purchasable flags are always opposites, and the equipped flag is true
            // for either the primary or the secondary slot.
            WeaponShopItemData item = new WeaponShopItemData(
                id,
                Locale.TryGet("weapon_name_" + id), // шаблон "weapon_name_" + weaponId
                Locale.TryGet("region_label") + " " + weapon.parameters["min_region"], // шаблон
                ownedWeapons.ContainsKey( id ),
                !ownedWeapons.ContainsKey( id ),
                player.primaryWeaponId == id || player.secondaryWeaponId == id,
                player.primaryWeaponId == id,
                player.secondaryWeaponId == id,
                softPrice, // Цена в soft валюте
                hardPrice, // Цена в hard валюте 
                weapon.bundleName,
                WeaponViewer.Inst.IsLoaded(id),
                weapon.weaponType,
                weapon.group
                );

            // The text shows the upgraded value with at most one decimal (12.34 becomes "12.3",
            // 5.0 becomes "5"). Next to it, the raw definition value and the maximum across all
            // weapons are passed in.
            foreach (string itemParamName in WeaponParamsData.WEAPON_PARAMS_LIST)
            {
                float value = GetParamValue(_sharedLogic, item.Id, itemParamName);
                string valueTxt = string.Format("{0:0.#}", value);

                WeaponParamsData param = new WeaponParamsData(
                    itemParamName, // id
                    "weapon_param_" + itemParamName, // описание, шаблон - "weapon_param_"+id
                    Color.white, // цвет уровня параметра
                    valueTxt, // значение
                    Color.white, // значку цвет
                    (float)weapon.parameters[itemParamName],
                    -1,
                    GetParamMaxValue(_sharedLogic, itemParamName) //максимальное значение параметра
                );
                item.WeaponParams.Add(param);
            }
            return item;
        }

        /// <summary>
        /// Fast-reload weapons derive both rate_of_fire and reload_time from the rate multiplied by
        /// (1 + reload speed boost). Other weapons divide reload_time by that factor. Every other
        /// parameter is the owned value plus an optional extra from upgradeParams. Base values
        /// already include finished upgrades through GetWeaponParameter.
        /// </summary>
        internal static float GetParamValue(ISharedLogic _sharedLogic, string weaponId, string paramId, Dictionary<string, double> upgradeParams = null)
        {

            WeaponDef weaponDef = _sharedLogic.Defs.weapons[weaponId];
            if (weaponDef.fastReload)
            {
                if (paramId == "rate_of_fire" || paramId == "reload_time")
                {
                    float rateOfFire = GetWeaponParameter(_sharedLogic, weaponId, "rate_of_fire");
                    float reloadSpeed = GetWeaponParameter(_sharedLogic, weaponId, "reload_speed_boost");

                    if (upgradeParams != null)
                    {
                        if (upgradeParams.ContainsKey("rate_of_fire"))
                        {
                            rateOfFire += (float)upgradeParams["rate_of_fire"];
                        }

                        if (upgradeParams.ContainsKey("reload_speed_boost"))
                        {
                            reloadSpeed += (float)upgradeParams["reload_speed_boost"];
                        }
                    }

                    // For example, rate 2 with boost 0.5 gives rateOfFire 3, which is returned as
                    // is or as a reload_time of 1/3 ≈ 0.33.
                    rateOfFire *= (1 + reloadSpeed);

                    if (paramId == "rate_of_fire")
                    {
                        return rateOfFire;
                    }
                    else if (paramId == "reload_time")
                    {
                        return 1.0f / rateOfFire;
                    }
                }
            }

            if (!weaponDef.fastReload && paramId == "reload_time")
            {

                float reloadTime = GetWeaponParameter(_sharedLogic, weaponId, "reload_time");
                float reloadSpeed = GetWeaponParameter(_sharedLogic, weaponId, "reload_speed_boost");

                if (upgradeParams != null)
                {
                    if (upgradeParams.ContainsKey("reload_time"))
                    {
                        reloadTime += (float)upgradeParams["reload_time"];
                    }

                    if (upgradeParams.ContainsKey("reload_speed_boost"))
                    {
                        reloadSpeed += (float)upgradeParams["reload_speed_boost"];
                    }
                }

                // For example, reload_time 3 with boost 0.5 gives 3 / 1.5 = 2.
                reloadTime = reloadTime / (1 + reloadSpeed);

                return reloadTime;
            }


            float paramValue = GetWeaponParameter(_sharedLogic, weaponId, paramId);
            // Upgrade parameter maps are sparse: a missing key adds nothing.
            double upgradeValue = 0;
            if (upgradeParams != null) upgradeParams.TryGetValue(paramId, out upgradeValue);
            return (paramValue + (float)upgradeValue);
        }

        /// <summary>
        /// The result is the largest value of this parameter across all weapon definitions,
        /// starting from 0. Every definition must contain the key, since the indexer reads it
        /// directly.
        /// </summary>
        internal static float GetParamMaxValue(ISharedLogic _sharedLogic, string paramId)
        {
            float value = 0f;
            foreach (WeaponDef wpn in _sharedLogic.Defs.weapons.Values)
            {
                value = Mathf.Max((float)wpn.parameters[paramId], value);
            }
            return value;
        }

        internal static float GetWeaponParameter(ISharedLogic _sharedLogic, string weaponId, string parameter)
        {
            WeaponDef weaponDef = _sharedLogic.Defs.weapons[weaponId];
            double defValue = weaponDef.parameters[parameter];

            //если оружие не куплено то вернуть default значения
            if (!_sharedLogic.Data.self.player.ownedWeapons.ContainsKey(weaponId))
            {
                return (float)defValue;
            }

            //суммируем значения от всех апгрейдов
            DispatchingDictionary<string, OwnedUpgrade, OwnedUpgrade> upgrades = _sharedLogic.Data.self.player.ownedWeapons[weaponId].upgrades;
            Dictionary<string, WeaponUpgrade> upgradesDef = _sharedLogic.Defs.weaponUpgrades;
            double upgradedValue = 0;

            foreach (string key in upgrades.Keys)
            {


                string defId = upgrades[key].upgradeId;
                WeaponUpgrade upgradeDef = upgradesDef[defId];

                // A slot not yet in state "Ready" counts one level lower. An upgrade at level 3
                // still in progress counts as 2, so all tiers of its type for that weapon with
                // level up to 2 are summed; once it is Ready, tiers up to 3 are summed.
                int level = upgradeDef.level;
                if (upgrades[key].state.stateId != "Ready")
                {
                    level--;
                }
                if (level <= 0)
                {
                    continue;
                }

                //find all upgrades with same weapon id and type and level not above the current one
                foreach (string defUpgradeName in upgradesDef.Keys)
                {
                    WeaponUpgrade defUpgrade = upgradesDef[defUpgradeName];
                    // Every lower tier of the same type and weapon is added as well, so each
                    // tier's parameters act as a step on top of the tiers below it.
                    if ((defUpgrade.level <= level) && (defUpgrade.type == upgradeDef.type) && (defUpgrade.weaponId == upgradeDef.weaponId))
                    {
                        if (defUpgrade.parameters.ContainsKey(parameter))
                        {
                            upgradedValue += defUpgrade.parameters[parameter];
                        }
                    }
                }
            }

            return (float)(defValue + upgradedValue);
        }

    }
}
