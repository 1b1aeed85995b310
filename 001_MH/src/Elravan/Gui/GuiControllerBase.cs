/*
 * Base of every screen: it knows the manager that showed it and the mode it was shown in, closes
 * itself through that manager, and may take the device's back button (true when it did).
 */
using UnityEngine;

namespace Elravan.Gui
{
    public class GuiControllerBase : MonoBehaviour
    {
        public GuiManagerBase Manager { get; internal set; }

        public DisplayMode Mode { get; internal set; }

        public virtual void Close()
        {
            if (Manager != null)
            {
                Manager.Close(this);
            }
        }

        public virtual bool OnAndroidBackButton()
        {
            return false;
        }
    }
}
