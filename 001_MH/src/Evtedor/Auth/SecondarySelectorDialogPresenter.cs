/*
 * Google-side selector that is shown without fetching server data. Its modal dialog resolves with
 * the other record on connect. Continue opens a modal confirmation: yes resolves with the current
 * record, and no runs ShowDialog again.
 */
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Social;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;

namespace Evtedor.Auth
{
    public class SecondarySelectorDialogPresenter : LinkConflictResolverBase
    {
        private readonly GuiManager _guiManager;

        public SecondarySelectorDialogPresenter( GuiManager guiManager )
        {
            _guiManager = guiManager;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();

            var socialId = "social_google";

            var dialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.Popup );
            dialog.IsModal = true;
            dialog.InitYesNoDialogWithArgs( "choose_progress_title", "choose_progress_selector_text", "choose_progress_connect_button",
                                            "continue_button", Locale.TryGet( socialId ) );
            dialog.OnYesCallback += () => { CallResolved( _other ); };
            dialog.OnNoCallback += () =>
            {
                var confirmDialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.Popup );
                confirmDialog.IsModal = true;
                confirmDialog.InitYesNoDialogWithArgs( "choose_progress_alert_title", "choose_progress_select_current_warning",
                                                       "yes_button", "no_button", Locale.TryGet( socialId ) );
                confirmDialog.OnYesCallback += () => { CallResolved( _current ); };
                // The method group re-runs the whole flow. Each refusal hides the tutorial UI
                // again and builds a new selector dialog with new handlers, and the player loops
                // until one choice is confirmed.
                confirmDialog.OnNoCallback += ShowDialog;
            };
        }
    }
}
