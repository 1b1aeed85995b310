/*
 * Facebook-side relink resolver. After the base class has loaded private info for both accounts,
 * it opens a progress chooser that shows both players. Every pick asks for a yes/no confirmation.
 * Picking the other account's id resolves with the other auth data, and any other id resolves with
 * the current auth data. The chooser closes only on yes; a no leaves it open for another pick.
 */
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Social;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;

namespace Evtedor.Auth
{
    public class PrimaryRelinkDialogPresenter : RelinkDialogPresenter
    {
        private readonly GuiManager _guiManager;
        private ChooseProgressDialog _selectDialog;

        public PrimaryRelinkDialogPresenter( GuiManager guiManager )
        {
            _guiManager = guiManager;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();

            // Set here because HandleRequest replaced this object with a new one that has no
            // Platform.
            _otherPlayerData.Platform = SocialPlatform.Facebook;

            _selectDialog = _guiManager.Show<ChooseProgressDialog>( Elravan.Gui.DisplayMode.Popup );
            _selectDialog.Init( _currentPlayerData, _otherPlayerData );
            _selectDialog.Selected += userId =>
            {
                // The pick is matched only against the other account's user id, so every other id
                // counts as keeping the current progress.
                if( userId == _otherPlayerData.AuthData.UserId )
                {
                    var dialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.Popup );
                    dialog.InitYesNoDialogWithArgs( "choose_progress_alert_title", "choose_progress_select_other_warning",
                                                    "yes_button", "no_button", Locale.TryGet( "social_facebook" ) );
                    dialog.OnYesCallback += () =>
                    {
                        _selectDialog.Close();
                        CallResolved( _otherPlayerData.AuthData );
                    };
                }
                else
                {
                    var dialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.Popup );
                    dialog.InitYesNoDialogWithArgs( "choose_progress_alert_title", "choose_progress_select_current_warning",
                                                    "yes_button", "no_button", Locale.TryGet( "social_facebook" ) );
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
