/*
 * Reloads the current location with its own loading queue: fade, progress screen (which closes
 * the old location's screens), DOTween reset, ReloadLocationTask and unloading of unused assets,
 * then hiding the screen, the intro and the final fade. A static flag blocks a second reload while
 * one runs and is cleared on completion or by Uninit. Done and Error report the outcome after the
 * handlers detach.
 */
using System;
using UnityEngine;
using Server;
using Evtedor.Configuration;
using Elravan.Gui;
using Elravan.Resources;
using Elravan.Common;
using Evtedor.SharedLogic;

namespace MH
{
	public class LocationReloader
	{
		public event Action Done;
		public event Action<string> Error;
		public event Action<WeaponShopScreen> OnShopLoaded;

		/// <summary>
		/// Static, and separate from LocationInitializer's flag, so a reload and an initialization
		/// do not block each other.
		/// </summary>
		static bool queued = false;
		private Evtedor.Initialization.LoadingQueue _queue;

		private Evtedor.Gui.GuiManager _guiManager;

		public LocationReloader(Evtedor.Gui.GuiManager guiManager)
		{
			_guiManager = guiManager;
		}

		static void ResetTime()
		{
			BulletTime.SetDefaultTimeScale(1f);
			BulletTime.IsPaused = false;
			BulletTime.ResetTimeScale ();
		}

		public void Init()
		{
			ResetTime();
			if (queued)
				return;
			queued = true;

			_queue = new Evtedor.Initialization.LoadingQueue(1, false, TaskQueueMode.EmulateNWorkers);
			_queue.Add(new FadeInTask());

			// Show progress window
			_queue.Add(new ShowGuiTask<LoadLocationScreen>(_guiManager, true, DisplayMode.MenuLayer, true, screen =>
			{
				screen.SetProgressProvider(_queue);
			}));
			_queue.Add(new DestroyDOTween());
			_queue.Add(new DelayTask(0.01f));
			_queue.Add(new FadeOutTask(true));

			// Enable DOTween
			_queue.Add(new InitDOTween());

			// Load scene
			_queue.Add(new ReloadLocationTask());

			// Show game scene
			_queue.Add(new UnloadUnusedTask());

			// Hide loading screen
			_queue.Add(new ShowGuiTask<LoadLocationScreen>(_guiManager, false, DisplayMode.MenuLayer, false));
			// As after LocationInitializer's load, the location opens on its intro.
			if (!Evtedor.GameStateManager.SkipIntro)
				_queue.Add(new ShowGuiTask<IntroWindow>(_guiManager, true, DisplayMode.MenuLayer, false));
			_queue.Add(new FadeOutTask(false));

			_queue.Complete += OnQueueComplete;
			_queue.Error += OnQueueError;

			_queue.Start();
		}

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
		/// The queued flag stays true after an error until Uninit is called.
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
