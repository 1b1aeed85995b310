/*
 * Creates the native dialog manager and the device-info provider, then exposes them to later
 * steps. TestNetworkTask and InitSessionTask read DeviceInfo, so this task's Start must run before
 * theirs. Start is synchronous: both factories are called and Complete fires before it returns,
 * and there is no error path.
 */
using Elravan.Common;
using Elravan.Native.DeviceInfo;
using Elravan.Native.Dialogs;

namespace Evtedor.Initialization.Tasks
{
    public class InitPluginsTask : ITask<ILoadingTask>, ILoadingTask
    {
	    public int Weight
	    {
		    get { return 6; }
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
		    get { return "IPT"; }
	    }

	    public INativeDialogManager NativeDialogs
        {
            get; 
            private set;
        }

        public IDeviceInfoProvider DeviceInfo
        {
            get; 
            private set;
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
            // Both properties stay null until this point, so DeviceInfo read before Start gives
            // null.
            NativeDialogs = NativeDialogManagerFactory.Create();
            DeviceInfo = DeviceInfoProviderFactory.Create();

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
