/*
 * Lists a mission's minimum weapon parameters against the player's primary weapon, with an improve
 * button and a main action button. Init picks captions by whether the restriction is hard. It
 * builds one row per restriction from the mission definition and keeps the action of the
 * lowest-level row for the improve button. Either button runs its action and then closes the
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MH;
using MH.WeaponSystem;
using Elravan.Gui;
using Evtedor.Gui.Controllers.Elements;
using Elravan.Network;
using Evtedor.SharedLogic;
using Evtedor.Server;
using MH.Missions;

using UnityEngine;
using UnityEngine.UI;
using Evtedor.Gui.Controllers;
using Evtedor.Gui;
using HideInInspector = UnityEngine.HideInInspector;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using Elravan.Logger;
using Elravan.Utils;
using evtedor.slapi;
using UnityDI;

namespace MH {
  public class RestrictionsScreen : GuiController {

    [Dependency] ISharedLogic _sharedLogic;
    [Dependency] GuiManager _guiManager;
    [SerializeField] Transform _restrictionsList;
    [SerializeField] GameObject _restrictionItem;
    [SerializeField] WeaponPanelStarter _weaponPanelStarter;
    [SerializeField] Text _caption;
    [SerializeField] Text _description;
    [SerializeField] Text _actionText;
    [SerializeField] Text _improveActionText;
    [SerializeField] Image _actionImage;
    [SerializeField] Color _hardColor;

    Action _action;
    Action _improveAction;

    MissionPresetDef _missionDef;


    string[] restrictionOrder = new string[] { "max_zoom", "stability", 
                                               "damage", "weapon_group", "weapon" };
    List<MissionRestricionController> _restrictions;

    public void Init(bool isHard, string missionId, Action action) {
      // An empty mission id leaves the screen unbuilt and both actions unset.
      if (string.IsNullOrEmpty(missionId))
        return;

      ContainerHolder.Container.BuildUp(this);

      _caption.text = Elravan.Locale.Locale.TryGet(isHard ? "required_params_wnd_caption" : "recomended_params_wnd_caption");
      _description.text = Elravan.Locale.Locale.TryGet(isHard ? "required_params_wnd_message" : "recomended_params_wnd_message");
      _actionText.text = Elravan.Locale.Locale.TryGet(isHard ? "back_to_map_btn" : "start_mission_btn");
      _improveActionText.text = Elravan.Locale.Locale.TryGet("improve_btn");
      // A hard restriction turns the main button red and labels it as a return to the map instead
      // of starting the mission.
      if (isHard) {
        _actionImage.GetComponent<ColoredButton>().SetColor(ColoredButton.ColorPreset.Red);
      }

      _restrictionsList.ClearChildren();
      _missionDef = _sharedLogic.Defs.missions[missionId];

      var weaponId = _sharedLogic.Data.self.player.primaryWeaponId;

      var weaponDef = _sharedLogic.Defs.weapons[weaponId];
      var preset = new WeaponPreset(weaponDef, weaponId);

      bool isWeaponMissionType = _missionDef.minWeaponParams.ContainsKey("weapon") || _missionDef.minWeaponParams.ContainsKey("weapon_group");
      _restrictions = new List<MissionRestricionController>();
      // Keys are ordered by their position in restrictionOrder, descending: weapon, weapon_group,
      // damage, stability, max_zoom. Keys not in that array get index −1 and come last.
      var preOrdered = _missionDef.minWeaponParams.OrderByDescending(p => Array.IndexOf(restrictionOrder, p.Key));
      foreach (var kvp in preOrdered) {
        // A parameter without a matching maximum is logged and gets no row.
        if (!_missionDef.maxWeaponParams.ContainsKey(kvp.Key)) {
          Debug.LogWarning("Can't find max restriction " + kvp.Key);
          continue;
        }

        // Weapon or weapon-group missions show no separate damage row, but each row is still told
        // whether a damage minimum exists.
        if (isWeaponMissionType && kvp.Key == "damage") {
          continue;
        }

        GameObject obj = (GameObject)Instantiate(_restrictionItem);
        obj.transform.SetParent(_restrictionsList, false);
        MissionRestricionController item = obj.GetComponent<MissionRestricionController>();
        item.Init(missionId, preset, kvp.Key, null, _missionDef.minWeaponParams.ContainsKey("damage"));
        _restrictions.Add(item);
      }

      // Only rows below level 2 are kept, lowest level first. The first one supplies the improve
      // action and its button text. When no row is kept, the generic improve label stays and
      // _improveAction is left unchanged.
      _restrictions = _restrictions.Where(r => r.Level < 2).OrderBy(r => r.Level).ToList();

      var found = _restrictions.FirstOrDefault();
      if (found != null) {
        _improveAction = found.action;
        _improveActionText.text = found.ActionText;
      }

      _action = action;
    }

    /// <summary>
    /// Both buttons close the screen even when their action is null.
    /// </summary>
    public void OnImproveBtn() {
      if (_improveAction != null)
        _improveAction();
      Close();
    }

    public void OnActionBtn() {
      if (_action != null)
        _action();
      Close();
    }


  }

}
