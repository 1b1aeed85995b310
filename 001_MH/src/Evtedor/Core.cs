/*
 * Boots logging, crash capture, analytics and the game through GameStateManager when this object
 * wakes, then watches the app's pause and quit. Pausing records the time and flushes the pending
 * batch. Resuming after more than the configured sleep time sends a session-end event and reloads
 * the app. Quitting flushes the batch again.
 */
using UnityEngine;
using System;
using Evtedor.Configuration;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.Mellano.Requests;
using Evtedor.Statistic;
using Evtedor.Utils;
using Evtedor.Debugging;
using Elravan.Log;
using MH;
using Elravan.Common;

namespace Evtedor
{
    public class Core : MonoBehaviour
    {
	    public GameObject _globalMap;

        private DateTime _startPauseTime;
        private bool _isPaused;

		public Core()
		{
		}

	    public void Awake()
	    {
			// Runs first so its log callback is registered before the next steps can log errors.
			GameStateManager.InitLogger();
			Elravan.Common.UncaughtExceptionManager.Init();

		    TrackingSystem.Instance.AppStart();
			GameStateManager.InitGame(GetComponent<FpsMeter>());

		    // -1 is Unity's NeverSleep value, so the screen never dims while the game runs.
		    Screen.sleepTimeout = -1;
	    }

		void OnApplicationPause(bool pause)
		{
			UncaughtExceptionManager.PausedBeforeExit = pause;

			if (pause)
			{
				_isPaused = true;
				_startPauseTime = DateTime.UtcNow;

				SendBatch();
			}
			else
			{
				if (_isPaused)
				{
					_isPaused = false;
					TimeSpan spendTime = DateTime.UtcNow - _startPauseTime;

					if (spendTime.TotalSeconds > Config.Instance.ReloadSleepTime)
					{
						var evt = MellanoStats.CreateEvent<SessionEndEvent>();
						if (evt != null)
						{
							// The duration runs from session start to the moment of pausing, so
							// the sleep itself is not counted.
							evt.SessionDuration = (int)(_startPauseTime - GameStateManager.SessionStarTime).TotalSeconds;
							evt.EndCode = "session_end";
							MellanoStats.SetSessionData(evt);
							MellanoStats.SendEvent(evt);
						}

						GameStateManager.ReloadApp("Reload after sleep");
					}
				}
			}
		}

		void OnApplicationQuit()
		{
			SendBatch();
		}

		void SendBatch()
		{
			GameStateManager.SendBatch();
		}
	}
}
