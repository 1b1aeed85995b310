/*
 * Static hub that runs the game's life cycle. InitGame starts an Initializer, and its Done or
 * Error handler copies the managers it built into static fields. After that, each Init method sets
 * GameState, which raises OnGameStateChanged, and starts a new LocationInitializer whose
 * completion raises LocationInitialized. Every Unity log message passes through OnLogCallback,
 * which throttles repeated errors, forwards messages to the logger, console and analytics, and
 * reports errors as events. Failures end in ReloadAppDialog, whose close button calls ReloadApp;
 * that method tears down every subsystem and loads the main scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Elravan.Gui;
using Elravan.Log;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Server;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.Statistic;
using Evtedor.Utils;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Configuration;
using Evtedor.SharedLogic;
using JsonFx.Json;
using MH;
using MH.Trigger;
using CUDLR;
using GameAnalyticsSDK;
using Elravan.Common;
using Application = UnityEngine.Application;
using Elravan.Native.DeviceInfo;
using Elravan.Auth;
using Evtedor.Initialization;
using MH.Tutorial;
using evtedor.slapi.defTypes;
using Elravan.Social;
using Server;

namespace Evtedor
{
	public static class GameStateManager
	{
		#region members
		/// <summary>
		/// The field is static, so it outlives a scene reload. ReloadApp disposes the logger but
		/// leaves the field set, so the next InitLogger calls StartNewSession on the same object
		/// instead of fetching Logger.Instance. InitLogger runs first in Core.Awake, so one start
		/// is one log session.
		/// </summary>
		static Logger _logger;

		static Initializer _initializer;
		static LocationInitializer _locationInitializer;
		static MH.LocationReloader _locationReloader;
		static IDeviceInfoProvider _deviceInfoProvider;
		static IAuthManager _authManager;
		static GuiManager _guiManager;
		static ProcessingQueue _processingQueue;
		
		/// <summary>
		/// Set by SetInitializerData when the initializer finishes or fails. It stays null before
		/// then, so location loading and StoreServices need initialization to have ended.
		/// </summary>
		public static ISharedLogic _sharedLogic;
		public static ITickScheduler _tickScheduler;

		static ScreenLoading _screenLoading;

		static string _currentCellId;
		static string _currentId;
		static bool _currentNpcFlag;

		static GameState _gamestate;

		static TrackEventRequest _sessionStart;

		static DateTime _sessionStartTime;

		/// <summary>
		/// Repeat-error state for OnLogCallback: the last error text, how many times in a row it
		/// has repeated, and the frame it last appeared on.
		/// </summary>
		private static string _lastError = null;
		private static int _successiveErrorsLogged = 0;
		private static int _lastErrorFrame;

		#endregion

		/// <summary>
		/// Starts with OnCurrentLocationInitialized attached. The skip-intro handling therefore
		/// runs first on every finished location load or reload, ahead of later subscribers.
		/// </summary>
		public static event Action LocationInitialized = OnCurrentLocationInitialized;
		/// <summary>
		/// The empty default lets the GameState setter invoke the event without a null check.
		/// </summary>
		public static event Action OnGameStateChanged = delegate { };
		/// <summary>
		/// ReloadAppDialog invokes this at most once and then clears it, so handlers must subscribe
		/// again after each dialog.
		/// </summary>
		public static event Action ReloadAppRequest;

		public static bool SkipIntro	{ get; private set; } 
		public static DateTime SessionStarTime { get { return _sessionStartTime; } }
		public static DateTime LoadingDoneTime { get; private set; }

		public static GameState GameState
		{
			get { return _gamestate; }
			// Raises OnGameStateChanged on every assignment, even when the value does not change.
			private set { 
				_gamestate = value;
				OnGameStateChanged();
			}
		}
		/// <summary>
		/// Passed to every LocationInitializer, so it must be set before any Init method that loads
		/// a location.
		/// </summary>
		public static LoadingQueue CurrentLoadingQueue			{ get; set; }

		private static void ShowMainScreen()
		{
		}

		public static void InitLogger()
		{
			if (_logger != null)
			{
				_logger.StartNewSession();
			}
			else
			{
				_logger = Logger.Instance;
			}

			// Unity keeps a single callback here, so calling this again replaces the earlier
			// registration instead of adding a second one.
			Application.RegisterLogCallback(OnLogCallback);
		}

		public static bool IsShelterState()
		{
			// True for the shop and storage states; IsInShelter checks the loaded scene name
			// instead, so the two can disagree while a load is in progress.
			return GameState == GameState.Shop || 
				   GameState == GameState.Storage ||
				   GameState == GameState.ShopCategorySelect; 
		}

		public static bool IsInShelter()
		{
			return Application.loadedLevelName == "Shelter";
		}

		public static void InitGame(FpsMeter fpsMeter)
		{			
			// Read back through SessionStarTime.
			_sessionStartTime = DateTime.UtcNow;

			GameState = GameState.Menu;

			// Both handlers are attached before Init runs, and whichever fires first detaches
			// both.
			_initializer = new Initializer();
			_initializer.Done += OnInitializerDone;
			_initializer.Error += OnInitializerError;

			_initializer.Init(fpsMeter);
		}

		public static void SetGameState(GameState _state)
		{
			GameState = _state;
		}

		public static void InitLocation(bool skipIntro = false)
		{
			// Stored before loading starts, so OnCurrentLocationInitialized can read it when the
			// location finishes.
			SkipIntro = skipIntro;

			GameState = GameState.Location;

			MakeLocationInitializer();
		}

		public static void InitMenu()
		{
			GameState = GameState.Menu;

			MakeLocationInitializer();
		}

		public static void InitGlobalMap()
		{
			GameState = GameState.GlobalMap;

			MakeLocationInitializer();
		}

		public static void InitEpisode()
		{
			GameState = GameState.Episode;

			MakeLocationInitializer();
		}

		public static void InitStorage()
		{
			GameState = GameState.Storage;

			MakeLocationInitializer();
		}

		public static void InitShopCategorySelect()
		{
			GameState = GameState.ShopCategorySelect;
			MakeLocationInitializer();
			// Fires as soon as loading starts, not when it completes.
			ContainerHolder.Container.Resolve<TriggerManager>().Trigger("OpenShop");
		}

		public static void InitShop(Action<WeaponShopScreen> action = null)
		{
			GameState = GameState.Shop;

			// Builds its own initializer instead of calling MakeLocationInitializer, so the
			// optional callback can be attached to OnShopLoaded before Init starts.
			_locationInitializer = new LocationInitializer(_sharedLogic, _guiManager);
			_locationInitializer.Done += OnLocationInitialized;
			_locationInitializer.Error += OnLocationInitError;
			if(action != null)
			{
				_locationInitializer.OnShopLoaded += action;
			}
			_locationInitializer.Init(CurrentLoadingQueue);

			ContainerHolder.Container.Resolve<TriggerManager>().Trigger("OpenShop");
		}

		public static void ReloadLocation()
		{
			// Completion also raises LocationInitialized, so listeners react the same way as after
			// a fresh load.
			_locationReloader = new LocationReloader(_guiManager);
			_locationReloader.Done += OnLocationReloaded;
			_locationReloader.Error += OnLocationReloadError;
			_locationReloader.Init();
		}

		/// <summary>
		/// Creates a fresh initializer for the state the caller has just set. The completion
		/// handlers unsubscribe from it when it finishes or fails.
		/// </summary>
		private static void MakeLocationInitializer()
		{
			_locationInitializer = new LocationInitializer(_sharedLogic, _guiManager);
			_locationInitializer.Done += OnLocationInitialized;
			_locationInitializer.Error += OnLocationInitError;

			_locationInitializer.Init(CurrentLoadingQueue);

		}

		static void MakeEpisodeInitializer()
		{
			_locationInitializer = new LocationInitializer(_sharedLogic, _guiManager);
			_locationInitializer.Done += OnLocationInitialized;
			_locationInitializer.Error += OnLocationInitError;

			_locationInitializer.Init(CurrentLoadingQueue);
		}

		/// <summary>
		/// Acts only when a mission location loaded with SkipIntro set. It then hides the intro,
		/// marks the intro finished in shared logic, enables the HUD and input, starts the mission
		/// timer and trigger, and clears the GUI history.
		/// </summary>
		private static void OnCurrentLocationInitialized()
		{
			if(SkipIntro == false || GameState != GameState.Location)
			{
				return;
			}

			var introSetup = ContainerHolder.Container.Resolve<IntroSetup>();
			introSetup.gameObject.SetActive(false);
			_sharedLogic.Commands.FinishIntro();
			ContainerHolder.Container.Resolve<IngameHUD>().SetHudEnabled(true);
			ContainerHolder.Container.Resolve<GameInput>().Enabled = true;
			ContainerHolder.Container.Resolve<MissionLogic>().StartTimer();
			ContainerHolder.Container.Resolve<TriggerManager>().Trigger("StartMission");
			_guiManager.ClearHistory();
		}

		#region log handling
		public static void OnLogCallback(string condition, string stackTrace, LogType type)
		{
			bool logAllowed = true;

			// Only errors and exceptions are throttled; every other log type always passes. For
			// example, an error repeated on frames 10, 11, 12 and 13 is logged on 10 and 11. On 12
			// it is logged together with an extra "Error in update..." notice. From 13 on it is
			// dropped while it keeps recurring at most one frame apart. A different message or a
			// gap of two or more frames resets the count.
			if (type == LogType.Exception || type == LogType.Error)
			{
				if (_lastError != condition)
				{
					_successiveErrorsLogged = 0;
				}
				else
				{
					_successiveErrorsLogged++;
					if (Time.frameCount <= _lastErrorFrame + 1)
					{
						if (_successiveErrorsLogged == 2)
							HandleLog("Error in update...", stackTrace, LogType.Log);
						else if (_successiveErrorsLogged > 2)
							logAllowed = false;
					}
					else
						_successiveErrorsLogged = 0;
				}
				_lastError = condition;
				_lastErrorFrame = Time.frameCount;
			}

			// Suppressed repeats also skip the analytics reporting below.
			if (!logAllowed)
			{
				return;
			}

			HandleLog(condition, stackTrace, type);

			if (type == LogType.Exception || type == LogType.Error)
			{
				var evt = MellanoStats.CreateEvent<SessionErrorEvent>();
				if (evt != null)
				{
					var combined = condition + stackTrace;
					// Identical message and stack pairs share a hash code. The message sent is the
					// first 100 characters of the combined text.
					evt.ErrorCode = combined.GetHashCode().ToString();
					int maxLength = System.Math.Min(100, combined.Length);
					evt.ErrorMessage = combined.Substring(0, maxLength);

					MellanoStats.SendEvent(evt);
				}
			}

			if (type == LogType.Exception || type == LogType.Error)
			{
				// The statistics system receives the full, untruncated message and stack.
				StatisticSystem.ErrorEvent(type, condition, stackTrace);
			}
		}

		/// <summary>
		/// Sends one message to all three sinks. It is also used for the extra repeat notice, which
		/// goes out as a plain log.
		/// </summary>
		private static void HandleLog(string condition, string stackTrace, LogType type)
		{
			Logger.Instance.OnLogging(condition, stackTrace, type);
			CUDLR.Console.LogCallback(condition, stackTrace, type);
			GA_Debug.HandleLog(condition, stackTrace, type);
		}
		#endregion

		public static void SetGuiManager(GuiManager mgr)
		{
			_guiManager = mgr;
			// SetInitializerData later overwrites _guiManager with the initializer's manager, but
			// the handler installed here keeps the manager given to this method.
			Elravan.Server.HttpRequest.SetHandler(new Evtedor.Server.ServerDialogHandler(_guiManager));
		}

		/// <summary>
		/// Called on both success and failure, so ReloadAppDialog has a GUI manager to show its
		/// dialog after a failed initialization.
		/// </summary>
		static void SetInitializerData()
		{
			_authManager = _initializer.AuthManager;
			_guiManager = _initializer.GuiManager;
			_processingQueue = _initializer.ProcessingQueue;
			_sharedLogic = _initializer.SharedLogic;
		}
    
		public static void SetSessionMellanoEventData(IBaseSessionDataProvider eventData)
		{
			// The provider is set only in OnInitializerDone, so memory usage is left unset before
			// initialization succeeds.
			if (_deviceInfoProvider != null)
			{
				eventData.MemoryUsage = (int)_deviceInfoProvider.GetUsedMemoryMb();
			}
				
			if (_sharedLogic == null || _sharedLogic.Data == null)
			{
				return;
			}
		}
		#region init end handling

		private static void OnInitializerError(ILoadingTask error)
		{
			_initializer.Done -= OnInitializerDone;
			_initializer.Error -= OnInitializerError;

			SetInitializerData();

			// Server-side failures also carry the server's own error into the code shown to the
			// player.
			if(error is IServerErrorProvider)
			{
				ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError, (error as IServerErrorProvider).ServerError, error.ErrorCode));
			}
			else
			{
				ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError, error.ErrorCode));	
			}
		}

		private static void OnInitializerDone(IDeviceInfoProvider deviceInfoProvider)
		{
			// Stamped in UTC.
			LoadingDoneTime = DateTime.UtcNow;
			_deviceInfoProvider = deviceInfoProvider;
            
			_initializer.Done -= OnInitializerDone;
			_initializer.Error -= OnInitializerError;

			SetInitializerData();

            // Log file limits come from config and are applied only after initialization succeeds.
            _logger.MaxLogFileSize = Config.Instance.LogMaxFileSize;
            _logger.MaxLogFiles = Config.Instance.LogMaxFiles;

            Debug.Log("Initializing done");

            // From here on, a failed batch opens the reload dialog and every completed batch runs
            // UseServices.
            _processingQueue.ProcessingTaskError += OnProcessingTaskError;
            _processingQueue.BatchTaskComplete += UseServices;
		}

	    private static void OnProcessingTaskError(IProcessingTask task)
	    {
		    ReloadAppDialog(new ComplexErrorCode(GameErrorCode.BatchError, task.Result.Error));
		}

		#endregion

		#region locations

		private static void OnLocationInitialized()
		{
			_locationInitializer.Done -= OnLocationInitialized;
			_locationInitializer.Error -= OnLocationInitError;

			LocationInitialized();

			Debug.Log("Location loaded");
		}
		
		private static void OnLocationInitError(string msg)
		{
			_locationInitializer.Done -= OnLocationInitialized;
			_locationInitializer.Error -= OnLocationInitError;

			// LogError goes back through OnLogCallback, so this failure is also reported as a
			// session error.
			Debug.LogError("Location init failed: " + msg);
			ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError));
		}
		
		private static void OnLocationReloaded()
		{
			_locationReloader.Done -= OnLocationReloaded;
			_locationReloader.Error -= OnLocationReloadError;
			
			LocationInitialized();
			
			Debug.Log("Location reloaded");
		}
		
		private static void OnLocationReloadError(string msg)
		{
			_locationReloader.Done -= OnLocationReloaded;
			_locationReloader.Error -= OnLocationReloadError;

			Debug.LogError("Location reload failed: " + msg);
			ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InitializationError));
		}

		#endregion

		public static Dictionary<string, object>[] StoreServices(IProcessingTask task)
		{			
			Dictionary<string, object>[] srv;
			
			// Returns null when the task, its response or the "services" entry is missing, or when
			// that entry is not an array of dictionaries.
			if (task == null || task.Response == null || task.Response.ContainsKey("services") == false || (srv = task.Response["services"] as Dictionary<string, object>[]) == null)
			{
				return null;
			}
			
			_sharedLogic.AddServices(JsonWriter.Serialize(srv));

			// Auto sending is switched off around StoreServices, so the queue sends only through
			// the explicit SendBatch(true). It is turned back on afterwards.
			_processingQueue.SetAutoSending(false);
			_sharedLogic.StoreServices();
			_processingQueue.SendBatch(true);
			_processingQueue.SetAutoSending(true);

			return srv;
		}

		public static void UseServices(IProcessingTask task)
		{
			Dictionary<string, object>[] srv = StoreServices(task);
			if (srv == null)
			{
				return;
			}
		
			//6 One bug makes uset to be unknown on first run. Because user is generated by service result. Therefore we should executy every result after storing
			foreach(var s in srv)
			{
				// Every entry must hold a string under "id"; a missing key makes the dictionary
				// indexer throw KeyNotFoundException.
				_sharedLogic.UseServiceResult((string) s["id"]); 
			}
		}
		

		public static void OnBundleLoadingError(Bundle bundle)
		{
			Debug.LogError("Bundle loading error : " + bundle.Name);
			// ReloadApp removes this handler from ResourceStorage during teardown.
			ReloadAppDialog(new ComplexErrorCode(GameErrorCode.BundleLoadError, bundle.ErrorCode));
		}

		public static void ReloadAppDialog(ComplexErrorCode errorCode)
		{
			// Only this overload disables the tutorial UI; ReloadApp enables it again.
			TutorialUIUtils.DisableTutorialUI();
			ReloadAppDialog(errorCode, "error_title");
		}
		
		public static void ReloadAppDialog(ComplexErrorCode errorCode, string title)
		{
			Debug.Log("Error occured. Error code : " + errorCode.ErrorCode);

			// Stops ticking and automatic batch sending, so game state stops changing and no
			// batches go out while the dialog is shown.
			if(_tickScheduler != null)
			{
				_tickScheduler.Pause(true);
			}

			if(_processingQueue != null)
			{
				_processingQueue.SetAutoSending(false);
			}

			if (_guiManager != null)
			{
			    if (ReloadAppRequest != null)
			    {
			        ReloadAppRequest();
			        ReloadAppRequest = null;
			    }

				var reloadDialog = _guiManager.Show<SimpleDialog>(DisplayMode.InvokedAlone);
				reloadDialog.gameObject.AddComponent<AlwaysOnTop>();

				// Only a timeout counts as a session end here. Its duration runs from
				// MellanoStats' session start up to now in UTC.
				if(errorCode.GameErrorCode == GameErrorCode.GameTimeout)
				{
					var evt = MellanoStats.CreateEvent<SessionEndEvent>();
					evt.SessionDuration = (int)(System.DateTime.UtcNow - MellanoStats.SessionStarTime).TotalSeconds;
					evt.EndCode = "timeout";
					MellanoStats.SetSessionData(evt);
					MellanoStats.SendEvent(evt);
				}

				// The localized message is a format string whose {0} receives errorCode.ErrorCode.
				reloadDialog.InitOkDialog(
					Locale.TryGet(title), 
					string.Format(Locale.TryGet(errorCode.Message), errorCode.ErrorCode), 
					Locale.TryGet("ok_button"));

			    // Closing the dialog is the only path from here to ReloadApp. Without a GUI
			    // manager, no dialog appears and no reload follows.
			    reloadDialog.OnCloseCallback += () => ReloadApp("Error " + errorCode.GameErrorCode + ". Code: " + errorCode.ErrorCode);
			}
			else
			{
				Debug.LogError("cant create dialog. gui manager doesnot exists");
			}
		}

		/// <summary>
		/// Teardown follows a fixed order. Cameras are switched off and GameState set to None,
		/// handlers are detached before each initializer is uninitialized, then auth, update
		/// provider, resources, social, logger, locale, crash handler and stats are shut down, and
		/// the container is cleared. Loading the main scene comes last.
		/// </summary>
		public static void ReloadApp(string reason)
		{
			TutorialUIUtils.EnableTutorialUI();
			TutorialUIUtils.Clear();

			foreach (var camera in GameObject.FindObjectsOfType<Camera>())
			{
				camera.enabled = false;
			}

			// Raises OnGameStateChanged while the subsystems still exist.
			GameState = GameState.None;

			Debug.Log("ReloadApp, reason " + reason);

			if(ResourceStorage.Instance != null)
			{
				// Unsubscribed before UninitStorage, so bundle errors raised during shutdown
				// cannot open another reload dialog.
				ResourceStorage.Instance.BundleLoadError -= OnBundleLoadingError;
			}

			if(_guiManager != null)
			{
				_guiManager.CloseAll();
			}

			if(_processingQueue != null)
			{
				_processingQueue.ProcessingTaskError -= OnProcessingTaskError;
				_processingQueue.BatchTaskComplete -= UseServices;
            }

            if (_locationReloader != null)
            {
                _locationReloader.Done -= OnLocationReloaded;
                _locationReloader.Error -= OnLocationReloadError;
                _locationReloader.Uninit();
                _locationReloader = null;
            }

            if (_initializer != null)
            {
                _initializer.Done -= OnInitializerDone;
                _initializer.Error -= OnInitializerError;
                _initializer.Uninit();
                _initializer = null;
            }
			
			if(_locationInitializer != null)
			{
				_locationInitializer.Done -= OnLocationInitialized;
				_locationInitializer.Error -= OnLocationInitError;
				_locationInitializer.Uninit();
				_locationInitializer = null;
			}

			if(_authManager != null)
			{
				_authManager.Dispose();
			}
			
			UnityEngine.Object.DestroyImmediate(UpdateProvider.Instance.gameObject);

			if(ResourceStorage.Instance != null)
			{
				ResourceStorage.Instance.UninitStorage();
			}

			SocialManager.Instance.Uninit();

			_logger.Dispose();
			Locale.Uninit();
			UncaughtExceptionManager.Uninit();
			MellanoStats.Uninit();
			UnityEngine.Object.DestroyImmediate(QualityManager.instance);

			if (ContainerHolder.Container != null)
			{
				ContainerHolder.Container.ClearAll();
			}

            Application.LoadLevel("main");
        }

	    public static void SendBatch()
	    {
			// Does nothing until initialization has ended, because _processingQueue is set only
			// then.
			if(_processingQueue != null)
			{
				_processingQueue.SendBatch();
			}
	    }
		
		/// <summary>
		/// Starts the mission in shared logic first, then either plays its intro story in the
		/// Episode state or loads the location directly.
		/// </summary>
		public static void LoadMission(string missionId, bool skipIntro = false)
		{
			var sharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
			var missionDef = sharedLogic.Defs.missions[missionId];
	    	var levelType = missionDef.type;
			var levelRegion = missionDef.region;

			// ~0 sets every bit, so the top camera renders all layers.
			ContainerHolder.Container.Resolve<CameraStack>().SetTopCameraCullingMask(~0);
			
			ContainerHolder.Container.Resolve<TriggerManager>().Trigger("StartToMission");
			var monsters = MonsterIdAssigner.PrepareForMission( sharedLogic, levelType, levelRegion);
			sharedLogic.Commands.BeginMission(levelType, levelRegion, monsters);

			// When a story plays, InitLocation runs with the same skipIntro only after
			// OnStoryFinished fires.
			bool storyPresent = missionDef.missionIntroId != null;
			if(storyPresent)
			{
				StoryDef story;
				sharedLogic.Defs.stories.TryGetValue(missionDef.missionIntroId, out story);
				if(story != null)
				{
					var storiesManager = ContainerHolder.Container.Resolve<StoriesManager>();
					storiesManager.currentStory = story;
					storiesManager.OnStoryFinished = () =>
					{		
						GameStateManager.InitLocation(skipIntro);
					};								
					GameStateManager.InitEpisode();
				}
				else
				{
					GameStateManager.InitLocation(skipIntro);
				}
			}
			else
			{
				GameStateManager.InitLocation(skipIntro);
			}
		}
	}
}
