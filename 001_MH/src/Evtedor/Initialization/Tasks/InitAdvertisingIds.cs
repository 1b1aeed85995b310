/*
 * Takes the attribution campaign and source values left in PlayerPrefs and forwards them once to
 * the shared game logic as a tracking id. It reads InitSharedLogicTask.Logic, so that task must
 * have finished first, and it completes synchronously.
 */
using System;

using Elravan.Common;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    public class InitAdvertisingIds : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _sharedLogicTask;

        public InitAdvertisingIds(InitSharedLogicTask sharedLogicTask)
        {
            _sharedLogicTask = sharedLogicTask;
        }

        #region ITask Members

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        #endregion    
        
        public int Priority { get; protected set; }

        /// <summary>
        /// Never assigned in this class, so the weight stays 0.
        /// </summary>
        public int Weight { get; private set; }
        
        public float Progress { get { return -1; } }
        
        public string LoadingText { get { return null; } }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get { return "IAI"; } }

        #region ITask Members

        public void Start()
        {
            string campaign = String.Empty;
            string source = string.Empty;
            if (PlayerPrefs.HasKey("afCampaign"))
            {
                campaign = PlayerPrefs.GetString("afCampaign");
                // Each key is deleted as soon as it is read, so the same values are not forwarded
                // on a later start.
                PlayerPrefs.DeleteKey("afCampaign");
            }

            if (PlayerPrefs.HasKey("afSource"))
            {
                source = PlayerPrefs.GetString("afSource");
                PlayerPrefs.DeleteKey("afSource");
            }

            // Sent when either value is non-empty; the missing one goes as an empty string.
            if(!string.IsNullOrEmpty(campaign) || !string.IsNullOrEmpty(source))
            {
                _sharedLogicTask.Logic.Commands.SetTrackingId(campaign, source);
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
