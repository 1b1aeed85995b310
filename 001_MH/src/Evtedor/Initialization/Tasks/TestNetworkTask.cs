/*
 * Checks that the device reports a network connection, using the device-info provider created by
 * InitPluginsTask, which must have started first. It completes or fails synchronously inside
 * Start, and on failure sets ErrorMsg to a fixed text.
 */
using Elravan.Common;
using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class TestNetworkTask : ITask<ILoadingTask>, ILoadingTask
    {
	    private readonly InitPluginsTask _initPluginsTask;

	    public TestNetworkTask(InitPluginsTask initPluginsTask)
	    {
		    _initPluginsTask = initPluginsTask;
	    }

	    public int Weight
	    {
		    get { return 2; }
	    }

	    public float Progress
	    {
		    get { return -1f; }
	    }

	    public string LoadingText
	    {
		    get { return null; }
	    }

	    public string ErrorMsg
	    {
		    get; 
		    private set;
	    }

	    public string ErrorCode
	    {
		    get { return "TNT"; }
	    }

	    public System.Action<ILoadingTask> Complete
        {
            get;
            set;
        }

        public System.Action<ILoadingTask> Error
        {
            get;
            set;
        }

        public int Priority
        {
            get;
            private set;
        }

        public void Start()
        {
            // The Complete null check is part of the same condition, so a connected device with no
            // Complete handler takes the failure branch.
            if (_initPluginsTask.DeviceInfo.IsNetworkConnected() && Complete != null)
            {
                Complete(this);
            }
            else
            {
                ErrorMsg = "Connection failure";
                if (Error != null) Error(this);
            }

        }

        public void Stop()
        {
            
        }
    }
}
