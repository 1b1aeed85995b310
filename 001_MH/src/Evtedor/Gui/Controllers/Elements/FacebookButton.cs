/*
 * The Facebook login button of the options: InitConnected shows whether Facebook is connected and
 * keeps it in step with the social logins until Dispose.
 */
using Elravan.Social;
using UnityEngine;
using UnityEngine.UI;

namespace Evtedor.Gui.Controllers.Elements
{
    public class FacebookButton : ColoredButton
    {
        [SerializeField]
        private GameObject _connectedMark;

        /// <summary>
        /// Makes repeated InitConnected calls subscribe once, and makes Dispose unsubscribe only
        /// what was added.
        /// </summary>
        private bool _inited;

        /// <summary>
        /// Can be called again just to refresh the mark; the login events are subscribed only on
        /// the first call.
        /// </summary>
        public void InitConnected()
        {
            if (!_inited)
            {
                SocialManager.Instance.LoggedIn += OnLoginChanged;
                SocialManager.Instance.LoggedOut += OnLoginChanged;
                _inited = true;
            }
            UpdateConnected();
        }

        /// <summary>
        /// Call before the button goes away, since a subscribed event keeps a reference to this
        /// handler and would go on calling it.
        /// </summary>
        public void Dispose()
        {
            if (_inited)
            {
                SocialManager.Instance.LoggedIn -= OnLoginChanged;
                SocialManager.Instance.LoggedOut -= OnLoginChanged;
                _inited = false;
            }
        }

        private void OnLoginChanged(SocialPlatform platform)
        {
            // Logins and logouts of other platforms raise the same events but leave the mark
            // unchanged.
            if (platform == SocialPlatform.Facebook)
            {
                UpdateConnected();
            }
        }

        private void UpdateConnected()
        {
            if (_connectedMark != null)
            {
                // The mark is shown exactly while Facebook reports logged in; with no mark
                // assigned, nothing happens.
                _connectedMark.SetActive(SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook));
            }
        }
    }
}
