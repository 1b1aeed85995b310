/*
 * How a screen is shown. Dialog, ScaleUp, ScaleDown and Window go on the modal canvas above the
 * blur, FullScreen stays above every other screen, and Window screens are remembered in the
 * history that Back walks; the other modes are placed on the main canvas as they are. PopUp,
 * WINDOW and MODAL are other spellings of Popup, Window and Modal.
 */
namespace Elravan.Gui
{
    public enum DisplayMode
    {
        Dialog,
        Window,
        FullScreen,
        Full,
        ScaleUp,
        ScaleDown,
        Popup,
        Modal,
        Screen,
        Normal,
        Children,
        LeaveCurrent,
        MinimalTransition,
        Queue,
        AddingToPreviousAndHideIt,
        Immediately,
        InvokedAlone,
        MenuLayer,
        CameraLinked,
        ForceMainWithShader,

        PopUp = Popup,
        WINDOW = Window,
        MODAL = Modal
    }
}
