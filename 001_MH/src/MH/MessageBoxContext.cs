/*
 * View model of the message box: its caption, text, and the labels and visibility of its OK and
 * Cancel buttons; the commands are the screen's own.
 */
using UiData;

namespace MH
{
    /// <summary>
    /// The UI binds to the EzProperty fields; each plain property below reads or writes its field
    /// through GetValue and SetValue, so a change shows in the bound view.
    /// </summary>
    public class MessageBoxContext : Context
    {
        /// <summary>
        /// Set once in the constructor; both button commands forward to it, so the screen decides
        /// what OK and Cancel do.
        /// </summary>
        private readonly MessageBoxScreen _screen;

        public readonly StringProperty CaptionEzProperty = new StringProperty();
        public readonly StringProperty DescriptionEzProperty = new StringProperty();
        public readonly StringProperty OkLabelEzProperty = new StringProperty();
        /// <summary>
        /// Visibility is kept apart from the label, so OK and Cancel can each be shown or hidden on
        /// their own, for example Cancel hidden when the message needs only OK.
        /// </summary>
        public readonly BoolProperty OkVisibleEzProperty = new BoolProperty();
        public readonly StringProperty CancelLabelEzProperty = new StringProperty();
        public readonly BoolProperty CancelVisibleEzProperty = new BoolProperty();

        public MessageBoxContext(MessageBoxScreen screen)
        {
            _screen = screen;
        }

        public string Caption { get { return CaptionEzProperty.GetValue(); } set { CaptionEzProperty.SetValue(value); } }
        public string Description { get { return DescriptionEzProperty.GetValue(); } set { DescriptionEzProperty.SetValue(value); } }
        public string OkLabel { get { return OkLabelEzProperty.GetValue(); } set { OkLabelEzProperty.SetValue(value); } }
        public bool OkVisible { get { return OkVisibleEzProperty.GetValue(); } set { OkVisibleEzProperty.SetValue(value); } }
        public string CancelLabel { get { return CancelLabelEzProperty.GetValue(); } set { CancelLabelEzProperty.SetValue(value); } }
        public bool CancelVisible { get { return CancelVisibleEzProperty.GetValue(); } set { CancelVisibleEzProperty.SetValue(value); } }

        /// <summary>
        /// BindableMethod lets the UI bind a button to this method; it only forwards the click, and
        /// the screen it calls holds the actual handling.
        /// </summary>
        [BindableMethod]
        public void OnClickOK()
        {
            _screen.OnClickOK();
        }

        [BindableMethod]
        public void OnClickCancel()
        {
            _screen.OnClickCancel();
        }
    }
}
