/*
 * Configures the shared web request factory from Config: loader type, log callback, proxy and
 * timeouts. Config must already be loaded, so this must run after the config task. It completes
 * synchronously.
 */
using System;

using Elravan.Common;
using Elravan.Network.WebRequestBridge;

using Evtedor.Configuration;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitNetworkTask : ITask<ILoadingTask>, ILoadingTask
    {   
        public InitNetworkTask()
        {
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion
        
        public int Priority { get; private set; }
        
        public int Weight { get { return 0; } }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "INT"; } }

        #region ITask Members

        public void Start()
        {
            WebRequestFactory.Init(
                Config.Instance.NetworkLoaderType,
                GameStateManager.OnLogCallback);
            // An empty proxy URL leaves whatever proxy URL the factory already holds; UseProxy
            // below is turned on either way.
            if (!string.IsNullOrEmpty(Config.Instance.ProxyUrl))
            {
                WebRequestFactory.ProxiUrl = Config.Instance.ProxyUrl;
            }
            WebRequestFactory.UseProxy = true;

            // Timeouts of zero or less leave the factory's own values in place: a RequestTimeout
            // of 0 keeps the factory value, while 30 replaces it.
            if (Config.Instance.RequestTimeout > 0)
            {
                WebRequestFactory.RequestTimeout = Config.Instance.RequestTimeout;
            }

            if (Config.Instance.BundleRequestTimeout > 0)
            {
                WebRequestFactory.BundleRequestTimeout = Config.Instance.BundleRequestTimeout;
            }

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }
        #endregion
    }
}
