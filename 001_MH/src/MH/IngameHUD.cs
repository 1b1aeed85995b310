/*
 * Drives the in-mission HUD: objective text, kill counter, countdown, and switches for the HUD
 * panel, world elements and health bars. Awake takes the player, weapon and vision models from the
 * same object. Start injects the mission and pause services, shows or hides the counter and timer,
 * and subscribes to mission updates so the kill count is redrawn on each change. Update redraws
 * the countdown every frame while the mission runs. The Set methods switch objects on or off and
 * pass the new state to the matching action.
 */
using System;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;

namespace MH {

    public class IngameHUD : GuiController {

        public Action<bool> OnHudEnabled = b => { };
        public Action<bool> OnWorldElementsEnabled = b => { };
        public bool IsHudEnabled { get; private set; }
        public bool IsWorldElementsEnabled { get; private set; }
        public GUIPlayerModel PlayerModel { get; private set; }
        public WeaponModel WeaponModel { get; private set; }
        public ElfVisionModel ElfVisionModel { get; private set; }

        [SerializeField]
        private GameObject _hudPanel;

        [SerializeField]
        private GameObject _worldElements;

        [SerializeField]
        private Text _levelDescription;

        [SerializeField]
        private Text _levelCount;

        [SerializeField]
        private Text _levelTime;

        [Dependency]
        private GamePause _gamePause;

        [Dependency]
        private MissionLogic _mission;

        private bool _missionHasTime;

        public bool IsShootButtonEnabled
        {
            get
            {
                return WeaponModel.AttackButtonEnabled;
            }
        }

        public bool IsScopeButtonEnabled
        {
            get
            {
                return WeaponModel.ScopePanelEnabled;
            } 
        }

        public bool IsScopModeEnabled
        {
            get
            {
                return WeaponModel.ScopeMode;
            } 
        }

        void Awake()
        {
            // Fetched in Awake, so the button properties that read WeaponModel work before Start.
            PlayerModel = GetComponent<GUIPlayerModel>();
            WeaponModel = GetComponent<WeaponModel>();
            ElfVisionModel = GetComponent<ElfVisionModel>();
        }

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            // Cached once here; Update reads it every frame.
            _missionHasTime = _mission.HasTimer();

            // Missions with no kill target hide the counter.
            _levelCount.gameObject.SetActive(_mission.KillsToComplete > 0);

            _mission.OnMissionUpdate += UpdateMissionGUI;
            // Draws the counter at once rather than waiting for the first update event.
            UpdateMissionGUI();

            _levelDescription.text = Locale.TryGet(_mission.Description);

            _levelTime.gameObject.SetActive(_missionHasTime);

            if (!Evtedor.GameStateManager.SkipIntro)
            {
                // Unless the intro is skipped, the mission starts with the HUD hidden.
                SetHudEnabled(false);
            }
        }

        void OnDestroy()
        {
            // Unsubscribes so the mission stops calling into a destroyed HUD.
            _mission.OnMissionUpdate -= UpdateMissionGUI;
        }

        private void UpdateMissionGUI()
        {
            _levelCount.text = string.Format("{0}/{1}", _mission.KillsCount, _mission.KillsToComplete); 
        }

        private void Update()
        {
            if (_missionHasTime && _mission.State == MissionState.InProgress)
            {
                // Minutes and seconds are shown as two digits each, so 65 seconds left gives
                // 01:05. Outside InProgress, the last text stays as it was.
                _levelTime.text = string.Format("{0:D2}:{1:D2}", _mission.TimeRemaning.Minutes, _mission.TimeRemaning.Seconds); 
                // The timer turns red once fewer than TimeEndSoonSeconds remain.
                _levelTime.color = _mission.TimeRemaning.TotalSeconds < _mission.TimeEndSoonSeconds ? Color.red : Color.white;
            }
        }

        public void SetHudEnabled(bool isEnabled)
        {
            IsHudEnabled = isEnabled;
            _hudPanel.SetActive(isEnabled);
            OnHudEnabled(isEnabled);
        }

        public void SetWorldElementsEnabled(bool isEnabled)
        {
            _worldElements.SetActive(isEnabled);
            IsWorldElementsEnabled = isEnabled;
            OnWorldElementsEnabled(isEnabled);
        }

        public void SetHealthBarsEnabled(bool isEnabled)
        {
            // Passing true includes inactive bars, so bars switched off earlier can be switched
            // back on.
            HealthBar[] healthBars = _worldElements.GetComponentsInChildren<HealthBar>(true);
            foreach (var healthBar in healthBars)
            {
                healthBar.gameObject.SetActive(isEnabled);
            }
        }

        public void OnPauseClicked()
        {
            _gamePause.SetPause(true);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override bool OnAndroidBackButton()
        {
            return false;
        }
    }
}
