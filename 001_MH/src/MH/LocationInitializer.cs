/*
 * Builds a loading queue that picks a scene from the game state, loads it, prepares location
 * content and opens the screens for that state. Init(queue) adds scene and location tasks to a
 * BlankSpaceTask inside a queue it is given, while Init() builds its own queue with fades and a
 * progress screen and starts it. A static flag, shared by every instance, blocks a second run
 * until the queue completes or Uninit clears it. Both handlers detach from the queue before
 * raising Done or Error.
 */
using System;
using UnityEngine;
using Server;
using Evtedor.Configuration;
using Elravan.Gui;
using Elravan.Resources;
using Elravan.Common;
using Evtedor.Initialization.Tasks;

namespace MH
{
	public class LocationInitializer
	{
		public event Action Done;
		public event Action<string> Error;
		public event Action<WeaponShopScreen> OnShopLoaded;

		/// <summary>
		/// Static, so one flag covers every LocationInitializer; it is set when a run begins and
		/// cleared in OnQueueComplete or Uninit, or just before Init(queue) falls back to Init().
		/// </summary>
		static bool queued = false;
		/// <summary>
		/// Holds the caller's queue from Init(queue) or the one built by Init(); Uninit and both
		/// handlers act on whichever was stored last.
		/// </summary>
		private Evtedor.Initialization.LoadingQueue _queue;

		private Evtedor.SharedLogic.ISharedLogic _sharedLogic;
		private Evtedor.Gui.GuiManager _guiManager;

		/// <summary>
		/// Init() uses these references, but Init(queue) replaces both with instances resolved from
		/// the container.
		/// </summary>
		public LocationInitializer(Evtedor.SharedLogic.ISharedLogic sharedLogic, Evtedor.Gui.GuiManager guiManager)
		{
			_sharedLogic = sharedLogic;
			_guiManager = guiManager;
		}

		/// <summary>
		/// Runs before the queued check, so time scale and pause are reset even when a run is
		/// already active and the call returns early.
		/// </summary>
		static void ResetTime()
		{
			BulletTime.SetDefaultTimeScale(1f);
			BulletTime.IsPaused = false;
			BulletTime.ResetTimeScale ();
		}

		/// <summary>
		/// A null queue goes straight to Init(). Otherwise this method only adds tasks and handlers
		/// to the given queue and never calls Start on it.
		/// </summary>
		public void Init(Evtedor.Initialization.LoadingQueue queue)
		{
			if (queue == null) {
				Init ();
				return;
			}
			ResetTime();
			if (queued)
				return;
			queued = true;

			_queue = queue;
			_sharedLogic = ContainerHolder.Container.Resolve<Evtedor.SharedLogic.ISharedLogic>();
			_guiManager = ContainerHolder.Container.Resolve<Evtedor.Gui.GuiManager>();

			var blankSpaceTask = _queue.FindTask<BlankSpaceTask>();
			if (blankSpaceTask != null) {
				// The mission id comes from the last played mission, then the current one if that
				// is empty, and Config.Instance.Mission overrides both when set. For example, with
				// an empty lastPlayMissionId, currentMissionId "m2" and no config mission, the id
				// is "m2".
				string missionSchemeName = _sharedLogic.Data.self.lastPlayMissionId;
				if (string.IsNullOrEmpty(missionSchemeName))
					missionSchemeName = _sharedLogic.Data.self.currentMissionId;
				if (!string.IsNullOrEmpty(Config.Instance.Mission))
					missionSchemeName = Config.Instance.Mission;

				// An Episode loads the current story's scene, and a shelter state loads "Shelter"
				// when not yet in the shelter. Every other state looks up the mission's Unity
				// scene by id, so the id must exist in Defs.missions.
				if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Episode) {
					var storyManager = ContainerHolder.Container.Resolve<StoriesManager>();
					var sceneName = storyManager.currentStory.sceneName;
					blankSpaceTask.LoadingQueue.Add (new LoadSceneTask (sceneName));
				} else if (Evtedor.GameStateManager.IsShelterState () && !Evtedor.GameStateManager.IsInShelter ()) {
					blankSpaceTask.LoadingQueue.Add (new LoadSceneTask ("Shelter"));
				} else {
					var scene = _sharedLogic.Defs.missions [missionSchemeName].unitySceneName;
					blankSpaceTask.LoadingQueue.Add (new LoadSceneTask (scene));
				}

				// Only the Location state adds these content tasks, after the scene task: bundles,
				// spawner setup, spawnpoint check and monster preload.
				if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location) {
					blankSpaceTask.LoadingQueue.Add (new LoadLocationBundlesTask (_sharedLogic));
					blankSpaceTask.LoadingQueue.Add (new InitSpawnerTask ());
					blankSpaceTask.LoadingQueue.Add (new CheckSpawnpointsTask ());
					blankSpaceTask.LoadingQueue.Add (new MonstersPreloadTask ());
				}
					
				// GUI tasks go to the HiddenBlankSpaceTask when the queue has one, and otherwise
				// to the same BlankSpaceTask after its scene tasks.
				var showTaskOwner = _queue.FindTask<HiddenBlankSpaceTask>() ?? blankSpaceTask;

				if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location && !Evtedor.GameStateManager.SkipIntro)
					showTaskOwner.LoadingQueue.Add(new ShowGuiTask<IntroWindow>(_guiManager, true, DisplayMode.MenuLayer, false));
				else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Episode)
					showTaskOwner.LoadingQueue.Add (new ShowGuiTask<StoryController> (_guiManager, true, DisplayMode.CameraLinked, false));
				
				// Lets Done and Error fire when the caller's queue finishes, since this method
				// does not start it.
				_queue.Complete += OnQueueComplete;
				_queue.Error += OnQueueError;
			} else {
				queued = false;
				Init ();
			}
		}

		public void Init()
		{
			ResetTime();
			if (queued)
				return;
			queued = true;

			// The queue is created here and kept by this instance until Uninit clears it.
			_queue = new Evtedor.Initialization.LoadingQueue(1, false, TaskQueueMode.EmulateNWorkers);
			_queue.Add(new FadeInTask());

			// Show progress window
			_queue.Add(new ShowGuiTask<LoadLocationScreen>(_guiManager, true, DisplayMode.MenuLayer, true, (screen) =>
			{
				// The progress screen reads its progress from this queue, wired up in the callback
				// that receives the shown screen.
				screen.SetProgressProvider(_queue);
			}));
			// DOTween is destroyed before the scene change and set up again by InitDOTween after
			// the fade.
			_queue.Add(new DestroyDOTween());
			_queue.Add(new DelayTask(0.01f));
			_queue.Add(new FadeOutTask(true));

			// Enable DOTween
			_queue.Add(new InitDOTween());

			// Load scene
			string missionSchemeName = _sharedLogic.Data.self.lastPlayMissionId;

			if (string.IsNullOrEmpty(missionSchemeName))
				missionSchemeName = _sharedLogic.Data.self.currentMissionId;
			if (!string.IsNullOrEmpty(Config.Instance.Mission))
				missionSchemeName = Config.Instance.Mission;

			// Uses the same mission id and scene choice as Init(queue).
			if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Episode) {
				var storyManager = ContainerHolder.Container.Resolve<StoriesManager>();
				var sceneName = storyManager.currentStory.sceneName;
				_queue.Add(new LoadSceneTask(sceneName));
			} else if (Evtedor.GameStateManager.IsShelterState () && !Evtedor.GameStateManager.IsInShelter ()) {
				_queue.Add (new LoadSceneTask ("Shelter"));
			} else {
				var scene = _sharedLogic.Defs.missions[missionSchemeName].unitySceneName;
				_queue.Add (new LoadSceneTask (scene));
			}

			// Load location
			if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location) {
				_queue.Add(new LoadLocationBundlesTask(_sharedLogic));
				_queue.Add(new InitSpawnerTask());
				_queue.Add(new CheckSpawnpointsTask());
				_queue.Add(new MonstersPreloadTask());
			}

			// Show game scene
			_queue.Add(new DelayTask(0.1f));
			// The game scene fades in before unused assets are unloaded and the progress screen is
			// hidden. The final FadeOutTask(false) comes after the state's screens are added.
			_queue.Add(new FadeInTask());
			_queue.Add(new UnloadUnusedTask());

			// Hide loading screen
			_queue.Add(new ShowGuiTask<LoadLocationScreen>(_guiManager, false, DisplayMode.MenuLayer, false));

			// Show GUI
			if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Menu)
			{
				// Each state adds its own screens. Menu, GlobalMap, ShopCategorySelect, Shop and
				// Storage also show news, Location shows only the intro unless SkipIntro is set,
				// and any other state adds no GUI.
				_queue.Add(new ShowGuiTask<StartMenu>(_guiManager, true, DisplayMode.MenuLayer, true));
				_queue.Add(new ShowGuiTask<GameInfoPanel>(_guiManager, true, DisplayMode.CameraLinked, false, panel => panel.Init()));
				_queue.Add(new ShowGuiTask<CheatsPanel>(_guiManager, true, DisplayMode.CameraLinked, false));
				_queue.Add(new ShowNewsTask());
			}
			else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.GlobalMap)
			{
				_queue.Add(new ShowGuiTask<StartMenu>(_guiManager, true, DisplayMode.MenuLayer, true));
				_queue.Add(new ShowGuiTask<CheatsPanel>(_guiManager, true, DisplayMode.CameraLinked, false));
				_queue.Add(new ShowGuiTask<GlobalMapController>(_guiManager, true, DisplayMode.MenuLayer, false, map => map.Init()));
				_queue.Add(new ShowGuiTask<GameInfoPanel>(_guiManager, true, DisplayMode.CameraLinked, false, panel => panel.Init()));
				_queue.Add(new ShowNewsTask());
			}
			else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location && !Evtedor.GameStateManager.SkipIntro)
			{
				_queue.Add(new ShowGuiTask<IntroWindow>(_guiManager, true, DisplayMode.MenuLayer, false));
			}
			else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Episode)
			{
				_queue.Add (new ShowGuiTask<StoryController>(_guiManager, true, DisplayMode.CameraLinked, false));
			}
			else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.ShopCategorySelect)
			{
				_queue.Add(new ShowGuiTask<StartMenu> (_guiManager, true, DisplayMode.MenuLayer, true));
				_queue.Add(new ShowGuiTask<CheatsPanel> (_guiManager, true, DisplayMode.CameraLinked, false));
				_queue.Add(new ShowGuiTask<WeaponPanelSelectCategoryScreen> (_guiManager, true, DisplayMode.MenuLayer, false));

				_queue.Add(new ShowGuiTask<GameInfoPanel>(_guiManager, true, DisplayMode.CameraLinked, false, panel => panel.Init()));
				_queue.Add(new ShowNewsTask());
			}
			else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Shop)
			{
				_queue.Add(new ShowGuiTask<StartMenu>(_guiManager, true, DisplayMode.MenuLayer, true));
				_queue.Add(new ShowGuiTask<GameInfoPanel>(_guiManager, true, DisplayMode.CameraLinked, false, panel => panel.Init()));
				// In the Shop state the map controller's callback raises OnShopLoaded with a null
				// argument, so subscribers receive no WeaponShopScreen instance.
				_queue.Add(new ShowGuiTask<GlobalMapController>(_guiManager, true, DisplayMode.MenuLayer, false, panel => 
					{
						panel.Init();
						if (OnShopLoaded != null)
							OnShopLoaded(null);
					}));
				_queue.Add(new ShowGuiTask<CheatsPanel>(_guiManager, true, DisplayMode.CameraLinked, false));
				_queue.Add(new ShowNewsTask());
			}
			else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Storage)
			{
				_queue.Add(new ShowGuiTask<StartMenu>(_guiManager, true, DisplayMode.MenuLayer, true));
				_queue.Add(new ShowGuiTask<CheatsPanel>(_guiManager, true, DisplayMode.CameraLinked, false));
				_queue.Add (new ShowGuiTask<WeaponStoreScreen> (_guiManager, true, DisplayMode.MenuLayer, false));
				_queue.Add(new ShowGuiTask<GameInfoPanel>(_guiManager, true, DisplayMode.CameraLinked, false, panel => panel.Init()));
				_queue.Add(new ShowNewsTask());
			}
				
			_queue.Add(new FadeOutTask(false));

			_queue.Complete += OnQueueComplete;
			_queue.Error += OnQueueError;

			// Start is called last, after the handlers are attached, so the completion event
			// cannot be missed.
			_queue.Start();
		}

		/// <summary>
		/// Detaches the handlers first so neither event reaches listeners, then stops and empties
		/// the queue and frees the static flag. It does nothing if no queue was ever stored.
		/// </summary>
		public void Uninit()
		{
			if (_queue != null)
			{
				_queue.Complete -= OnQueueComplete;
				_queue.Error -= OnQueueError;
				_queue.StopImmediately();
				_queue.Clear();

				queued = false;
			}
		}
			
		/// <summary>
		/// Clears the flag so a new run can start, detaches from the queue, then raises Done if
		/// there is a subscriber.
		/// </summary>
		private void OnQueueComplete(Evtedor.Initialization.ILoadingTask _task)
		{
			// stop awaiting
			queued = false;
			_queue.Complete -= OnQueueComplete;
			_queue.Error -= OnQueueError;

			// notify
			if (Done != null)
				Done();
		}

		/// <summary>
		/// Detaches and passes the failed task's ErrorMsg to Error. The queued flag stays set, so
		/// later Init calls return early until Uninit runs.
		/// </summary>
		private void OnQueueError(Evtedor.Initialization.ILoadingTask failedTask)
		{
			_queue.Complete -= OnQueueComplete;
			_queue.Error -= OnQueueError;

			Debug.Log("Initializing queue error");
			if (Error != null)
				Error(failedTask.ErrorMsg);
		}
	}
}
