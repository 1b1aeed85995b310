/*
 * Opens the player session once shared logic and plugins are ready. It hands device info to the
 * GUI and starts the session in shared logic with the device's UTC offset. It sets up tutorial
 * services when they are enabled, then fires the InitGame trigger. Everything runs synchronously
 * and ends in Complete; there is no error path.
 */
using System;
using MH;
using MH.Trigger;
using MH.Tutorial;
using Elravan.Common;
using Evtedor.Configuration;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using Evtedor.Statistic;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
	class InitSessionTask : ITask<ILoadingTask>, ILoadingTask
	{
		private InitSharedLogicTask _initSharedLogicTask;
		private InitPluginsTask _initPluginsTask;

		public InitSessionTask(InitSharedLogicTask initSharedLogicTask, InitPluginsTask initPluginsTask)
		{
			_initSharedLogicTask = initSharedLogicTask;
			_initPluginsTask = initPluginsTask;
		}

		public int Weight
		{
			get { return 10; }
		}

		public void Start()
		{
		    ISharedLogic slCore = _initSharedLogicTask.Logic;
			GuiManager gm = ContainerHolder.Container.Resolve<GuiManager>();
			gm.SetEnvironment(_initPluginsTask.DeviceInfo);
			// The offset is local time minus UTC in whole milliseconds, so UTC+3 gives 10800000
			// and UTC-5 gives -18000000.
			slCore.Commands.StartSession((int) Math.Round((DateTime.Now - DateTime.UtcNow).TotalMilliseconds));

			TriggerManager tm =  ContainerHolder.Container.Resolve<TriggerManager>();
			if (Config.Instance.EnableTutorial)
			{
			    ContainerHolder.Container.Resolve<TutorialActionsManager>().Init();
			    // The container only resolves this here; the returned instance is not kept.
			    ContainerHolder.Container.Resolve<TutorialManager>();
			}
		    tm.Trigger("InitGame");

			if (Complete != null)
			{
				Complete(this);
			}
		}

		public void Stop()
		{
		}

		public string ErrorMsg { get; private set; }

		public string ErrorCode
		{
			get { return "IST"; }
		}

		public float Progress
		{
			get { return -1f; }
		}

		public string LoadingText
		{
			get { return null; }
		}

		public Action<ILoadingTask> Complete { get; set; }

		public Action<ILoadingTask> Error { get; set; }

		public int Priority { get; private set; }
	}
}
