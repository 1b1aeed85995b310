/*
 * Turns one mission restriction (a required weapon, a weapon group, elf vision time or a numeric
 * weapon parameter) into a 0–2 status level, a localized rich-text label, an action label and a
 * click action. Init is the entry point and must run before anything else. It injects
 * dependencies, loads the mission definition and gets the level from GetWeaponRestrictionLevel. It
 * then picks an owned weapon that meets every requirement through CanMeetAllRequirementsWithWeapon
 * and builds the texts and action for the restriction type. The action opens the upgrade screen or
 * the weapon shop through GuiManager. OnClick and ChangeArrowVisibility let the parent list react
 * to this element and track which one is selected.
 */
using Evtedor.Gui;
using Evtedor.SharedLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using Elravan.Locale;
using evtedor.slapi.stateTypes;
using evtedor.slapi.defTypes;
using MH.WeaponSystem;
using MH.WeaponPanel;

namespace MH
{
    public class MissionRestricionController : MonoBehaviour
    {
        /// <summary>
        /// Keys in ParamName and in the mission's parameter dictionaries that mark an identity
        /// check on the weapon or its group rather than a numeric threshold.
        /// </summary>
        private const string WEAPON_RESTRICTION = "weapon";
        private const string WEAPON_GROUP_RESTRICTION = "weapon_group";

        /// <summary>
        /// Filled by ContainerHolder.Container.BuildUp, which Init calls itself, so Init works even
        /// if it runs before Start.
        /// </summary>
        [Dependency]
        private GuiManager _guiManager;
        [Dependency]
        private evtedor.slapi.defTypes.DefData _defData;
        [Dependency]
        private ISharedLogic _sharedLogic;

        [SerializeField]
        private Image _backgroundIcon;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Image _AlarmIcon;
        [SerializeField]
        private Image _arrowIcon;
        [SerializeField]
        private Text _label;
        /// <summary>
        /// Every ParamName used, and every weapon group in lower case, needs an entry here, because
        /// Init reads the icon of the match directly.
        /// </summary>
        [Serializable]
        public class RestrigtionToIcon
        {
            public string paramName;
            public Sprite icon;
        }
        public enum RestrictionType
        {
            weapon = 0,
            weaponGroup = 1,
            elfVision = 2,
            upgrade = 3,
        }
        /// <summary>
        /// Assigned in Init, and the Is* properties and requirement checks read it, so none of them
        /// can be used before Init.
        /// </summary>
        public MissionPresetDef _missionDef;
        private string _missionId;

        public RestrictionType restrictionType = RestrictionType.weapon;

        [SerializeField]
        private RestrigtionToIcon[] _sprites;

        public string RestrictionText = string.Empty;
        public string ActionText = string.Empty;
        public Action action = () => { };

        private Action<MissionRestricionController> _onClick = (c) => { };
        public string requiredWeaponId;
        public bool RequiredWeaponOwned;
        public bool RequiredWeaponEquipped;
        /// <summary>
        /// True when Level is 0; elf vision restrictions are always hard.
        /// </summary>
        public bool IsHard { get; private set; }
        /// <summary>
        /// 0 means below the mission minimum, 1 means between minimum and maximum, 2 means at or
        /// above the maximum; it drives the colours and the alarm icon.
        /// </summary>
        public int Level { get; private set; }
        /// <summary>
        /// The value -1 means the damage check was not combined into this restriction; these fields
        /// are only set when Init gets weaponRestrictionWithDamage.
        /// </summary>
        public int damageRestrictionLevel = -1;
        public int groupRestrictionLevel = -1;
        public int weaponRestrictionLevel = -1;
        public string paramToUpgrade = string.Empty;
        public bool IsSelected { get; private set; }
        public string ParamName { get; private set; }
        /// <summary>
        /// Needs both the matching key and a non-empty requiredWeapon, so a "weapon" key with no
        /// weapon set falls through to the later type checks in Init.
        /// </summary>
        public bool IsWeaponRestriction { get { return this.ParamName == WEAPON_RESTRICTION && !string.IsNullOrEmpty(_missionDef.requiredWeapon); } }
        public bool IsWeaponGroupRestriction { get { return this.ParamName == WEAPON_GROUP_RESTRICTION && !string.IsNullOrEmpty(_missionDef.requiredWeaponGroup); } }
        public bool CanMeetRequirementsWithOwnedWeapon
        {
            get
            {
                // Where(w => true) only turns the dictionary into an IEnumerable, so the group
                // filter below can reassign the same variable.
                var weapons = _sharedLogic.Data.self.player.ownedWeapons.Where(w => true);

                if (_missionDef.requiredWeaponGroup != null)
                {
                    // The sequence is filtered by the group only when the mission names a group;
                    // otherwise every owned weapon is tried against ParamName.
                    weapons = weapons.Where(w => _sharedLogic.Defs.weapons[w.Key].group == this._missionDef.requiredWeaponGroup);
                }

                foreach (var weapon in weapons)
                {
                    if (CanMeetRequirementsWithWeapon(weapon.Key))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool CanMeetRequirementsWithWeapon(string weaponId)
        {
            return this.CanMeetRequirementsWithWeapon(weaponId, this.ParamName);
        }

        /// <summary>
        /// Adds the weapon's base value to every upgrade definition for that weapon that raises the
        /// parameter, and compares the total with the mission maximum, not the minimum. For
        /// example, base damage 40 with upgrades of +10 and +15 gives 65, which meets a maximum of
        /// 60.
        /// </summary>
        public bool CanMeetRequirementsWithWeapon(string weaponId, string paramName)
        {
            WeaponDef weaponDef = _sharedLogic.Defs.weapons[weaponId];
            IEnumerable<KeyValuePair<string, WeaponUpgrade>> defUpgrades = _sharedLogic.Defs.weaponUpgrades.Where(u => u.Value.weaponId == weaponId && u.Value.parameters.ContainsKey(paramName) && u.Value.parameters[paramName] > 0);
            var fullValue = weaponDef.parameters[paramName];
            foreach (var defUpgrade in defUpgrades)
            {
                fullValue += defUpgrade.Value.parameters[paramName];
            }
            if (this._missionDef.maxWeaponParams[paramName] <= fullValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every key in maxWeaponParams must pass. The weapon key needs the exact id, the group key
        /// needs the same group, and any other key needs the fully upgraded value to reach its
        /// maximum. An empty dictionary passes.
        /// </summary>
        public bool CanMeetAllRequirementsWithWeapon(string weaponId)
        {
            foreach (var param in _missionDef.maxWeaponParams)
            {
                if (param.Key == WEAPON_RESTRICTION)
                {
                    if (weaponId != _missionDef.requiredWeapon)
                        return false;
                }
                else if (param.Key == WEAPON_GROUP_RESTRICTION)
                {
                    if (_defData.weapons[weaponId].group != _missionDef.requiredWeaponGroup)
                        return false;
                }
                else if (!CanMeetRequirementsWithWeapon(weaponId, param.Key))
                {
                    return false;
                }
            }
            return true;
        }

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        /// <summary>
        /// ParamName and _missionDef are set before GetWeaponRestrictionLevel and the type choice,
        /// because both read IsWeaponRestriction and IsWeaponGroupRestriction, which depend on
        /// those two fields.
        /// </summary>
        public void Init(string missionId, WeaponPreset weaponPreset, string paramName, Action<MissionRestricionController> onClick, bool weaponRestrictionWithDamage = false)
        {
            ContainerHolder.Container.BuildUp(this);

            this._onClick = onClick;
            ParamName = paramName;
            _missionId = missionId;

            _missionDef = _defData.missions[missionId];
            // The mission's min and max dictionaries must both contain paramName, including the
            // weapon and group keys.
            var minParameterValue = _missionDef.minWeaponParams[paramName];
            var maxParameterValue = _missionDef.maxWeaponParams[paramName];
            Level = GetWeaponRestrictionLevel(weaponPreset, paramName, minParameterValue, maxParameterValue);

            // The weapon check comes first, then the group, then elf vision; any other parameter
            // is treated as a numeric upgrade.
            if (IsWeaponRestriction) this.restrictionType = RestrictionType.weapon;
            else if (IsWeaponGroupRestriction) this.restrictionType = RestrictionType.weaponGroup;
            else if (ParamName == "elf_vision_time") this.restrictionType = RestrictionType.elfVision;
            else this.restrictionType = RestrictionType.upgrade;

            var weaponDef = default(WeaponDef);
            // Writes the colour bytes as two hex digits each, so Color.green gives
            // <color=#00FF00>value</color>.
            var colorMask = "<color=#{0:X02}{1:X02}{2:X02}>{3}</color>";
            // Sorted by base damage in descending order, so the first owned weapon that meets all
            // requirements is the one with the highest base damage.
            var ownedWeapons = _sharedLogic.Data.self.player.ownedWeapons
                .OrderByDescending(w => _sharedLogic.Defs.weapons[w.Key].parameters["damage"]).ToList();
            foreach (var ownedWeapon in ownedWeapons)
            {
                if (CanMeetAllRequirementsWithWeapon(ownedWeapon.Key))
                {
                    this.requiredWeaponId = ownedWeapon.Key;
                    RequiredWeaponOwned = true;
                    break;
                }
            }
            switch (this.restrictionType)
            {
                case RestrictionType.weapon:
                    this.RequiredWeaponEquipped = _sharedLogic.Data.GetPlayer().primaryWeaponId == _missionDef.requiredWeapon || (_sharedLogic.Data.GetPlayer().secondaryWeaponId != null && _sharedLogic.Data.GetPlayer().secondaryWeaponId == _missionDef.requiredWeapon);
                    weaponDef = _defData.weapons[_missionDef.requiredWeapon];
                    // Combines the weapon check with a damage threshold: Level becomes the lower
                    // of the two. For example, an equipped weapon (2) with damage between min and
                    // max (1) gives Level 1 and an orange label.
                    if (weaponRestrictionWithDamage)
                    {
                        var minparam = _missionDef.minWeaponParams["damage"];
                        var maxparam = _missionDef.maxWeaponParams["damage"];

                        if (weaponPreset.Damage < minparam)
                        { damageRestrictionLevel = 0; }
                        else if (weaponPreset.Damage < maxparam)
                        { damageRestrictionLevel = 1; }
                        else
                        { damageRestrictionLevel = 2; };
                        weaponRestrictionLevel = this.Level;
                        Level = Mathf.Min(damageRestrictionLevel, Level);

                        // The figure shown is the minimum while damage is below it, and otherwise
                        // the maximum to aim for.
                        float val = damageRestrictionLevel == 0 ? (float)minparam : (float)maxparam;
                        Color32 color = Level == 2 ? Color.green : Level == 1 ? new Color(1.0f, 0.65f, 0.0f) : Color.red;
                        string score = string.Format(colorMask, color.r, color.g, color.b, val);
                        RestrictionText = string.Format(Locale.TryGet("weapon_with_damage"), Locale.TryGet(weaponDef.name), score);
                    }
                    else RestrictionText = Locale.TryGet(weaponDef.name);
                    // If the weapon is not equipped, the shop opens: "buy" when no owned weapon
                    // qualifies, "change" otherwise. If it is equipped but damage is not yet
                    // green, damage upgrade is offered. When neither applies, ActionText stays
                    // empty and action stays the no-op.
                    if (!this.RequiredWeaponEquipped)
                    {
                        if (!this.RequiredWeaponOwned)
                            this.ActionText = Locale.TryGet("global_map_buy_weapon");
                        else
                            this.ActionText = Locale.TryGet("global_map_change_weapon");
                        this.action = () => { GoToShop(_missionDef.requiredWeapon); };
                    }
                    else if (damageRestrictionLevel != -1 && damageRestrictionLevel < 2)
                    {
                        this.ActionText = Locale.TryGet("global_map_upgrade_weapon");
                        this.action = () => { UpgradeWeapon("damage"); };
                        paramToUpgrade = "damage";
                    }
                    IsHard = Level == 0;
                    break;
                case RestrictionType.weaponGroup:
                    if (this.requiredWeaponId == string.Empty)
                    {
                        // OrderByDescending on a bool puts weapons with a "soft" shop price first,
                        // so the first of those that meets all requirements is chosen.
                        var requiredWeapons = _defData.weapons
                            .Where(w => w.Value.group == _missionDef.requiredWeaponGroup)
                            .OrderByDescending(w => w.Value.shopPrice.ContainsKey("soft"));
                        foreach (var weapon in requiredWeapons)
                        {
                            if (CanMeetAllRequirementsWithWeapon(weapon.Key))
                            {
                                requiredWeaponId = weapon.Key;
                                break;
                            }
                        }
                    }

                    // Equipped here means that the chosen weapon id is the primary or secondary
                    // weapon.
                    this.RequiredWeaponEquipped = _sharedLogic.Data.GetPlayer().primaryWeaponId == requiredWeaponId || (_sharedLogic.Data.GetPlayer().secondaryWeaponId != null && _sharedLogic.Data.GetPlayer().secondaryWeaponId == requiredWeaponId);

                    if (weaponRestrictionWithDamage)
                    {
                        weaponDef = this._sharedLogic.Defs.weapons[this.requiredWeaponId];
                        var minparam = _missionDef.minWeaponParams["damage"];
                        var maxparam = _missionDef.maxWeaponParams["damage"];

                        if (weaponPreset.Damage < minparam)
                        { damageRestrictionLevel = 0; }
                        else if (weaponPreset.Damage < maxparam)
                        { damageRestrictionLevel = 1; }
                        else
                        { damageRestrictionLevel = 2; };

                        groupRestrictionLevel = this.Level;
                        Level = Mathf.Min(damageRestrictionLevel, Level);

                        float val = damageRestrictionLevel == 0 ? (float)minparam : (float)maxparam;
                        Color32 color = Level == 2 ? Color.green : Level == 1 ? new Color(1.0f, 0.65f, 0.0f) : Color.red;
                        string score = string.Format(colorMask, color.r, color.g, color.b, val);
                        RestrictionText = string.Format(Locale.TryGet("weapon_with_damage"), Locale.TryGet(_missionDef.requiredWeaponGroup), score);
                    }
                    else RestrictionText = Locale.TryGet(_missionDef.requiredWeaponGroup);

                    if (!this.RequiredWeaponEquipped)
                    {
                        if (!this.RequiredWeaponOwned)
                            this.ActionText = Locale.TryGet("global_map_buy_weapon");
                        else
                            this.ActionText = Locale.TryGet("global_map_change_weapon");
                        this.action = () => { GoToShop(this.requiredWeaponId); };
                    }
                    else if (damageRestrictionLevel != -1 && damageRestrictionLevel < 2)
                    {
                        this.ActionText = Locale.TryGet("global_map_upgrade_weapon");
                        this.action = () => { UpgradeWeapon("damage"); };
                        paramToUpgrade = "damage";
                    }
                    IsHard = Level == 0;
                    break;
                case RestrictionType.elfVision:
                    // Elf vision always offers the shop for requiredWeaponId, which Init set only
                    // if an owned weapon met every requirement.
                    RestrictionText = Locale.TryGet(ParamName);
                    ActionText = Locale.TryGet("global_map_change_weapon");
                    action = () => { GoToShop(requiredWeaponId); };
                    IsHard = true;
                    break;
                case RestrictionType.upgrade:
                    // For numeric restrictions, equipped means that the primary weapon, or the
                    // secondary weapon if one is set, meets every mission requirement, not only
                    // this parameter.
                    this.RequiredWeaponEquipped = this.CanMeetAllRequirementsWithWeapon(_sharedLogic.Data.GetPlayer().primaryWeaponId) || (_sharedLogic.Data.GetPlayer().secondaryWeaponId != null && this.CanMeetAllRequirementsWithWeapon(_sharedLogic.Data.GetPlayer().secondaryWeaponId));
                    // Shows the minimum while red and the maximum otherwise. With min 30, max 50
                    // and a preset value of 35, Level is 1 and 50 is shown in orange.
                    float val2 = Level == 0 ? (float)minParameterValue : (float)maxParameterValue;
                    Color32 color2 = Level == 2 ? Color.green : Level == 1 ? new Color(1.0f, 0.65f, 0.0f) : Color.red;
                    string score2 = string.Format(colorMask, color2.r, color2.g, color2.b, val2);
                    RestrictionText = string.Format(Locale.TryGet(paramName), score2);
                    // Upgrade is offered only when a qualifying weapon is both owned and equipped;
                    // owned but not equipped means switching in the shop.
                    if (RequiredWeaponOwned)
                    {
                        if (RequiredWeaponEquipped)
                        {
                            ActionText = Locale.TryGet("global_map_upgrade_weapon");
                            action = () => { UpgradeWeapon(ParamName); };
                            paramToUpgrade = ParamName;
                        }
                        else
                        {
                            ActionText = Locale.TryGet("global_map_change_weapon");
                            action = () => { GoToShop(requiredWeaponId); };
                        }
                    }
                    else
                    {
                        ActionText = Locale.TryGet("global_map_buy_weapon");
                        // Takes the first weapon definition in the mission's group whose fully
                        // upgraded value reaches the maximum for ParamName; FirstOrDefault gives
                        // null when none does.
                        requiredWeaponId = _defData.weapons.Where(w => w.Value.group == _missionDef.requiredWeaponGroup && CanMeetRequirementsWithWeapon(w.Key)).Select(w => w.Key).FirstOrDefault();
                        action = () => { GoToShop(requiredWeaponId); };
                    }
                    IsHard = Level == 0;
                    break;
            }
            // When no click handler is given, line breaks in the text become spaces.
            if (onClick == null)
            {
                RestrictionText = RestrictionText.Replace("\n", " ");
            }
            // Green for 2, orange for 1, red for 0; the arrow takes the same colour but stays
            // hidden until ChangeArrowVisibility shows it.
            _backgroundIcon.color = (Level == 2) ? Color.green : (Level == 1) ? new Color(1.0f, 0.65f, 0.0f) : Color.red;
            _arrowIcon.color = _backgroundIcon.color;
            _arrowIcon.gameObject.SetActive(false);

            RestrigtionToIcon iconB = null;
            // A group restriction finds its sprite by the lower-case group id; all others find it
            // by ParamName.
            if (restrictionType == RestrictionType.weaponGroup)
                iconB = _sprites.Where(s => s.paramName == _missionDef.requiredWeaponGroup.ToLower()).FirstOrDefault();
            else
                iconB = _sprites.Where(s => s.paramName == ParamName).FirstOrDefault();

            _icon.sprite = iconB.icon;
            _icon.SetNativeSize();
            // The alarm shows whenever the restriction is not fully met.
            _AlarmIcon.gameObject.SetActive(Level != 2);
            // The label is optional; without it the text is only kept in RestrictionText for the
            // caller.
            if (_label != null)
            {
                _label.text = RestrictionText;
                _label.color = _backgroundIcon.color;
            }
        }

        /// <summary>
        /// Opens the upgrade screen for the mission's requiredWeapon, with the mission id and the
        /// parameter to raise.
        /// </summary>
        private void UpgradeWeapon(string param)
        {
            var weaponUpdateScreen = _guiManager.Show<WeaponUpgradeScreen>();
            weaponUpdateScreen.Init(_missionDef.requiredWeapon, _missionId, param, false);
        }

        private void GoToShop(string weaponId)
        {
            if (string.IsNullOrEmpty(weaponId))
                return;
            var weaponDef = this._sharedLogic.Defs.weapons[weaponId];
            // The weapon's weaponType must match a ShopFilter name exactly, because Enum.Parse is
            // case-sensitive here and throws an ArgumentException otherwise.
            var filterType = (ShopFilter)Enum.Parse(typeof(ShopFilter), weaponDef.weaponType);

            var filters = ShopUtils.GetFilterKeys(this._sharedLogic, filterType, false);

            // The shop opens only when filter keys exist for that weapon type; otherwise the click
            // does nothing.
            if (filters != null && filters.Count > 0)
            {
                var shopScreen = _guiManager.Show<WeaponShopScreen>();
                shopScreen.Init(filters, false, weaponId);
            }
        }

        /// <summary>
        /// A weapon restriction gives 2 only if the required weapon is owned and equipped as
        /// primary or secondary, and 0 otherwise, never 1. A group restriction gives 2 if an
        /// equipped weapon is in the group. Otherwise it gives 1 when the group minimum is 0, else
        /// 0. A numeric parameter compares the preset value: with min 30 and max 50, 25 gives 0, 40
        /// gives 1 and 50 gives 2.
        /// </summary>
        public int GetWeaponRestrictionLevel(WeaponPreset weaponPreset, string parameterName, double minParameterValue, double maxParameterValue)
        {
            if (this.IsWeaponRestriction)
            {
                OwnedWeapon weapon;
                if (!_sharedLogic.Data.self.player.ownedWeapons.TryGetValue(_missionDef.requiredWeapon, out weapon))
                    return 0;
                var player = _sharedLogic.Data.GetPlayer();
                var equiped = player.primaryWeaponId == _missionDef.requiredWeapon || player.secondaryWeaponId == _missionDef.requiredWeapon;
                return equiped ? 2 : 0;
            }
            else if (this.IsWeaponGroupRestriction)
            {
                var player = _sharedLogic.Data.GetPlayer();
                var playerWeapons = _sharedLogic.Defs.weapons.Where(w => w.Value.group == _missionDef.requiredWeaponGroup && (w.Key == player.primaryWeaponId || w.Key == player.secondaryWeaponId));
                var check = playerWeapons.Count() > 0;
                if (!check)
                    return minParameterValue == 0 ? 1 : 0;
                return 2;
            }
            else
            {
                var value = weaponPreset.GetValue(parameterName);
                if (value < minParameterValue)
                    return 0;
                if (value < maxParameterValue)
                    return 1;
                return 2;
            }
        }

        /// <summary>
        /// Toggles the arrow and copies its state to IsSelected. IsActive reflects whether the
        /// arrow is active and enabled, so an inactive parent also reads as not selected.
        /// </summary>
        public void ChangeArrowVisibility()
        {
            this._arrowIcon.gameObject.SetActive(!this._arrowIcon.IsActive());
            this.IsSelected = this._arrowIcon.IsActive();
        }

        /// <summary>
        /// Passes this element to the callback from Init, so one handler can serve a whole list of
        /// restrictions.
        /// </summary>
        public void OnClick()
        {
            this._onClick(this);
        }
    }
}
