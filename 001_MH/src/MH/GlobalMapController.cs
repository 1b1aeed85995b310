/*
 * Runs the world-map screen, which lays out one full-screen page per region in a horizontal grid
 * and moves between pages with a tween when the player swipes or taps the arrows. Init wires the
 * inputs and child panels, then UpdateGlobalMap rebuilds the pages from the region defs: each
 * region prefab, or a placeholder for locked or undownloaded regions, loads asynchronously into
 * OnRegionLoaded. SwitchRegion keeps the arrows, the default mission, the info panels, the tween
 * and the page dots in step with _regionIndex. Static LastSelectedRegionId and
 * LastSelectedMissionType outlive the screen, so a rebuilt map reopens on the same region and
 * mission type. Play checks restrictions and energy before loading the mission, with a boss
 * briefing when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MH.Achievements;
using MH.Analytics;
using MH.GUI.Common.Globals;
using MH.GUI.Description;
using MH.Manager;
using MH.Trigger;
using MH.WeaponPanel;
using elravan.clientapi;
using Evtedor;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Elravan.Audio;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Gui.Views.Quest.Header;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Social;
using Elravan.Utils;
using UnityDI;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using UnityEngine.UI;

namespace MH
{
    /// <summary>
    /// Also implements IRestoreGUI: restoring simply runs Init again and needs no parameters.
    /// </summary>
    public class GlobalMapController : GuiController, IRestoreGUI
    {
        /// <summary>
        /// PlayerPrefs key of the string array that holds the ids of downloaded regions.
        /// </summary>
        private const string LoadedBundlesKey = "loadedBundles";
        /// <summary>
        /// Asset loaded in place of a region's own bundle while that region is locked or not yet
        /// downloaded.
        /// </summary>
        const string DefaultRegionId = "default_region";
		/// <summary>
		/// Placeholder entry in a region's mission map; SelectDefaultMission skips it because it
		/// has no mission def.
		/// </summary>
		public const string LastMissionId = "__LastMission__";

        [Dependency]
        private ProgressManager _progressManager;
        [Dependency]
        private SwipeInput _swipeInput;
        [Dependency]
        private ISharedLogic _sharedLogic;
        [Dependency]
        private GuiManager _guiManager;
        [Dependency]
        private EnergyModel _energyModel;
        [Dependency]
        private TriggerManager _triggerManager;
        [Dependency]
        private MissionAchievementManager _missionAchievementManager;
        [Dependency]
        private CameraStack _cameraStack;

        /// <summary>
        /// Swipe direction that moves to the next region; its negation moves to the previous one.
        /// </summary>
        [SerializeField]
        private Vector2 _swipeDirection = new Vector2(1, 0);

        /// <summary>
        /// Minimum dot product between the swipe direction and _swipeDirection for a swipe to
        /// count.
        /// </summary>
        [SerializeField]
        private float _directionCompareCoeff = 0.5f;

        /// <summary>
        /// Swipes no longer than this are ignored.
        /// </summary>
        [SerializeField]
        private float _minDistance = 10f;

        [SerializeField]
        private GridLayoutGroup _regionsGrid;

		[SerializeField]
		private Text _regionName;

        [SerializeField]
        private Button _prevRegionBtn;

        [SerializeField]
        private Button _nextRegionBtn;

        [SerializeField]
        private Button _playBtn;

        [SerializeField]
        private LockRegionController _lockRegionController;

        [SerializeField]
        private MissionInfoController _missionInfoController;

        [SerializeField]
        private RestrictionController _restrictionController;

        [SerializeField]
        private PageIndicatorController _pageIndicatorController;

        [SerializeField]
        private float _regionsTweenDuration = 0.2f;
        private Tweener _regionsTweener;
      
        [SerializeField]
        private Texture[] _regionBackgrounds;

        /// <summary>
        /// Index into _regionIds of the page shown; every CurrentRegionId lookup depends on it
        /// being in range.
        /// </summary>
        private int _regionIndex;
        /// <summary>
        /// Region ids in the enumeration order of the region defs; array position equals grid page
        /// and sibling index.
        /// </summary>
        private string[] _regionIds;
        /// <summary>
        /// Controllers of the region pages that have finished loading, keyed by region id; empty
        /// until the async loads call back.
        /// </summary>
        private Dictionary<string, RegionController> _regions;

        public static String LastSelectedRegionId { get; private set; }
        public static string LastSelectedMissionType { get; private set; }
        private bool _isInitialized;

        /// <summary>
        /// Sets the game state as soon as the object is created, before Init runs.
        /// </summary>
        void Awake()
        {
            GameStateManager.SetGameState(GameState.GlobalMap);
        }

        public void Init()
        {
            // Injects the [Dependency] fields; everything below relies on them.
            ContainerHolder.Container.BuildUp(this);

            UpdateGridSize();

            _regionsGrid.transform.localPosition = GetPositionByPage(_regionIndex, _regionsGrid);

            _swipeInput.OnSwipe += OnSwipe;

            // Both collections must exist before UpdateGlobalMap and SwitchRegion read them.
            _regions = new Dictionary<string, RegionController>();
            _regionIds = new string[0];

            _lockRegionController.OnDownloadRegion += DownloadRegion;

            _restrictionController.OnUpgrade += OnUpgrade;
            _restrictionController.OnGoToShop += OnBuyWeapon;

            _nextRegionBtn.onClick.AddListener(NextRegion);
            _prevRegionBtn.onClick.AddListener(PrevRegion);

            _playBtn.onClick.AddListener(PlayCampaign);

            _restrictionController.Init(null, true);
			_missionInfoController.Init();
            _lockRegionController.Init();
            
			// Rebuilds the pages and already ends in an animated SwitchRegion; the call below
			// kills that tween and snaps straight to the page.
			UpdateGlobalMap();

            SwitchRegion(false);

            // OnDestroy only unsubscribes when this flag is set, so a screen destroyed before Init
            // detaches nothing.
            _isInitialized = true;
        }

        public override bool OnAndroidBackButton()
        {
            _guiManager.Back();
            // Returning true marks the back press as handled once the GUI manager has gone back.
            return true;
        }

        void OnDestroy()
        {
            if (!_isInitialized)
            {
                return;
            }

            _swipeInput.OnSwipe -= OnSwipe;

            _lockRegionController.OnDownloadRegion -= DownloadRegion;

            _restrictionController.OnUpgrade -= OnUpgrade;
            _restrictionController.OnGoToShop -= OnBuyWeapon;

            CleanUpTweener(_regionsTweener);

            _nextRegionBtn.onClick.RemoveListener(NextRegion);
            _prevRegionBtn.onClick.RemoveListener(PrevRegion);

            _playBtn.onClick.RemoveListener(PlayCampaign);
        }

        private void UpdateGridSize()
        {
            // Every grid cell takes the parent's full size, so one cell equals one page and page n
            // sits n cell widths to the left.
            var rect = GetComponent<RectTransform>();
            var parentRect = rect.parent.GetComponent<RectTransform>();
          
            _regionsGrid.cellSize = new Vector2(parentRect.rect.width, parentRect.rect.height);
        }

        #region Mission Restrictions

        /// <summary>
        /// When the mission needs a weapon other than the primary one, asks first whether to
        /// switch. Yes sets it as primary, then opens the upgrade screen for it; No opens nothing.
        /// Otherwise the upgrade screen opens at once for the mission's required weapon.
        /// </summary>
        private void OnUpgrade(string parameter)
        {
            var missionDef = _sharedLogic.Defs.missions[this.CurrentMissionId];

            if (!string.IsNullOrEmpty(missionDef.requiredWeapon) && _sharedLogic.Data.self.player.primaryWeaponId != missionDef.requiredWeapon)
            {
                var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
                dialog.InitYesNoDialog(Locale.TryGet("switch_weapon_caption"), Locale.TryGet("switch_weapon_description"), Locale.TryGet("yes"), Locale.TryGet("no"));
                dialog.OnYesCallback += () =>
                {
                    _sharedLogic.Commands.SetWeaponPrimary(missionDef.requiredWeapon);
                    _guiManager.Show<WeaponUpgradeScreen>(DisplayMode.Screen).Init(missionDef.requiredWeapon, this.CurrentMissionId, parameter);
                };
            }
            else
            {
                _guiManager.Show<WeaponUpgradeScreen>(DisplayMode.Screen).Init(missionDef.requiredWeapon, this.CurrentMissionId, parameter);
            }
        }

        /// <summary>
        /// Opens the weapon shop filtered to the weapon's type and with that weapon selected. The
        /// type string must match a ShopFilter name, or Enum.Parse throws. When the filter has no
        /// keys, nothing opens.
        /// </summary>
        private void OnBuyWeapon(string weaponId)
        {
            var weaponDef = _sharedLogic.Defs.weapons[weaponId];
            var filterType = (ShopFilter) Enum.Parse(typeof(ShopFilter), weaponDef.weaponType);
            var filterKeys = ShopUtils.GetFilterKeys(_sharedLogic, filterType);

            if (filterKeys != null && filterKeys.Count > 0)
            {
                var screen = _guiManager.Show<WeaponShopScreen>(DisplayMode.Screen);
                screen.Init(filterKeys);
                screen.SelectItem(weaponId);
            }
        }

        #endregion

		private void UpdateRegionInfo()
		{
            // The loaded check reads the PlayerPrefs list, and the locked check reads player data
            // and defs, so both are evaluated again on every refresh.
            var isLoaded = IsRegionLoaded(CurrentRegionId);
            var isLocked = IsRegionLocked(CurrentRegionId);

            _lockRegionController.UpdateLock(CurrentRegionId, isLoaded, isLocked);

            // Mission and restriction panels show only for a region that is both downloaded and
            // unlocked; otherwise the lock panel stands alone.
            _missionInfoController.gameObject.SetActive(isLoaded && !isLocked);
            _restrictionController.gameObject.SetActive(isLoaded && !isLocked);

			_regionName.text = Locale.TryGet(_sharedLogic.Defs.regions[CurrentRegionId].name);

			UpdateMissionInfo();
		}

        /// <summary>
        /// Both panels take CurrentMissionId, which is null while the current region page has not
        /// loaded.
        /// </summary>
        private void UpdateMissionInfo()
        {
            _missionInfoController.UpdateMissionInfo(CurrentMissionId);
            _restrictionController.UpdateRestriction(CurrentMissionId);
        }

        private string CurrentRegionId { get { return _regionIds[_regionIndex]; } }

        /// <summary>
        /// Raised by a region page when its selected mission changes. The mission type is
        /// remembered only when no region is recorded yet or the recorded one is the current
        /// region.
        /// </summary>
        void OnMissionSelectionChange(string regionId, string missionId)
        {
            if (String.IsNullOrEmpty(LastSelectedRegionId) || LastSelectedRegionId == CurrentRegionId)
            {
                LastSelectedMissionType = _sharedLogic.Defs.missions[missionId].type;
            }

            UpdateMissionInfo();
        }

        /// <summary>
        /// Starts with the saved region and mission type from player data on the first run, when
        /// the statics are still empty.
        /// </summary>
        public void UpdateGlobalMap()
        {
			if (String.IsNullOrEmpty(LastSelectedRegionId))
			{
				LastSelectedRegionId = _sharedLogic.Data.self.currentRegionId;
			}

			if (String.IsNullOrEmpty(LastSelectedMissionType))
			{
				LastSelectedMissionType = _sharedLogic.Data.self.currentMissionType;
			}

			// Old pages are unsubscribed and destroyed at once, so late events and stale children
			// cannot reach the rebuilt grid.
			foreach (var region in _regions)
			{
				region.Value.OnCurrentMissionChanged -= OnMissionSelectionChange;
				DestroyImmediate(region.Value.gameObject);
			}

			_regions.Clear();

            _regionsGrid.transform.ClearChildren();

            _regionIds = new string[_sharedLogic.Defs.regions.Count];

            // One page dot per region def, including locked ones.
            _pageIndicatorController.Init(_sharedLogic.Defs.regions.Count);

            int index = 0;
            foreach (var def in _sharedLogic.Defs.regions)
            {
				// Copied per iteration because the callback below runs later, when the shared
				// index has moved on.
				var regionIndex = index;
				var regionId = def.Key;

                _regionIds[index] = regionId;

                // Locked or undownloaded regions load the placeholder asset instead of their
                // bundle.
                var isLocked = IsRegionLocked(regionId) || !IsRegionLoaded(regionId);
                var assetName = isLocked ? DefaultRegionId : def.Value.bundleName;

                // Loads complete asynchronously and possibly out of order; OnRegionLoaded uses
                // regionIndex to put each page in its slot.
                ResourceStorage.Instance.TryGet<GameObject>(assetName, r => OnRegionLoaded(r, regionIndex, regionId));

                index++;
            }

            var newRegionId = LastSelectedRegionId;

            // A region the player has just unlocked, marked isNew, takes priority over the saved
            // selection.
            var newRegion = _sharedLogic.Data.self.regions.Values.FirstOrDefault(r => r.isNew);

            if (newRegion != null)
            {
                // An unlocked new region is opened through the shared logic and announced in a
                // popup that can start its download. On close, the popup plays the unlock story
                // when the region is downloaded.
                if (!IsRegionLocked(newRegion.defId))
                {
                    newRegionId = newRegion.defId;
                    _sharedLogic.Commands.OpenNewRegion(newRegionId);
					var screen = _guiManager.Show<NewRegionScreen>(DisplayMode.Popup);
					screen.Init(newRegionId, IsRegionLoaded(newRegionId), DownloadRegion, () => {
						if (IsRegionLoaded(newRegionId))
						{
							var storyId = _sharedLogic.Defs.regions[CurrentRegionId].unlockStoryId;
							if (storyId != null)
							{
								ShowRegionUnlockedEpisode(storyId);
							}
						}
					});
                }
                else
                {
					// A new region whose def is not unlocked gets a coming-soon notice, and the
					// saved region stays selected.
					var screen = _guiManager.Show<SimpleDialog>(DisplayMode.Popup);
					screen.InitOkDialog(Locale.TryGet("coming_soon"), Locale.TryGet("coming_soon_text"), Locale.TryGet("common_back"));
                }
            }

            SelectRegion(newRegionId);
            SwitchRegion(true);
        }

        /// <summary>
        /// The id must be in _regionIds, since every later CurrentRegionId read indexes the array
        /// with the result.
        /// </summary>
        void SelectRegion(string regionId)
        {
            _regionIndex = Array.IndexOf(_regionIds, regionId);
        }

        /// <summary>
        /// Callback of the async load for one region page; it can arrive after this screen is gone,
        /// hence the destroyed check.
        /// </summary>
        void OnRegionLoaded(GameObject region, int index, string regionId)
        {
            if (this.WasDestroyed())
            {
                return;
            }

            // A null asset means the bundle could not be loaded, so the region is removed from the
            // downloaded list and the lock panel offers the download again.
            if (region == null)
            {
                if (PlayerPrefsUtils.HasValueInStringArray(LoadedBundlesKey, regionId))
                {
                    PlayerPrefsUtils.RemoveFromStringArray(LoadedBundlesKey, regionId);
                }

                this.UpdateRegionInfo();
                return;
            }

            var instance = Instantiate(region) as GameObject;

            instance.transform.SetParent(_regionsGrid.transform, false);
            instance.transform.localScale = Vector3.one;
            // Putting the page at its def index keeps the grid order equal to _regionIds however
            // the loads finish.
            instance.transform.SetSiblingIndex(index);

            var controller = instance.GetComponent<RegionController>();
            if (controller != null)
            {
                controller.Init(regionId);
				controller.OnCurrentMissionChanged += OnMissionSelectionChange;
				_regions.Add(regionId, controller);
            }

            // Once the page of the region on screen is available, its default mission is selected
            // and shown. Index 0 is matched only through LastSelectedRegionId.
            if ((_regionIndex > 0 && _regionIndex == index) || LastSelectedRegionId == regionId)
            {
                SelectDefaultMission();
                UpdateMissionInfo();
            }

            var isLocked = IsRegionLocked(regionId) || !IsRegionLoaded(regionId);

            if (isLocked)
            {
                // Locked pages show the background at the region's def index, so
                // _regionBackgrounds needs an entry for every such index.
                instance.GetComponentInChildren<RawImage>().texture = _regionBackgrounds[index];
            }
        }

        /// <summary>
        /// Picks the mission to highlight in the current region. The first mission of the
        /// remembered type wins and stops the scan. Otherwise the first Campaign mission is chosen;
        /// failing that, the last Boss, then the last Collective, then the last ContractA or
        /// ContractB. Example: missions Boss, Campaign, Collective with remembered type Collective
        /// gives Collective. With remembered type Contract, Campaign wins.
        /// </summary>
        void SelectDefaultMission()
        {
            RegionState region;
			if (!_sharedLogic.Data.self.regions.TryGetValue(CurrentRegionId, out region))
            {
                return;
            }

	        // Undownloaded regions show the placeholder page, which has no missions to select.
	        if (!IsRegionLoaded(CurrentRegionId))
	        {
		        return;
	        }
	        
            string bossMission = null;
            string contractMission = null;
            string collectiveMission = null;
            string newMission = null;

            foreach (var mission in region.missions)
            {
                var missionId = mission.Value;

                if (missionId == LastMissionId)
                {
                    continue;
                }

                var missionDef = _sharedLogic.Defs.missions[missionId];

                if (missionDef.type == LastSelectedMissionType)
                {
                    newMission = missionId;
                    break;
                }

                if (missionDef.type == "Campaign" && string.IsNullOrEmpty(newMission))
                {
                    newMission = missionId;
                }

                if (missionDef.type == "Boss")
                {
                    bossMission = missionId;
                }

                if (missionDef.type == "Collective")
                {
                    collectiveMission = missionId;
                }

                if (missionDef.type == "ContractA" ||
                    missionDef.type == "ContractB")
                {
                    contractMission = missionId;
                }
            }
            
            if (string.IsNullOrEmpty(newMission))
            {
                if (!string.IsNullOrEmpty(bossMission))
                {
                    newMission = bossMission;
                }
                else if (!string.IsNullOrEmpty(collectiveMission))
                {
                    newMission = collectiveMission;
                }
                else if (!string.IsNullOrEmpty(contractMission))
                {
                    newMission = contractMission;
                }
            }

            if (_regions.ContainsKey(CurrentRegionId))
            {
                _regions[CurrentRegionId].SelectMision(newMission);
            }

            // During SwitchRegion, LastSelectedRegionId still names the previous region here, so
            // switching pages keeps the remembered type instead of overwriting it.
            if (string.IsNullOrEmpty(LastSelectedRegionId) || LastSelectedRegionId == CurrentRegionId)
            {
                LastSelectedMissionType = _sharedLogic.Defs.missions[newMission].type;
            }
        }

        /// <summary>
        /// Remembers the type even before Init; dependencies are injected only in Init, so a null
        /// _sharedLogic means that nothing more can happen yet. The current region's state, when it
        /// holds that type, asks the current page's controller to select the mission.
        /// </summary>
        public void SelectMission(string missionType)
        {
            LastSelectedMissionType = missionType;
            if (_sharedLogic == null)
            {
                return;
            }

            foreach (var region in _sharedLogic.Data.self.regions)
            {
                DispatchingDictionary<string, string, string> missions = region.Value.missions;
                
                string missionId;
                if (missions.TryGetValue(missionType, out missionId) && region.Key == CurrentRegionId)
                {
                    RegionController controller;
                    if (_regions.TryGetValue(CurrentRegionId, out controller))
                    {
                        controller.SelectMision(missionId);
                    }
                }
            }
        }

        /// <summary>
        /// Locked when the player has no state for the region or its def is not unlocked.
        /// </summary>
        bool IsRegionLocked(string regionId)
        {
			return !_sharedLogic.Data.self.regions.ContainsKey(regionId) || !_sharedLogic.Defs.regions[regionId].unlocked;
        }

        /// <summary>
        /// The first region in def order always counts as downloaded; any other counts only after
        /// its id enters the PlayerPrefs list.
        /// </summary>
        bool IsRegionLoaded(string regionId)
        {
            return _regionIds[0] == regionId || PlayerPrefsUtils.HasValueInStringArray(LoadedBundlesKey, regionId);
        }

        /// <summary>
        /// Kills any running tween first, so fast swipes retarget from the current position rather
        /// than stacking. With animated false the duration is 0, which snaps to the page.
        /// </summary>
        void TweenRegions(bool animated = true)
        {
            CleanUpTweener(_regionsTweener);

            _regionsTweener = DOTween
                .To(() => _regionsGrid.transform.localPosition,
                    pos => _regionsGrid.transform.localPosition = pos,
                    GetPositionByPage(_regionIndex, _regionsGrid),
                    animated ? _regionsTweenDuration : 0)
                .SetEase(Ease.InOutCubic);
        }

        #region Swipe
        /// <summary>
        /// Ignored while another GUI sits above this screen. For example, a direction of (0.8, 0.6)
        /// has a dot product of 0.8 with (1, 0), above 0.5, so it advances one region. A vertical
        /// (0, 1) passes neither test and changes nothing.
        /// </summary>
        void OnSwipe(SwipeData swipeData)
        {
            if (!_guiManager.IsOnTop(this))
            {
                return;
            }

            if (swipeData.Dist > _minDistance)
            {
                int prev = _regionIndex;

                if (Vector2.Dot(swipeData.Direction, _swipeDirection) > _directionCompareCoeff)
                {
                    // Clamped to the ends, so swiping past the last or first region does nothing
                    // and SwitchRegion is not called.
                    _regionIndex = Math.Min(_regionIndex + 1, _regionIds.Length - 1);
                }
                else if (Vector2.Dot(swipeData.Direction, -_swipeDirection) > _directionCompareCoeff)
                {
                    _regionIndex = Math.Max(_regionIndex - 1, 0);
                }

                if (prev != _regionIndex)
                {
                    SwitchRegion();
                }
            }
        }

        /// <summary>
        /// With page 2 and cells 1080 wide, x is -2160, which slides the third cell into view. Y
        /// and z come from this controller's own transform.
        /// </summary>
        Vector3 GetPositionByPage(int pageIndex, GridLayoutGroup grid)
        {
            return new Vector3(-pageIndex * grid.cellSize.x, transform.localPosition.y, transform.localPosition.z);
        }

        void CleanUpTweener(Tweener tweener)
        {
            if (tweener != null)
            {
                tweener.Kill();
                tweener = null;
            }
        }
        #endregion

        #region Download Region

        /// <summary>
        /// Downloads the region on screen, whatever region the lock panel or popup was built for.
        /// </summary>
        public void DownloadRegion()
        {
            var screen = _guiManager.Show<DownloadRegionScreen>(DisplayMode.Popup);
			screen.Init(CurrentRegionId, OnDownloadComplete);
        }

        /// <summary>
        /// Recording the id makes IsRegionLoaded true for this region from now on, on this and
        /// later runs.
        /// </summary>
        private void OnDownloadComplete(string assetName)
        {
            PlayerPrefsUtils.AddToStringArray(LoadedBundlesKey, CurrentRegionId);
            _guiManager.Close(_guiManager.TryGet<DownloadRegionScreen>());

            if (!IsRegionLocked(CurrentRegionId))
            {
                // Swaps the placeholder page for the real bundle; the new instance goes back into
                // the same sibling slot.
                DestroyImmediate(_regionsGrid.transform.GetChild(_regionIndex).gameObject);
				var def = _sharedLogic.Defs.regions[this.CurrentRegionId];
				var loadIndex = _regionIndex;
				var loadRegionId = this.CurrentRegionId;
				ResourceStorage.Instance.TryGet<GameObject>(def.bundleName, r =>
                {
					// When the region has an unlock story, the story plays and the page is not
					// instantiated here. Otherwise the page is added and the whole map rebuilt.
					var storyId = _sharedLogic.Defs.regions[loadRegionId].unlockStoryId;
					if (storyId != null)
					{
						ShowRegionUnlockedEpisode(storyId);
					}
					else
					{
						OnRegionLoaded(r, loadIndex, loadRegionId);
						this.UpdateGlobalMap();
					}
                });
            }
            else
            {
                UpdateRegionInfo();
            }
        }

		/// <summary>
		/// Hands the story to the stories manager and leaves the map for the episode state;
		/// finishing the story calls GameStateManager.InitGlobalMap to return.
		/// </summary>
		private void ShowRegionUnlockedEpisode(string storyId)
		{
			var storyDef = _sharedLogic.Defs.stories[storyId];
			if (storyDef != null)
			{
				var story = ContainerHolder.Container.Resolve<StoriesManager>();
				story.currentStory = storyDef;
				story.OnStoryFinished = GameStateManager.InitGlobalMap;
				GameStateManager.InitEpisode();
			}
		}

        #endregion

        /// <summary>
        /// Null until the current region page has loaded, or when that page has no controller.
        /// </summary>
        private string CurrentMissionId
        {
            get
            {
                RegionController regionController;
                if (_regions.TryGetValue(CurrentRegionId, out regionController))
                {
                    return regionController.SelectedMissionId;
                }

                return null;
            }
        }

        /// <summary>
        /// Stops when energy is short. Boss missions, judged by the selected mission's type ignoring case,
        /// first show the boss briefing, which loads the mission when done.
        /// </summary>
        public void StartMission()
        {
            var missionEnergyCost = _sharedLogic.Defs.missions[this.CurrentMissionId].energyCost;

            EnergyModel energyModel = ContainerHolder.Container.Resolve<EnergyModel>();
            if (!energyModel.CheckEnoughEnergy(missionEnergyCost))
            {
                return;
            }

            if (string.Equals(_sharedLogic.Defs.missions[this.CurrentMissionId].type, "boss", StringComparison.OrdinalIgnoreCase))
            {
                var screen = _guiManager.Show<BossesController>(DisplayMode.Screen);
                screen.Init(this.CurrentMissionId, LastSelectedRegionId, () => GameStateManager.LoadMission(this.CurrentMissionId, false));
            }
            else
            {
                GameStateManager.LoadMission(this.CurrentMissionId, false);
            }  
        }

        public void PlayCampaign()
        {
            // Holding left Control skips playing: the mission is force-begun and completed through
            // the shared logic, progress and offers update, and the map is rebuilt.
            if (Input.GetKey(KeyCode.LeftControl))
            {
                _sharedLogic.Commands.ForceBeginMission(LastSelectedMissionType, LastSelectedRegionId);
                _sharedLogic.Commands.NextMission((int) _missionAchievementManager.MissionStats);
                _progressManager.ProcessRegionMission();
                _sharedLogic.Commands.CheckCurrentOffers();
                _regions[CurrentRegionId].UpdateRegion();
                UpdateGlobalMap();
            }
            else
            {
                var restrictions = _restrictionController.Restrictions;

                // Level 0 restrictions block the mission and the popup only closes. Level 1 warns,
                // and confirming still starts the mission. With none, it starts at once.
                var missionNotAvailable = restrictions.Where(r => r.Level == 0);
                var missionNeedsSomething = restrictions.Where(r => r.Level == 1);

                if (missionNotAvailable.Any())
                {
                    var requiredScreen = _guiManager.Show<RestrictionsScreen>(DisplayMode.Popup);
                    requiredScreen.Init(true, this.CurrentMissionId, () => _guiManager.Close(requiredScreen));
                }
                else if (missionNeedsSomething.Any())
                {
                    var warningScreen = _guiManager.Show<RestrictionsScreen>(DisplayMode.Popup);
                    warningScreen.Init(false, this.CurrentMissionId, () => StartMission());
                }
                else
                {
                    StartMission();
                }
            }
        }

        public void NextRegion()
        {
            // The bound checks compare ids with the array ends, which keeps _regionIndex inside
            // the array.
            var lastRegionId = _regionIds[_regionIds.Length - 1];
            if (lastRegionId == CurrentRegionId)
            {
                return;
            }

            this._regionIndex++;
            SwitchRegion();
        }

        public void PrevRegion()
        {
            var firstRegionId = _regionIds[0];
            if (CurrentRegionId == firstRegionId)
            {
                return;
            }

            this._regionIndex--;
            SwitchRegion();
        }

        /// <summary>
        /// The default mission is chosen before the info refresh, because the panels read
        /// CurrentMissionId. LastSelectedRegionId is updated last, after SelectDefaultMission has
        /// compared against the previous value.
        /// </summary>
        private void SwitchRegion(bool animated = true)
        {
            UpdateRegionButtons();
            SelectDefaultMission();
            UpdateRegionInfo();
            TweenRegions(animated);
            _pageIndicatorController.Select(_regionIndex);

            GlobalMapController.LastSelectedRegionId = this.CurrentRegionId;
        }

        void UpdateRegionButtons()
        {
            // The arrows hide at the ends; with a single region both are hidden.
            var lastRegionId = _regionIds[_regionIds.Length - 1];
            var firstRegionId = _regionIds[0];

            _prevRegionBtn.gameObject.SetActive(firstRegionId != CurrentRegionId);
            _nextRegionBtn.gameObject.SetActive(lastRegionId != CurrentRegionId);
        }

        #region IRestoreGUI implementation

        public void Restore(object[] restoreParams)
        {
            Init();
        }

        public object[] GetRestoreParams()
        {
            return new object[] { };
        }

        #endregion
    }
}
