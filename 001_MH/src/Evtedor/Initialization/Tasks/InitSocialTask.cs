/*
 * Starts the social manager and completes when it raises Initialized, setting Inited. Unlike the
 * other steps, it is typed as ITask<InitSocialTask> and reports no progress, loading text or error
 * code.
 */
using Elravan.Common;
using Elravan.Social;

namespace Evtedor.Initialization.Tasks
{
    public class InitSocialTask : ITask<InitSocialTask>
    {
        public bool Inited { get; private set; }

        public System.Action<InitSocialTask> Complete
        {
            get;
            set;
        }

        public System.Action<InitSocialTask> Error
        {
            get;
            set;
        }

        public int Priority
        {
            get;
            private set;
        }

	    public int Weight
	    {
		    get { return 10; }
	    }

	    public void Start()
        {
            // Unsubscribing first keeps a repeated Start from attaching the handler twice and
            // firing Complete twice.
            SocialManager.Instance.Initialized -= OnSocialInitialized;
            SocialManager.Instance.Initialized += OnSocialInitialized;
            SocialManager.Instance.Init();
            
        }

        private void OnSocialInitialized()
        {
            SocialManager.Instance.Initialized -= OnSocialInitialized;
            Inited = true;
            if (Complete != null) Complete(this);
        }

        public void Stop()
        {
            // Detaching here means an Initialized event raised after Stop neither sets Inited nor
            // fires Complete.
            SocialManager.Instance.Initialized -= OnSocialInitialized;
        }
    }
}
