/*
 * Asks the player to connect Facebook. Login starts the Facebook login and the dialog closes once
 * the player is logged in; Close gives up.
 */
using Elravan.Social;
using Evtedor.Social;

namespace MH
{
    public class FacebookLoginController : GuiController
    {
        private void Start()
        {
            SocialManager.Instance.LoggedIn += OnLoggedIn;
        }

        public override void Dispose()
        {
            SocialManager.Instance.LoggedIn -= OnLoggedIn;
        }

        public void OnLoginClick()
        {
            LoginButtonHandler.Process(SocialPlatform.Facebook, _GuiManager);
        }

        public void OnCloseClick()
        {
            Close();
        }

        private void OnLoggedIn(SocialPlatform platform)
        {
            if (platform == SocialPlatform.Facebook)
            {
                Close();
            }
        }

        public override bool OnAndroidBackButton()
        {
            Close();
            return true;
        }
    }
}
