/*
 * Shows the weapon requirements of the chosen mission as a list of items with one shared
 * description panel. UpdateRestriction rebuilds the items from the mission's min and max weapon
 * parameters, measured against the required weapon or the player's primary weapon. A click on an
 * item goes through OnRestrictionItemClick, which keeps at most one item open, fills the
 * description and reports the parameter to upgrade. Update closes the description when input lands
 * outside both the panel and the items. Init must run first, because it creates Restrictions and
 * wires the upgrade button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MH.Trigger;
using MH.Utilities;
using MH.WeaponSystem;
using Elravan.Locale;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using UnityEngine.EventSystems;
using RaycastResult = UnityEngine.EventSystems.RaycastResult;
using UnityEngine.UI;

namespace MH
{
    public class RestrictionController : MonoBehaviour
    {
        private const string RESTRICTION_TAG_PREFIX = "GlobalMap_Restriction_";

        [Dependency]
        private DefData _defData;

        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private TriggerManager _triggerManager;
        [SerializeField]
        private Button _upgradeBtn;

        [SerializeField]
        private Transform _restrictionList;

        [SerializeField]
        private GameObject _hardRestrictionCaption;

        [SerializeField]
        private GameObject _restrictionsCaption;

        [SerializeField]
        private GameObject _restrictionItem;

        [SerializeField] 
        private RestrictionDescriptionController _restrictionDescription;
        

        /// <summary>
        /// Items of the current mission in display order; UpdateRestriction clears and refills it.
        /// </summary>
        public List<MissionRestricionController> Restrictions;
        private MissionPresetDef _missionDef;
        private GameObject _canvas;
        /// <summary>
        /// Selectable of the item whose description is open. While it is null, Update does no
        /// outside-click check.
        /// </summary>
        private Selectable _currentItem;

        /// <summary>
        /// These events start as no-op handlers, so raising them needs no null check.
        /// </summary>
        public event Action<string> OnUpgrade = parameter => { };
        public event Action<string> OnGoToShop = weaponId => { };
        public event Action<string> OnEquipWeapon = weaponId => { };

        public Action<string> _onRestrictionItemClick = paramName => { };

        private bool _showImproveButton = true;

        private void OnDestroy()
        {
            // Removes the listener added in Init.
            _upgradeBtn.onClick.RemoveAllListeners();
        }

        void Update()
        {
            // Runs only while a description is open and input arrives outside the description
            // panel. Raycasts go through the root canvas cached in Init.
            if (_currentItem && _currentItem.interactable && InputUtils.HasInput() && 
                !InputUtils.IsPointerOverUIObject(EventSystem.current, _canvas, _restrictionDescription.gameObject))
            {
                // Input over any restriction item is skipped here, so only input over neither the
                // panel nor the items closes the description.
                if (!InputUtils.IsPointerOverUIObjects(EventSystem.current, _canvas,
                    Restrictions.Select(r => r.gameObject)))
                {
                    _restrictionDescription.gameObject.SetActive(false);
                    var restrictionController = Restrictions.FirstOrDefault(r => r.IsSelected);
                    if (restrictionController != null)
                    {
                        restrictionController.ChangeArrowVisibility();
                    }

                    _currentItem = null;
                }
            }
        }

        /// <summary>
        /// Sets the display priority. OrderByDescending on the index puts weapon (4) first, then
        /// weapon_group, damage and stability, then max_zoom (0). Any key not listed gets -1 and
        /// comes last.
        /// </summary>
        private string[] restrictionOrder = new string[] {"max_zoom", "stability", "damage", "weapon_group", "weapon"};     

        public void Init(Action<string> onRestrictionItemClick = null, bool showImproveButton = true)
        {
            ContainerHolder.Container.BuildUp(this);
            _showImproveButton = showImproveButton;
            Restrictions = new List<MissionRestricionController>();
            _restrictionDescription.gameObject.SetActive(false);
            _upgradeBtn.onClick.AddListener(OnClick);
            // Replaces the default no-op handler. The argument may be null, which is why the call
            // site checks for null.
            _onRestrictionItemClick = onRestrictionItemClick;
            // The root object holds the canvas that Update raycasts against.
            _canvas = transform.root.gameObject;
        }

        private void OnHide()
        {
            if (!IsPointerOverUIObjects(transform.root.GetComponent<Canvas>(), Input.mousePosition,
                Restrictions.Select(r => r.gameObject)))
            {
                var restrictionController = Restrictions.FirstOrDefault(r => r.IsSelected);
                if (restrictionController != null)
                {
                    restrictionController.ChangeArrowVisibility();
                }

                _restrictionDescription.gameObject.SetActive(false);
            }
        }

        private bool IsPointerOverUIObjects(Canvas canvas, Vector2 screenPosition, IEnumerable<GameObject> targets)
        {
            var eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = screenPosition;

            GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();

            List<RaycastResult> results = new List<RaycastResult>();
            uiRaycaster.Raycast(eventDataCurrentPosition, results);
            return results.Any(r => targets.Contains(r.gameObject));
        }

        public void OnRestrictionItemClick(MissionRestricionController _item)
        {
            if (_item == null)
            {
                return;
            }

            foreach (var restriction in Restrictions)
            {
                // && binds tighter than ||. The clicked item is always toggled, and any other item
                // still selected is toggled as well, so at most one stays open. Clicking the open
                // item again toggles it closed.
                if (restriction.IsSelected && _item != restriction || _item == restriction)
                {
                    restriction.ChangeArrowVisibility();
                }

                if (_item == restriction)
                {
                    // IsSelected is read after the toggle, so the panel follows the item's new
                    // state.
                    _restrictionDescription.gameObject.SetActive(restriction.IsSelected);
                    _restrictionDescription.UpdateContent(_item, _showImproveButton);
                    if (_item.Level != 2)
                    {
                        _triggerManager.Trigger("OpenRestrictionTip");
                    }
                    // Stored so that Update can close this description on an outside click.
                    _currentItem = restriction.GetComponent<Selectable>();
                }
            }

            if (_onRestrictionItemClick != null)
            {
                // Level 2 items send an empty parameter name, so the caller gets nothing to
                // upgrade.
                _onRestrictionItemClick(_item.Level != 2 ? _item.paramToUpgrade : string.Empty);
            }
        }

        public void UpdateRestriction(string missionId)
        {
            if (string.IsNullOrEmpty(missionId))
            {
                return;
            }

            _missionDef = _defData.missions[missionId];
            // Collective missions hide the panel, but the list below is still rebuilt.
            gameObject.SetActive(_missionDef.type != "Collective");
            _restrictionDescription.gameObject.SetActive(false);
            _restrictionList.ClearChildren();
            Restrictions.Clear();

            var isHard = false;
            // Requirements are measured on the mission's required weapon if it names one,
            // otherwise on the player's primary weapon.
            string weaponId = _missionDef.requiredWeapon ?? _sharedLogic.Data.self.player.primaryWeaponId;
            WeaponDef weaponDef = _sharedLogic.Defs.weapons[weaponId];
            WeaponPreset weaponPreset = new WeaponPreset(weaponDef, weaponId);

            // When a mission requires a specific weapon or weapon group, its damage requirement
            // gets no item of its own.
            var weaponRestriction = _missionDef.minWeaponParams.ContainsKey("weapon") ||
                                    _missionDef.minWeaponParams.ContainsKey("weapon_group");

            var orderedSource = _missionDef.minWeaponParams.OrderByDescending(p => Array.IndexOf(restrictionOrder, p.Key));
            foreach (var minWeaponParam in orderedSource)
            {
                // Each parameter needs both a min and a max entry; a min without a max is logged
                // and left out.
                if (!_missionDef.maxWeaponParams.ContainsKey(minWeaponParam.Key))
                {
                    Debug.LogWarning("Can't find max restriction " + minWeaponParam.Key);
                    continue;
                }

                if (weaponRestriction && minWeaponParam.Key == "damage")
                {
                    continue;
                }

                var restriction = Instantiate(_restrictionItem) as GameObject;
                restriction.transform.SetParent(_restrictionList, false);
                restriction.tag = RESTRICTION_TAG_PREFIX + minWeaponParam.Key;
                var restrictionController = restriction.GetComponent<MissionRestricionController>();
                // The last argument tells the item whether the mission has a damage requirement at
                // all, even when that requirement has no item.
                restrictionController.Init(missionId, weaponPreset, minWeaponParam.Key, OnRestrictionItemClick,
                    _missionDef.minWeaponParams.ContainsKey("damage"));
                isHard = isHard || restrictionController.IsHard;

                Restrictions.Add(restrictionController);
            }

            _restrictionsCaption.SetActive(!isHard);
            _hardRestrictionCaption.SetActive(isHard);
        }

        private void OnClick()
        {
            // Runs the action of the open item. First throws InvalidOperationException when no
            // item is selected.
            var restrictionController = Restrictions.First(r => r.IsSelected);
            restrictionController.action.Invoke();
        }
    }
}
