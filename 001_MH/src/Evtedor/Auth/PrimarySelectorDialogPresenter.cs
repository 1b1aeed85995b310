/*
 * Facebook-side selector that needs no server data. It keeps the base Prepare, so Show opens a
 * modal yes/no dialog at once. The connect button resolves with the other auth record and the
 * continue button resolves with the current one, with no second confirmation.
 */
using Elravan.Auth;
using Elravan.Locale;
using Elravan.Social;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;

namespace Evtedor.Auth
{
    public class PrimarySelectorDialogPresenter : LinkConflictResolverBase
    {
        private readonly GuiManager _guiManager;
        private SimpleDialog _selectDialog;

        public PrimarySelectorDialogPresenter( GuiManager guiManager )
        {
            _guiManager = guiManager;
        }

        protected override void ShowDialog()
        {
            base.ShowDialog();

            _selectDialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.Popup );
            _selectDialog.IsModal = true;
            _selectDialog.InitYesNoDialogWithArgs( "choose_progress_title", "choose_progress_selector_text",
                                                   "choose_progress_connect_button", "continue_button",
                                                   Locale.TryGet( "social_facebook" ) );
            // The yes button maps to the other account: connecting switches to the linked
            // progress.
            _selectDialog.OnYesCallback += () => { CallResolved( _other ); };
            _selectDialog.OnNoCallback += () => { CallResolved( _current ); };
        }
    }
}
