/*
 * Makes the screens a GUI manager shows: Create returns a new, active instance of the controller
 * type, built from its prefab.
 */
using System;

namespace Elravan.Gui
{
    public interface IGuiFactory
    {
        GuiControllerBase Create(Type guiType);
    }
}
