/*
 * Google Play Games relink resolver. Once both accounts' info is loaded, it opens the progress
 * chooser. Choosing the other account resolves at once with its auth data. Keeping the current
 * progress first asks for confirmation, and declining leaves the chooser open.
 */
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Social;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;

namespace Evtedor.Auth
{
    public class SecondaryRelinkDialogPresenter : RelinkDialogPresenter
    {
        private readonly GuiManager _guiManager;
        private ChooseProgressDialog _selectDialog;

        public SecondaryRelinkDialogPresenter( GuiManager guiManager )
        {
            _guiManager = guiManager;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();

            var platform = SocialPlatform.Gpg;
            var socialId = "social_google";

            // Set here because HandleRequest replaced the object and left Platform unset.
            _otherPlayerData.Platform = platform;

            _selectDialog = _guiManager.Show<ChooseProgressDialog>( Elravan.Gui.DisplayMode.Popup );
            _selectDialog.Init( _currentPlayerData, _otherPlayerData );
            _selectDialog.Selected += userId =>
            {
                // Matched by the other account's user id; any other id is treated as choosing the
                // current progress.
                if( userId == _otherPlayerData.AuthData.UserId )
                {
                    _selectDialog.Close();
                    CallResolved( _otherPlayerData.AuthData );
                }
                else
                {
                    var dialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.Popup );
                    dialog.InitYesNoDialogWithArgs( "choose_progress_alert_title", "choose_progress_select_current_warning",
                                                    "yes_button", "no_button", Locale.TryGet( socialId ) );
                    dialog.OnYesCallback += () =>
                    {
                        _selectDialog.Close();
                        CallResolved( _currentPlayerData.AuthData );
                    };
                }
            };
        }
    }
}
