/*
 * Base of the game's screens. The GUI manager hands each shown screen itself and the device info;
 * closing a screen destroys it, and Dispose, which screens override to drop their subscriptions,
 * runs when it is destroyed.
 */
using Elravan.Gui;
using Elravan.Native.DeviceInfo;
using Evtedor.Gui;

namespace MH
{
    public class GuiController : GuiControllerBase
    {
        protected GuiManager _GuiManager;

        protected IDeviceInfoProvider _deviceInfo;

        public void SetEnvironment(GuiManager guiManager, IDeviceInfoProvider deviceInfo)
        {
            _GuiManager = guiManager;
            _deviceInfo = deviceInfo;
        }

        public virtual void Dispose()
        {
        }

        protected virtual void OnDestroy()
        {
            Dispose();
        }
    }
}
