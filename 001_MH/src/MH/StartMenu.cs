/*
 * Main menu controller. On load it sets the game state to Menu, injects the GUI manager and
 * follows Facebook login state so that either the login button or the friends button is visible.
 * Its handlers open options, the global map, achievements, news, events, login and friends screens
 * through the GUI manager, and load the armory and the shop's category menu through
 * GameStateManager. The Android back key asks before quitting.
 */
using MH;
using MH.Achievements;
using MH.Presents;
using Elravan.Gui;
using Elravan.Social;
using Evtedor;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class StartMenu : GuiController
    {
        [Dependency]
        private GuiManager _guiManager;

        [SerializeField]
        private Button _facebookLoginBtn;
        [SerializeField]
        private Button _friendsBtn;

        #region System
        /// <summary>
        /// Injection must come before any handler uses _guiManager. Social events are subscribed
        /// here and removed in OnDestroy, and UpdateFriends sets the starting button state without
        /// waiting for an event.
        /// </summary>
        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            SocialManager.Instance.LoggedIn += OnLoggedIn;
            SocialManager.Instance.LoggedOut += OnLoggedOut;
            UpdateFriends();
        }

        private void Awake()
        {
            GameStateManager.SetGameState(global::Evtedor.GameState.Menu);
        }
        #endregion

        #region Buttons
        public void OnOptionsButton()
        {
            var optionsDialog = _guiManager.Show<OptionsDialog>(DisplayMode.Dialog);
            optionsDialog.Init();
        }

        public void OnGoButton()
        {
            _guiManager.Show<GlobalMapController>(DisplayMode.Popup).Init();
        }

        public void OnArmoryButton()
        {
            GameStateManager.InitStorage();
        }

        public void OnShopButton()
        {
            GameStateManager.InitShopCategorySelect();
        }

        /// <summary>
        /// Exactly one of the login and friends buttons is active, depending on Facebook login.
        /// </summary>
        private void UpdateFriends()
        {
            bool loggedIn = SocialManager.Instance.IsLoggedIn(SocialPlatform.FACEBOOK);
            _facebookLoginBtn.gameObject.SetActive(!loggedIn);
            _friendsBtn.gameObject.SetActive(loggedIn);
        }

        private void OnLoggedIn(SocialPlatform platform)
        {
            // Events for other social platforms are ignored.
            if (platform == SocialPlatform.FACEBOOK)
            {
                _facebookLoginBtn.enabled = true;     
                UpdateFriends();
            }
        }

        private void OnLoggedOut(SocialPlatform platform)
        {
            if (platform == SocialPlatform.FACEBOOK)
            {
                _facebookLoginBtn.enabled = true;
                UpdateFriends();
            }
        }

        public void FacebookLogIn()
        {
            // Opens the login dialog only while not logged in.
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.FACEBOOK))
            {
                _guiManager.Show<FacebookLoginController>(DisplayMode.Dialog);
            }
        }

        public void OpenFriends()
        {
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.FACEBOOK))
            {
                var friendsController = _guiManager.Show<FriendsController>(DisplayMode.Popup);
                // The friends screen opens in gift-exchange mode with an empty string argument.
                friendsController.Init(FriendsController.FriendsControllerMode.GiftsExchange, string.Empty);
            }
        }

        public void OnAchievementsButton()
        {
            _guiManager.Show<AchievementsScreen>(DisplayMode.Popup);
        }

        public void OnNewsButton()
        {
            _guiManager.Show<NewsDialog>(DisplayMode.Dialog);
        }

        public void OnEventsButton()
        {
            _guiManager.Show<EventsDialog>(DisplayMode.Dialog);
        }
        #endregion

        public override bool OnAndroidBackButton()
        {
            // Each press opens a new confirm dialog; choosing OK calls Application.Quit.
            var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Dialog);
            dialog.InitOkDialog("exit_game_caption", "exit_game_description", "yes");
            dialog.OnOkCallback += Application.Quit;
            return true;
        }

        #region System
        private void OnDestroy()
        {
            // SocialManager is a shared instance, so without unsubscribing it would keep calling
            // handlers on this destroyed menu.
            SocialManager.Instance.LoggedIn -= OnLoggedIn;
            SocialManager.Instance.LoggedOut -= OnLoggedOut;
        }
        #endregion
    }
}
