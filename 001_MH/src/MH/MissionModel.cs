/*
 * Drives one mission from setup to exit. Init injects dependencies, subscribes to mission, pause,
 * cutscene and controller events, and copies rewards into the shared MissionContext that the UI
 * binds to. State changes, time-outs and failed targets lead either to a continue offer through
 * ShowRestartProposition or to ShowMissionResult, which swaps cameras, hides actors and may queue
 * news. Update mirrors state and remaining time into the context each frame until the mission
 * ends. The bindable methods then restart, advance or leave, the location-loaded handlers free
 * level assets through UnloadResources, and OnDestroy removes every subscription Init added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MH.Achievements;
using MH.UI.EndlessMode;
using MH.WeaponSystem;
using Evtedor;
using Evtedor.Gui;
using evtedor.modules.util;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using UnityEngine;
using Elravan.Resources;
using Evtedor.Models;
using UnityDI;
using Assets.scripts.MH.AI;

namespace MH
{
	public class MissionModel : MonoBehaviour
	{
		/// <summary>
		/// Scene object switched back on when a defeat result is shown; when it is null, that
		/// branch only logs an error and leaves the actors as they are.
		/// </summary>
		public GameObject introSetup;

		#region Dependency

		/// <summary>
		/// Filled by ContainerHolder.Container.BuildUp in Init, so none of these may be used before
		/// Init runs; OnDestroy null-checks them because it can run without Init having run.
		/// </summary>
		[Dependency] private MissionLogic _mission;
		[Dependency] private GameInput _gameInput;
		[Dependency] private GuiManager _guiManagerComponent;
		[Dependency] private IngameHUD _hud;
		[Dependency] private BulletTimeCutscene _bulletTimeCutscene;
		[Dependency] private MissionAchievementManager _missionAchievementManager;
		/// <summary>
		/// Resolved by the key "EndCamera"; it is pushed onto the camera stack only on a win.
		/// </summary>
		[Dependency("EndCamera")] private Camera _endCamera;
		[Dependency] private CameraStack _cameraStack;
		[Dependency] private VisibilityLayerSwitcher _visibilityLayerSwitcher;
		[Dependency] private GamePause _gamePause;
		[Dependency] private Evtedor.SharedLogic.ISharedLogic _logic;
		[Dependency] private EnergyModel _energyModel;
		[Dependency] private MonstersPool _monstersPool;
		[Dependency] private GameController _gameController;
		[Dependency] private MH.Trigger.TriggerManager _triggerManager;
		[Dependency] private ProgressManager _progressManager;
		[Dependency("Player")] private Transform _playerTransform;
		[Dependency] private IntroSetup _introSetup;
		[Dependency ] private MainContext _rootContext;

		#endregion

		/// <summary>
		/// View model shared with the UI; every result, timer and button flag this class computes
		/// is written here.
		/// </summary>
		private MissionContext _context;
		/// <summary>
		/// Cached once in Init from HasTimer; Update formats the timer only when this is true.
		/// </summary>
		private bool _missionHasTime;
		private MissionResultsScreen _missionResultScreen;

		/// <summary>
		/// Set when the mission enters Failed, so a later Defeat result also fires the MissionFail
		/// trigger; reset to false in Init.
		/// </summary>
		private bool _wasFailed;

		/// <summary>
		/// BuildUp must come first because every following line uses injected fields. Input stays
		/// off until CloseIntro enables it.
		/// </summary>
		public void Init(MissionContext viewModel)
		{
			ContainerHolder.Container.BuildUp(this);
			_wasFailed = false;
			
			// A finished bullet-time cutscene is treated as a win.
			_bulletTimeCutscene.OnSceneFinished += OnMissionCompleted;
			_mission.OnMissionStateChanged += CheckMissionState;
			_context = viewModel;
			_context.Paused = false;

			// Each reward defaults to 0 when its key is missing. For example, a map holding only
			// "soft" gives 0 crystals, 0 souls and the soft amount. When the map itself is null,
			// the context reward values are left untouched.
			if (_mission.CurrentMissionDef.reward.resources != null)
			{
				_context.RewardForCompletionCrystals =
                    _mission.CurrentMissionDef.reward.resources.ContainsKey("hard") ?
                    _mission.CurrentMissionDef.reward.resources["hard"] : 0;
				_context.RewardForCompletionSouls =
                    _mission.CurrentMissionDef.reward.resources.ContainsKey("souls") ?
                    _mission.CurrentMissionDef.reward.resources["souls"] : 0;
				_context.RewardForCompletion =
                    _mission.CurrentMissionDef.reward.resources.ContainsKey("soft") ?
                    _mission.CurrentMissionDef.reward.resources["soft"] : 0;			    
			}

			_mission.OnMissionTimeElapsed += CheckTimeMissionResult;

            _mission.OnMissionTargetFailed += RestartProposition;

            _missionHasTime = _mission.HasTimer();

			_guiManagerComponent.ClearHistory();
			_gameInput.Enabled = false;
			_gamePause.OnPauseToggled += SetPause;

			_gameController.OnMissionStarted += OnMissionStarted;
			// Empties the monster pool with Clear(false); UnloadResources later calls Clear(true)
			// when leaving.
			_monstersPool.Clear(false);
		}
		
		private void OnMissionStarted()
		{
			_visibilityLayerSwitcher.SetLayerVisibility(true, VisibilityLayer.Player, VisibilityLayer.Weapon);
		}

		/// <summary>
		/// Energy updates are skipped exactly while the mission is InProgress and resume in any
		/// other state. Failed only marks the run and closes the next level; the result screen
		/// waits for Defeat, and Continue reloads the location through SaveAndRestartMission.
		/// </summary>
		private void CheckMissionState(MissionState state)
		{
			_energyModel.SetSkipUpdate(state == MissionState.InProgress);

			if (state == MissionState.Failed)
			{
				_wasFailed = true;
				_context.IsNextLevelAvailable = false;
			}
			else if (state == MissionState.Defeat)
			{
				ShowMissionResult(MissionState.Defeat);
			}
			else if (state == MissionState.Continue)
			{
				SaveAndRestartMission();
			}
		}

		/// <summary>
		/// Runs when the timer elapses. A mission already Complete is handled as a win; otherwise
		/// it takes the delayed continue-or-defeat path.
		/// </summary>
		public void CheckTimeMissionResult()
		{
			if (_mission.State != MissionState.Complete)
			{
				StartCoroutine(ShowMissionResultAwait());
			}
			else
			{
				OnMissionCompleted();
			}
		}

        /// <summary>
        /// Runs when a mission target fails and takes the same path as a time-out loss.
        /// </summary>
        public void RestartProposition()
        {
            StartCoroutine(ShowMissionResultAwait());
        }

		/// <summary>
		/// IsNextLevelAvailable is set true just before the check below, and ShowMissionResult does
		/// not change it, so the progress branch always runs here. Progress is committed at the
		/// moment of winning, before the player presses any result button.
		/// </summary>
		private void OnMissionCompleted()
		{
			_context.IsNextLevelAvailable = true;
			_mission.SetMissionWin();
			ShowMissionResult(MissionState.Complete);

            _triggerManager.Trigger("MissionSuccess");

			if (_context.IsNextLevelAvailable)
			{
				_logic.Commands.NextMission((int)_missionAchievementManager.MissionStats);
                
				_triggerManager.Trigger("FinishMission");
				_logic.Commands.CheckCurrentOffers();

                _progressManager.ProcessRegionMission();
			}
		}

		/// <summary>
		/// Waits one second unless the player or a hostage was killed. It then offers the continue
		/// only when at least one kill was made, the mode is not endless and the save_progress
		/// consumable is unlocked. For example, a time-out with 0 kills goes straight to
		/// SetMissionDefeat.
		/// </summary>
		private IEnumerator ShowMissionResultAwait()
		{
		    if (_mission.FailReason != MissionFailReason.PlayerKilled && _mission.FailReason != MissionFailReason.HostageKilled)
            {
                yield return new WaitForSeconds(1f);
            }

            if (_mission.KillsCount > 0 && 
                !MissionUtils.isEndless(_mission.CurrentMissionDef.mode) &&
                !_logic.Queries.IsConsumableLocked("save_progress"))
			{
                ShowRestartProposition();
			}
			else
            {
                _mission.SetMissionDefeat();
            }
		}

		/// <summary>
		/// Pauses bullet time and hides the player and weapon layers under the offer screen;
		/// cancelling shows the Defeat result directly. OnDestroy clears the bullet time pause.
		/// </summary>
		void ShowRestartProposition()
		{
		    BulletTime.IsPaused = true;
            _visibilityLayerSwitcher.SetLayerVisibility(false, VisibilityLayer.Player, VisibilityLayer.Weapon);

		    var restartScreen = _guiManagerComponent.Show<ConsumableRestartHuntScreen>();
		    restartScreen.OnCancel += () => { ShowMissionResult(MissionState.Defeat); };
		}

		/// <summary>
		/// Turns the HUD off and shows the result screen at once, before the scene is rearranged.
		/// The scene must contain a DeathCameraSetup, whose main camera is deactivated for both
		/// outcomes.
		/// </summary>
		private void ShowMissionResult(MissionState state)
		{
		    SetHudEnabled(false);
            
		    _missionResultScreen = _guiManagerComponent.Show<MissionResultsScreen>(Elravan.Gui.DisplayMode.Immediately);

		    _triggerManager.Trigger("MissionResult");

            var deathCameraSetup = FindObjectOfType<DeathCameraSetup>();
			deathCameraSetup.MainCamera.gameObject.SetActive(false);

			if (state == MissionState.Defeat)
			{
				if (_wasFailed)
				{
				    _triggerManager.Trigger("MissionFail");
				}

                // On defeat the camera stack is popped, the weapon FSM stopped and the time scale
                // reset to 1. Every DamageController object not tagged Player is then hidden.
                if (introSetup != null)
				{
					introSetup.SetActive(true);
					_introSetup.DisableIntroMonsters();
					_cameraStack.Pop();

					var dispatcher = FindObjectOfType<WeaponDispatcher>();
					dispatcher.FSMMediator.StopFSM();
					Time.timeScale = 1;

					DamageController[] characters = FindObjectsOfType<DamageController>();

					foreach (var dc in characters)
					{
						if (dc.gameObject.tag != "Player")
						{
							dc.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					Debug.LogError("intro setup not found");
				}
			}
			else if (state == MissionState.Complete)
			{
			    // On a win only living DamageController objects are hidden; dead ones stay in
			    // place.
			    foreach (var dc in FindObjectsOfType<DamageController>())
			    {
			        if (dc.Alive)
			        {
			            dc.gameObject.SetActive(false);
			        }
			    }

				if (_endCamera != null)
				{

					_cameraStack.Push(_endCamera);
					// Clears two layer bits from the end camera's culling mask. For example,
					// Ignore Raycast is Unity's built-in layer 2, so bit 1<<2 = 4 is removed; the
					// WeaponIngame bit is removed the same way.
					_endCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("Ignore Raycast")) & ~(1 << LayerMask.NameToLayer("WeaponIngame"));
				}
				else
				{
					Debug.LogError("end camera not found");
				}
			}

			// While news is pending, the result buttons are disabled and BlockContinue is set
			// until ShowNews finishes, so the player cannot leave before the news appears.
			var newsModel = ContainerHolder.Container.Resolve<NewsModel>();
			if (!newsModel.IsEmpty)
			{
				_missionResultScreen.ToggleButtons(false);
				_context.BlockContinue = true;

				StartCoroutine(ShowNews());
			}
		}

		/// <summary>
		/// Waits one second, shows the queued events, then lifts the block and re-enables the
		/// buttons if a result screen reference is still held.
		/// </summary>
		IEnumerator ShowNews()
		{
			yield return new WaitForSeconds(1);

            var newsModel = ContainerHolder.Container.Resolve<NewsModel>();
			newsModel.ShowEvents();

			_context.BlockContinue = false;

			if (_missionResultScreen != null)
			{
				_missionResultScreen.ToggleButtons(true);
			}
		}

		private void Update()
		{
			// _mission stays null until Init runs BuildUp, so Update does nothing before Init.
			if (_mission == null)
			{
				return;
			}

			// The first Complete or Defeat seen disables this component, so the context is written
			// once and Update stops. Timer text uses two-digit minutes and seconds; for example,
			// 75 seconds left gives 01:15. TimeEndSoon turns true once TotalSeconds drops below
			// TimeEndSoonSeconds.
			switch (_mission.State)
			{
				case MissionState.Complete:
					_context.MissionState = "mission_win";
					_context.MissionSuccess = true;
					enabled = false;
					break;

				case MissionState.Defeat:
					_context.MissionState = "mission_lose";
					_context.MissionSuccess = false;
					enabled = false;
					break;

				case MissionState.InProgress:
					if (_missionHasTime)
					{
						_context.TimeRemaning = string.Format("{0:D2}:{1:D2}", _mission.TimeRemaning.Minutes, _mission.TimeRemaning.Seconds);
						_context.TimeEndSoon = _mission.TimeRemaning.TotalSeconds < _mission.TimeEndSoonSeconds;
					}
					break;
			}
		}

		private void SetHudEnabled(bool isEnabled)
		{
			_hud.SetHudEnabled(isEnabled);
			_hud.SetWorldElementsEnabled(isEnabled);
		}

		/// <summary>
		/// Handler for GamePause.OnPauseToggled. Pausing stops the mission, hides the HUD and opens
		/// the pause screen with the description, the remaining time and a kill count that is empty
		/// when KillsToComplete is 0 and otherwise reads like 3/10. Energy updates resume while
		/// paused and are skipped again on resume, matching the InProgress rule in
		/// CheckMissionState.
		/// </summary>
		public void SetPause(bool paused)
		{
			_context.Paused = paused;
			_mission.SetPause(paused);
			SetHudEnabled(!paused);
			_energyModel.SetSkipUpdate(!paused);

			if (paused)
			{
				var pauseScreen = _guiManagerComponent.Show<PauseScreen>();
				pauseScreen.Init(_mission.Description, _mission.KillsToComplete == 0 ? string.Empty : _mission.KillsCount + "/" + _mission.KillsToComplete, 
                    string.Format("{0:D2}:{1:D2}", _mission.TimeRemaning.Minutes, _mission.TimeRemaning.Seconds), this);

				_guiManagerComponent.Show<GameInfoPanel>().Init();
			}
			else
			{
				// Unpausing closes only the panels that are open. UnpauseMission fires only when a
				// pause screen was actually closed, and the GUI history is cleared afterwards.
				var pauseScreen = _guiManagerComponent.TryGet<PauseScreen>();
				var gameInfoPanel = _guiManagerComponent.TryGet<GameInfoPanel>();

				if (pauseScreen != null)
				{
					_guiManagerComponent.Close(pauseScreen);

					_triggerManager.Trigger("UnpauseMission");
				}
				if (gameInfoPanel != null)
				{
					_guiManagerComponent.Close(gameInfoPanel);
				}

				_guiManagerComponent.ClearHistory();
			}
		}

		/// <summary>
		/// Goes through GamePause instead of calling SetPause directly; SetPause is subscribed to
		/// its OnPauseToggled event.
		/// </summary>
		[BindableMethod]
		public void TogglePause()
		{
			_gamePause.SetPause(!_gamePause.IsPaused);
		}

		/// <summary>
		/// Closes the intro window if one is present, then starts play: input, turned off in Init,
		/// is enabled here and the mission timer is started.
		/// </summary>
		[BindableMethod]
		public void CloseIntro()
		{
			var introWindow = _guiManagerComponent.TryGet<IntroWindow>();

			if (introWindow != null)
			{
				introWindow.GetComponent<Intro>().CloseIntro();
			}

			_gameInput.Enabled = true;
			_mission.StartTimer();

            _triggerManager.Trigger("StartMission");
		}

		/// <summary>
		/// Returns without doing anything when energy is short of the current mission's cost.
		/// Otherwise it closes the result screen, picks monsters for the same mission type and
		/// region, restarts the mission in shared logic and reloads the location.
		/// </summary>
		[BindableMethod]
		public void RestartLevel()
		{
            var missionEnergy = _logic.Defs.missions[_logic.Data.self.currentMissionId].energyCost;

		    if (!_energyModel.CheckEnoughEnergy(missionEnergy))
		    {
		        return;
		    }

			_triggerManager.Trigger("ReloadMission");

			var msResultScreen = _guiManagerComponent.TryGet<MissionResultsScreen>();
			if (msResultScreen)
			{
				msResultScreen.Close();
			}			

			var curMission = _logic.Data.self.currentMissionType;
			var curRegion = _logic.Data.self.currentRegionId;

			var monstersForMission = MonsterIdAssigner.PrepareForMission(_logic, curMission, curRegion);

			_logic.Commands.RestartMission(curMission, curRegion, monstersForMission);

			GameStateManager.ReloadLocation();
		}

		/// <summary>
		/// Closes all GUI and disables this component. It then either loads the connected mission
		/// directly, when energy suffices, or loads the global map and unloads resources once that
		/// map reports LocationInitialized.
		/// </summary>
		[BindableMethod]
		public void GoToGlobalMap()
		{
			CleanUp();

			var curMissionCfg = _logic.Defs.missions[_logic.Data.self.currentMissionId];			
			// connectionMission is nullable; both null and false take the global map branch.
			if (curMissionCfg.connectionMission != null && curMissionCfg.connectionMission.Value)
			{
				var energyModel = ContainerHolder.Container.Resolve<EnergyModel>();
				var needEnergy = curMissionCfg.energyCost;
				if (!energyModel.CheckEnoughEnergy(needEnergy)) {
					return;
				}
			    GameStateManager.LoadMission(_logic.Data.self.currentMissionId, false);
			}
			else
			{
				GameStateManager.InitGlobalMap();
				// The handler is attached after InitGlobalMap returns, so it only sees a
				// LocationInitialized raised after that call.
				GameStateManager.LocationInitialized += OnGlobalMapLoaded;
			}
		}

		/// <summary>
		/// Sets the story to play and makes finishing it go to the global map; once the episode
		/// location loads, UnloadResources runs.
		/// </summary>
		public void GoToEpisode(StoryDef storyDef)
		{
			var stManager = ContainerHolder.Container.Resolve<StoriesManager>();
			stManager.currentStory = storyDef;
			stManager.OnStoryFinished = GoToGlobalMap;

			GameStateManager.InitEpisode();
			GameStateManager.LocationInitialized += OnEpisodeLoaded;
		}

		/// <summary>
		/// Each loaded handler unsubscribes itself first, so it runs once per transition, then
		/// frees mission assets after the new location is up.
		/// </summary>
		private void OnEpisodeLoaded()
		{
			GameStateManager.LocationInitialized -= OnEpisodeLoaded;

			UnloadResources();
		}

		private void OnGlobalMapLoaded()
		{
			GameStateManager.LocationInitialized -= OnGlobalMapLoaded;

			UnloadResources();

			_triggerManager.Trigger("MissionResultToMap");
		}
		
		/// <summary>
		/// Destroys leftover projectiles and the spawner, unloads weapon-related bundles, destroys
		/// the pool manager, clears the monster pool and unloads each preset monster's bundle. It
		/// finishes by asking both ResourceStorage and Unity to release unused assets. First()
		/// requires at least one equipped weapon.
		/// </summary>
		public void UnloadResources()
		{
			var projectiles = FindObjectsOfType<SimpleProjectile>();
			foreach (var projectile in projectiles)
			{
				projectile.gameObject.ClearMaterials();
				Destroy(projectile.gameObject);
			}

			var spawner = FindObjectOfType<Spawner>();
			if (spawner)
			{
				Destroy(spawner.gameObject);
			}

			// stuff used in missions
			var weaponId = _logic.Queries.GetEquippedWeaponsIds().First();
			var weaponDef = _logic.Defs.weapons[weaponId];
			if (!ResourceStorage.Instance.IsLocal(weaponDef.bundleName))
			{
				var weaponBundleName = ResourceStorage.Instance.GetBundleByResourceName(weaponDef.bundleName);
				if (!ResourceStorage.Instance.IsLocal(weaponDef.projectileId))
				{
					var projectileBundleName = ResourceStorage.Instance.GetBundleByResourceName(weaponDef.projectileId);
					// A bundle shared by weapon and projectile is kept. The weapon bundle itself
					// is never unloaded here; only a separate, non-local projectile bundle is.
					if (weaponBundleName != projectileBundleName)
					{
						ResourceStorage.Instance.UnLoadBundle(projectileBundleName);
					}
				}
			}

			var poolManager = ContainerHolder.Container.Resolve<PoolManager>();
			Destroy(poolManager.gameObject);


            var monsterPool = ContainerHolder.Container.Resolve<MonstersPool>();
			monsterPool.Clear(true);

			var missionPreset = _logic.GetCurrentMissionPreset();
            foreach (var missionUsedMonster in missionPreset.monsters)
            {
                var monsterDef = SharedLogicUtils.GetMonsterById(_guiManagerComponent, _logic, missionUsedMonster.Value);
                var monsterBundle = ResourceStorage.Instance.TryGetBundleByResourceName(monsterDef.bundleName);
		        // Only bundles whose names start with "Monster" are touched. Each asset is fetched
		        // through a callback, has its shared materials cleared when non-null, and then is
		        // either unloaded with Resources.UnloadAsset if local or has its bundle unloaded
		        // if remote.
		        if (monsterBundle.StartsWith("Monster"))
		        {
		            ResourceStorage.Instance.TryGet<GameObject>(monsterDef.bundleName, asset =>
		            {
                        if (asset != null)
		                {
		                    asset.ClearSharedMaterials();
		                }

                        if (ResourceStorage.Instance.IsLocal(monsterDef.bundleName))
                        {
                            Resources.UnloadAsset(asset);
                        }
                        else
                        {
                            ResourceStorage.Instance.UnLoadBundle(monsterBundle);
                        }
                    });
		        }
		    }

			ResourceStorage.Instance.UnloadUnused();
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Does nothing unless IsNextLevelAvailable is set, which only OnMissionCompleted does.
		/// Region and mission type are read as OnMissionCompleted's NextMission left them. The
		/// region's missions entry for that type is then checked: "__LastMission__" sends the
		/// player to the main menu, and any other value begins the mission and goes through
		/// RestartLevel, including its energy check.
		/// </summary>
		[BindableMethod]
		public void NextLevel()
		{
			if (_context.IsNextLevelAvailable)
			{
				CleanUp();

				var curMission = _logic.Data.self.currentMissionType;
				var curRegion = _logic.Data.self.currentRegionId;				
				// The win already moved the region on (OnMissionCompleted), so only its next
				// mission is read here.
				var nextMission = _logic.Data.self.regions[curRegion].missions[curMission];
				if (nextMission != "__LastMission__")
				{
					var monstersForMission = MonsterIdAssigner.PrepareForMission(_logic, curMission, curRegion);
					_logic.Commands.BeginMission(curMission, curRegion, monstersForMission);
					RestartLevel();
				}
				else
				{
					GoToMainMenu();
				}
			}
		}

		/// <summary>
		/// Stops the player's weapon FSM and forces the mission into defeat before closing the GUI
		/// and loading the menu; OnStartMenuLoaded unloads resources once the menu is up.
		/// </summary>
		[BindableMethod]
		public void GoToMainMenu()
		{
			StopWeaponFSM();
			_mission.SetMissionDefeat();

			CleanUp();
			
			GameStateManager.InitMenu();
			GameStateManager.LocationInitialized += OnStartMenuLoaded;
		}

		private void OnStartMenuLoaded()
		{
			GameStateManager.LocationInitialized -= OnStartMenuLoaded;

			UnloadResources();

		    _triggerManager.Trigger("MissionToMainMenu");
		}

		/// <summary>
		/// Reached from the Continue state. It closes the continue offer if it is still open,
		/// records the continue and a new intro in shared logic, then reloads the location.
		/// </summary>
		void SaveAndRestartMission()
		{
		    var restartScreen = _guiManagerComponent.TryGet<ConsumableRestartHuntScreen>();
		    if (restartScreen)
		    {
		        restartScreen.Close();
		    }

		    _logic.Commands.ContinueMission();

		    _logic.Commands.StartIntro();
		    GameStateManager.ReloadLocation();
		}


		/// <summary>
		/// Besides closing all GUI, it disables this component so Update stops writing to the
		/// context. The intro window is also closed separately by type after CloseAll.
		/// </summary>
		private void CleanUp()
		{
			_guiManagerComponent.CloseAll();
			enabled = false;

			var intro = _guiManagerComponent.TryGet<IntroWindow>();
			if (intro != null)
			{
				_guiManagerComponent.Close(intro);
			}
		}

		/// <summary>
		/// Finds the player by tag and does nothing when no player exists.
		/// </summary>
		private void StopWeaponFSM()
		{
			var player = GameObject.FindWithTag("Player");

			if (player != null)
			{
				player.GetComponentInChildren<WeaponNodeCanvasMediator>().StopFSM();
			}
		}

		/// <summary>
		/// Clears the bullet time pause set by ShowRestartProposition and removes every handler
		/// Init added. Each source is checked first because Init may never have run; for the
		/// components, Unity's overloaded bool check also treats destroyed objects as null.
		/// </summary>
		void OnDestroy()
		{
			BulletTime.IsPaused = false;

			if (_gamePause != null)
			{
				_gamePause.OnPauseToggled -= SetPause;
			}
			if (_mission != null)
			{
				_mission.OnMissionStateChanged -= CheckMissionState;
                _mission.OnMissionTargetFailed -= RestartProposition;
				_mission.OnMissionTimeElapsed -= CheckTimeMissionResult;
			}
			if (_bulletTimeCutscene)
			{
				_bulletTimeCutscene.OnSceneFinished -= OnMissionCompleted;
			}
			if (_gameController)
			{
				_gameController.OnMissionStarted -= OnMissionStarted;
			}
		}
	}
}
