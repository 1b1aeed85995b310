/*
 * One open screen of a GUI manager, with the mode it was shown in.
 */
namespace Elravan.Gui
{
    public class GuiStackItem
    {
        public GuiStackItem(GuiControllerBase controller, DisplayMode mode)
        {
            Controller = controller;
            Mode = mode;
        }

        public GuiControllerBase Controller { get; private set; }

        public DisplayMode Mode { get; private set; }
    }
}
