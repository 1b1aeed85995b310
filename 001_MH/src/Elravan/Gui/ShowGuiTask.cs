/*
 * A loading step that shows a screen (in the given display mode, then handing the shown screen to
 * a callback) or closes it if it is open. Clearing the history starts anew: the screens open
 * before, the previous state's, are closed first.
 */
using System;
using Evtedor.Gui;

namespace Elravan.Gui
{
    public class ShowGuiTask<T> : MH.LoadingTask where T : GuiControllerBase
    {
        private readonly GuiManager _guiManager;
        private readonly bool _show;
        private readonly DisplayMode _mode;
        private readonly bool _clearHistory;
        private readonly Action<T> _onShown;

        public ShowGuiTask(GuiManager guiManager, bool show, DisplayMode mode, bool clearHistory, Action<T> onShown = null)
        {
            _guiManager = guiManager;
            _show = show;
            _mode = mode;
            _clearHistory = clearHistory;
            _onShown = onShown;
            ErrorCode = "SHOW_GUI";
        }

        public override int Weight
        {
            get { return 0; }
        }

        public override void Start()
        {
            if (_show)
            {
                if (_clearHistory)
                {
                    _guiManager.CloseAll();
                }
                var screen = _guiManager.Show<T>(_mode);
                if (_clearHistory)
                {
                    _guiManager.ClearHistory();
                }
                if (_onShown != null)
                {
                    _onShown(screen);
                }
            }
            else
            {
                var screen = _guiManager.TryGet<T>();
                if (screen != null)
                {
                    _guiManager.Close(screen);
                }
            }
            Finish();
        }
    }
}
