/*
 * Builds the mission buttons of one region on the global map and tracks which one is selected.
 * Init injects dependencies and builds the list. UpdateRegion can be called again to rebuild the
 * list from current player state, and it keeps the selection only if that mission still exists.
 * Clicks on an item come back through OnMissionSelected into SelectMision. SelectMision moves the
 * highlight, may send a SelectMission command during the tutorial, and raises
 * OnCurrentMissionChanged with the region and mission ids.
 */
using System;
using System.Collections.Generic;
using MH.Tutorial;
using Elravan.Gui;
using Elravan.Locale;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class RegionController : MonoBehaviour
    {
        /// <summary>
        /// Placeholder value in a region's mission list; it is skipped when buttons are built.
        /// </summary>
        public const string LastMissionId = "__LastMission__";
        private const string GlobalMapMissionPrefix = "GlobalMap_Mission_";

        public event Action<string, string> OnCurrentMissionChanged;

        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private GuiManager _guiManager;

        [Dependency]
        private TutorialManager _tutorialManager;

        [SerializeField]
        private Transform _missionsContainer;

        [SerializeField]
        private GameObject _missionItem;

        private string _regionId;

        /// <summary>
        /// Maps each mission id to its item. UpdateRegion rebuilds it, and SelectMision uses it to
        /// re-highlight items.
        /// </summary>
        private Dictionary<string, MissionItemController> _missions;

        private string _selectedMissionId;
        
        public void Init(string regionId)
        {
            ContainerHolder.Container.BuildUp(this);

            _missions = new Dictionary<string, MissionItemController>();
            _regionId = regionId;
            UpdateRegion();
        }

        public void UpdateRegion()
        {
            foreach (KeyValuePair<string, MissionItemController> pair in _missions)
            {
                // Unsubscribing before destroying keeps destroyed items from calling back into
                // this region.
                pair.Value.OnMissionSelected -= OnMissionSelected;
                DestroyImmediate(pair.Value.gameObject);
            }

            _missions.Clear();

            RegionState regionState = _sharedLogic.Data.self.regions[_regionId];

            // Missions are keyed by their map slot (globalMapIndex), so each slot holds one
            // mission and the slot number can position the item.
            var globalIndexToDef = new Dictionary<int, MissionPresetDef>();
            var globalIndexToMissionId = new Dictionary<int, string>();
            foreach (KeyValuePair<string, string> pair in regionState.missions)
            {
                if (pair.Value == LastMissionId)
                {
                    continue;
                }
                var missionPresetDef = _sharedLogic.Defs.missions[pair.Value];

                // Two missions claiming one slot is a data error. A dialog naming both missions is
                // queued and kept on top.
                if (globalIndexToDef.ContainsKey(missionPresetDef.globalMapIndex))
                {
                    var message = _guiManager.Show<SimpleDialog>(DisplayMode.Queue);
                    message.gameObject.AddComponent<AlwaysOnTop>();
                    message.InitOkDialog(
                        "GD Error !!!",
                        "Mission " + pair.Value + " is trying to use slot " + missionPresetDef.globalMapIndex +
                        " witch is already taken by mission " + globalIndexToDef[missionPresetDef.globalMapIndex].name
                        ,
                        Locale.TryGet("ok_button")
                    );
                    message.OnCloseCallback += () => { };
                    // The later mission is skipped, so the slot keeps its first mission and the
                    // region still builds.
                    continue;
                }



                globalIndexToDef.Add(missionPresetDef.globalMapIndex, missionPresetDef);
                globalIndexToMissionId.Add(missionPresetDef.globalMapIndex, pair.Value);
            }

            bool selectedIsFound = false;
            foreach (KeyValuePair<int, MissionPresetDef> pair in globalIndexToDef)
            {
                GameObject mission = Instantiate(_missionItem) as GameObject;
                mission.transform.SetParent(_missionsContainer, false);
                // The slot number is used as the sibling index, which places the item at its slot
                // position in the container.
                mission.transform.SetSiblingIndex(pair.Key);

                MissionItemController missonController = mission.GetComponent<MissionItemController>();
                // The tag is built from the mission type; Unity requires such a tag to exist in
                // the project's tag list.
                mission.tag = GlobalMapMissionPrefix + pair.Value.type;

                bool isSelectedMission = _selectedMissionId == globalIndexToMissionId[pair.Key];
                if (isSelectedMission)
                {
                    selectedIsFound = true;
                }
                missonController.Init(globalIndexToMissionId[pair.Key], pair.Key, isSelectedMission);

                _missions.Add(globalIndexToMissionId[pair.Key], missonController);
                missonController.OnMissionSelected += OnMissionSelected;
            }

            // A selected mission that no longer appears in the region is forgotten, so the next
            // SelectMision finds no previous item to clear.
            if (!selectedIsFound)
            {
                _selectedMissionId = null;
            }
        }

        public void SelectMision(string missionId)
        {
            // Reselecting the current mission does nothing, so neither the command nor the event
            // fires.
            if (missionId == _selectedMissionId)
            {
                return;
            }

            if (!string.IsNullOrEmpty(_selectedMissionId))
            {
                _missions[_selectedMissionId].UpdateMission(false);
            }

            _selectedMissionId = missionId;
            // missionId must be a key of _missions, that is, a mission built by the last
            // UpdateRegion.
            _missions[_selectedMissionId].UpdateMission(true);

            // The shared-logic selection changes only during an unfinished tutorial that has a
            // pending SelectMission step; otherwise the choice stays local to this screen.
            if (_sharedLogic.Data.self.selectedMission != missionId
                && !TutorialUtils.IsTutorialComplited(_sharedLogic)
                && _tutorialManager.AnyStepToTrigger("SelectMission"))
            {
                _sharedLogic.Commands.SelectMission(missionId);
            }

            if (OnCurrentMissionChanged != null)
            {
                OnCurrentMissionChanged(_regionId, _selectedMissionId);
            }
        }

        public string SelectedMissionId
        {
            get { return _selectedMissionId; }
        }

        private void OnMissionSelected(string missionId)
        {
            SelectMision(missionId);
        }
    }
}
