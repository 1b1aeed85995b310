/*
 * Boots the game: builds the GUI manager on the scene's canvas, the server clock and the tick
 * scheduler, and runs the boot tasks one after another in one LoadingQueue, which stops at the
 * first failure. The order is what each task needs from the ones before: config, locales (the
 * error dialog's texts), network (with which the previous session's crash, if it ended in one, is
 * reported), plugins, server status, CDN content (locale, manifest, bundles,
 * definitions), the account, the shared logic and the player's state, then payments, GUI and
 * session. Then the first location is queued into the same queue: the menu, or with isLoadMenu
 * off the configured contract mission or the current mission. While that is set up,
 * GameStateManager.CurrentLoadingQueue is the boot queue, so the location's scene tasks land in
 * its BlankSpaceTask and HiddenBlankSpaceTask; it is cleared again when the queue ends. What later
 * code resolves from the DI container at boot level is registered as soon as it exists (the shared
 * logic and its defs, the account, the player info, the payment manager, and once the player's
 * state is in, the player's models), or made on first use (the trigger bus, the camera stack, the
 * stories, the tutorial, offers, presents and period counters). Done reports the device info
 * when the whole queue, first location included, has run; Error reports the task that failed.
 */
using System;
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Native.DeviceInfo;
using Elravan.Server;
using Evtedor.Auth;
using Evtedor.Configuration;
using Evtedor.Gui;
using Evtedor.Initialization.Tasks;
using Evtedor.Models;
using Evtedor.SharedLogic;
using Evtedor.Statistic;
using Evtedor.Social;
using Evtedor.Utils;
using Elravan.Resources;
using Server;
using MH;
using MH.Achievements;
using MH.Incomings;
using MH.Offers;
using MH.PeriodCounters;
using MH.Presents;
using MH.SponsorPay;
using MH.Trigger;
using MH.Tutorial;
using UnityEngine;

namespace Evtedor.Initialization
{
	public class Initializer
	{
		private LoadingQueue _queue;
		private InitPluginsTask _pluginsTask;
		private AuthTask _authTask;
		private InitSharedLogicTask _sharedLogicTask;
		private InitPlayerInfoTask _playerInfoTask;
		private InitPaymentsTask _paymentsTask;
		private HiddenBlankSpaceTask _hiddenBlankSpaceTask;
		private readonly List<GameObject> _keptObjects = new List<GameObject>();

		public event Action<IDeviceInfoProvider> Done;
		public event Action<ILoadingTask> Error;

		public GuiManager GuiManager { get; private set; }

		public IAuthManager AuthManager
		{
			get { return _authTask != null ? _authTask.AuthManager : null; }
		}

		public ProcessingQueue ProcessingQueue
		{
			get { return _authTask != null ? _authTask.ProcessingQueue : null; }
		}

		public ISharedLogic SharedLogic
		{
			get { return _sharedLogicTask != null ? _sharedLogicTask.Logic : null; }
		}

		public void Init(FpsMeter fpsMeter)
		{
			GuiManager = new GuiManager(GameObject.Find("Canvas").transform);
			// The screens come from their prefabs from the start, so that a failure before
			// InitGuiTask still shows the reload dialog as it is made.
			GuiManager.Init(new GameGuiFactory(new BasicResourceSystem(), new GuiMap()));
			GameStateManager.SetGuiManager(GuiManager);
			GameStateManager._tickScheduler = UpdateProvider.Instance;
			var timeProvider = new TimeProvider();

			var container = ContainerHolder.Container;
			container.RegisterInstance(GuiManager);
			container.RegisterInstance(timeProvider);
			container.RegisterSingleton<TriggerManager>();
			container.RegisterSingleton<CameraStack>();
			container.RegisterSingleton<StoriesManager>();
			container.RegisterSingleton<TutorialManager>();
			container.RegisterSingleton<SpendResourcesTool>();
			container.RegisterSingleton<PeriodCountersManager>();
			container.RegisterSingleton<OffersManager>();
			container.RegisterSingleton<PresentsManager>();
			container.RegisterSingleton<IncomingManager>();
			container.RegisterSingleton<Localization>();
			container.RegisterSingleton<GameInput>();
			container.RegisterSingleton<MissionAchievementManager>();
			container.RegisterSingleton<ProgressManager>();
			RegisterComponent<NewsModel>();
			RegisterComponent<TutorialActionsManager>();
			RegisterComponent<SwipeInput>();

			_pluginsTask = new InitPluginsTask();
			var manifestTask = new LoadManifestTask();
			var definitionsTask = new LoadDefinitionsTask();
			_authTask = new AuthTask(_pluginsTask, new InitSocialTask(), new AuthUiFactory(GuiManager), new AuthChangedReloader());
			_sharedLogicTask = new InitSharedLogicTask(timeProvider, _authTask, definitionsTask);
			var dataCenterTask = new InitDataCenterTask(_sharedLogicTask, GuiManager);
			var worldTask = new InitWorldTask(timeProvider, _authTask, _sharedLogicTask, dataCenterTask);
			_paymentsTask = new InitPaymentsTask(_sharedLogicTask, _authTask, worldTask, timeProvider, GuiManager);
			_playerInfoTask = new InitPlayerInfoTask(_sharedLogicTask);
			_hiddenBlankSpaceTask = new HiddenBlankSpaceTask();
			_sharedLogicTask.Complete += t =>
			{
				container.RegisterInstance(SharedLogic);
				container.RegisterInstance(SharedLogic.Defs);
			};
			_authTask.Complete += t => container.RegisterInstance(AuthManager);
			// The player's models follow the state, so they start once it is in.
			worldTask.Complete += t =>
			{
				RegisterComponent<PlayerModel>();
				RegisterComponent<EnergyModel>();
				RegisterComponent<SponsorPayManager>();
				RegisterComponent<DeliveryNotification>();
			};
			_playerInfoTask.Complete += t => container.RegisterInstance(_playerInfoTask.PlayerInfoManager);
			_paymentsTask.Complete += t => container.RegisterInstance(_paymentsTask.PaymentManager);

			_queue = new LoadingQueue(1, false, TaskQueueMode.StopOnError);
			Add(new InitConfigTask());
			Add(new InitLocalesTask());
			var networkTask = new InitNetworkTask();
			networkTask.Complete += t => ReportLastCrash();
			Add(networkTask);
			Add(_pluginsTask);
			Add(new TestNetworkTask(_pluginsTask));
			Add(new InitMellanoTask(fpsMeter, _pluginsTask));
			Add(new InitDebugChartsTask(_pluginsTask, fpsMeter));
			Add(new InitLocationFpsMeterTask());
			Add(new GetStatusTask());
			Add(new LoadLocaleTask());
			Add(manifestTask);
			Add(new InitResourcesTask(manifestTask));
			Add(new LoadBundlesTask());
			Add(definitionsTask);
			Add(_authTask);
			Add(_sharedLogicTask);
			Add(new MagicTask());
			Add(dataCenterTask);
			Add(worldTask);
			Add(new InitAdvertisingIds(_sharedLogicTask));
			Add(_playerInfoTask);
			Add(_paymentsTask);
			Add(new InitHelpshiftTask(_sharedLogicTask));
			Add(new InitGuiTask(GuiManager, dataCenterTask, _sharedLogicTask, _paymentsTask, _playerInfoTask, _authTask, _pluginsTask));
			Add(new InitSessionTask(_sharedLogicTask, _pluginsTask));
			Add(new StartGameTask(this));
			Add(new BlankSpaceTask());
			Add(_hiddenBlankSpaceTask);

			_queue.Complete += OnQueueComplete;
			_queue.Error += OnQueueError;
			_queue.Start();
		}

		private void Add(ILoadingTask task)
		{
			task.Complete += t => Debug.Log("Boot step done: " + t.GetType().Name);
			_queue.Add(task);
		}

		public void Uninit()
		{
			if (_queue != null)
			{
				_queue.Complete -= OnQueueComplete;
				_queue.Error -= OnQueueError;
				_queue.StopImmediately();
			}
			if (ProcessingQueue != null)
			{
				ProcessingQueue.Stop();
			}
			if (_paymentsTask != null && _paymentsTask.PaymentManager != null)
			{
				_paymentsTask.PaymentManager.Uninit();
			}
			if (GameStateManager.CurrentLoadingQueue == _queue)
			{
				GameStateManager.CurrentLoadingQueue = null;
			}
			foreach (var go in _keptObjects)
			{
				UnityEngine.Object.Destroy(go);
			}
			_keptObjects.Clear();
		}

		/// <summary>
		/// The previous session's crash: one that left an error and ended while not paused.
		/// </summary>
		private static void ReportLastCrash()
		{
			var last = UncaughtExceptionManager.LastSessionInfo;
			if (last.ErrorId != null && !last.PausedBeforeExit)
			{
				StatisticSystem.ReportCrash(last.ErrorId);
			}
		}

		/// <summary>
		/// Registers a boot-level scene script on its own kept object, which Uninit destroys again
		/// before the reload makes a new one.
		/// </summary>
		private void RegisterComponent<T>() where T : Component
		{
			var go = new GameObject(typeof(T).Name);
			GameObject.DontDestroyOnLoad(go);
			_keptObjects.Add(go);
			ContainerHolder.Container.RegisterInstance(go.AddComponent<T>());
		}

		/// <summary>
		/// The first location, once the player's state is in and the session is open.
		/// </summary>
		private void StartGame()
		{
			GameStateManager.CurrentLoadingQueue = _queue;
			if (Config.Instance.IsLoadMenu)
			{
				GameStateManager.InitMenu();
				// Loaded into the boot queue, the location adds no screens of its own for the
				// menu, so the menu's screens are queued here, as a menu load on its own shows them.
				var screens = _hiddenBlankSpaceTask.LoadingQueue;
				screens.Add(new ShowGuiTask<StartMenu>(GuiManager, true, DisplayMode.MenuLayer, true));
				screens.Add(new ShowGuiTask<GameInfoPanel>(GuiManager, true, DisplayMode.CameraLinked, false, panel => panel.Init()));
				screens.Add(new ShowGuiTask<CheatsPanel>(GuiManager, true, DisplayMode.CameraLinked, false));
				screens.Add(new ShowNewsTask());
			}
			else if (!string.IsNullOrEmpty(Config.Instance.ContractMission))
			{
				GameStateManager.LoadMission(Config.Instance.ContractMission);
			}
			else
			{
				GameStateManager.InitLocation();
			}
		}

		private void OnQueueComplete(ILoadingTask task)
		{
			_queue.Complete -= OnQueueComplete;
			_queue.Error -= OnQueueError;
			GameStateManager.CurrentLoadingQueue = null;
			if (Config.Instance.ForceCrash == Config.CrashType.AfterInit)
			{
				UncaughtExceptionManager.ForceCrash();
			}
			if (Done != null)
			{
				Done(_pluginsTask.DeviceInfo);
			}
		}

		private void OnQueueError(ILoadingTask task)
		{
			_queue.Complete -= OnQueueComplete;
			_queue.Error -= OnQueueError;
			GameStateManager.CurrentLoadingQueue = null;
			Debug.LogWarning("Initialization failed at " + task.GetType().Name + " (" + task.ErrorCode + "): " + task.ErrorMsg);
			if (Error != null)
			{
				Error(task);
			}
		}

		/// <summary>
		/// The boot queue's step that starts the game proper.
		/// </summary>
		private class StartGameTask : ITask<ILoadingTask>, ILoadingTask
		{
			private readonly Initializer _initializer;

			public StartGameTask(Initializer initializer)
			{
				_initializer = initializer;
			}

			public Action<ILoadingTask> Complete { get; set; }
			public Action<ILoadingTask> Error { get; set; }
			public int Priority { get; private set; }
			public int Weight { get { return 0; } }
			public float Progress { get { return -1; } }
			public string LoadingText { get { return null; } }
			public string ErrorMsg { get; private set; }
			public string ErrorCode { get { return "SGT"; } }

			public void Start()
			{
				_initializer.StartGame();
				if (Complete != null)
				{
					Complete(this);
				}
			}

			public void Stop()
			{
			}
		}
	}
}
