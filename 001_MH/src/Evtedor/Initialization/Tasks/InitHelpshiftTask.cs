/*
 * Installs the Helpshift support SDK and logs the player in with their user id and name from the
 * shared game logic, then completes synchronously. It also listens for social logins, so that once
 * the player is signed in with Facebook their name and email are passed to Helpshift.
 */
using System;

using Elravan.Common;
using Elravan.Social;

using Evtedor.SharedLogic;
using Evtedor.Statistic;

using UnityEngine;

namespace Evtedor.Initialization.Tasks
{
    /// <summary>
    /// Лаунчер для http://helpshift.com
    /// </summary>
    public class InitHelpshiftTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _initLogicTask;
        private ISharedLogic _logic;
        private Helpshift.HelpshiftSdk _help;

        public InitHelpshiftTask(InitSharedLogicTask initLogicTask)
        {
            _initLogicTask = initLogicTask;
        }   
        
        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        public int Weight { get; private set; }

        public string ErrorMsg { get; private set; }

        public string ErrorCode { get; private set; }
        
        public float Progress { get { return 0; } }

        public string LoadingText { get; private set; }

        public int Priority { get; private set; }

        public void Start()
        {
            // OnLogin uses _logic and _help, which are assigned just below in this same call.
            SocialManager.Instance.LoggedIn -= OnLogin;
            SocialManager.Instance.LoggedIn += OnLogin;
            _logic = _initLogicTask.Logic;
            _help = Helpshift.HelpshiftSdk.getInstance();
            _help.install();
            _help.login(_logic.Data.self.userId, _logic.Data.self.player.name, null);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnLogin(SocialPlatform platform)
        {
            // Ignores other platforms and events where Facebook is no longer signed in.
            if (platform != SocialPlatform.Facebook || !SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
                return;

            // A missing name or email is sent as an empty string instead of null.
            string name = _logic.Data.self.player.name ?? string.Empty;
            string email = SocialManager.Instance.GetUserEmail(SocialPlatform.Facebook) ?? string.Empty;

            _help.setNameAndEmail(name, email);
        }

        public void Stop()
        {
            SocialManager.Instance.LoggedIn -= OnLogin;
        }
    }
}
