/*
 * Shows the full-screen loading screen through the GUI manager. Close does nothing.
 */
using Elravan.Auth;
using Elravan.Gui;
using Evtedor.Gui.Controllers;

namespace Evtedor.Auth
{
    public class LoadingDialogPresenter : ILoadingUiPresenter
    {
        private readonly GuiManagerBase _guiManager;

        public LoadingDialogPresenter( GuiManagerBase guiManager )
        {
            _guiManager = guiManager;
        }

        public void Show()
        {
            _guiManager.Show<ScreenLoading>( DisplayMode.Full );
        }

        public void Close() {}
    }
}
