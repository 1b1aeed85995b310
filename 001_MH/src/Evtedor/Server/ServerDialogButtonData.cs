/*
 * One server dialog button: a title that is localized before display, a stopProcessing flag, and
 * the actions run when the button is chosen.
 */
using JsonFx.Json;

namespace Evtedor.Server {
    public class ServerDialogButtonData {
        [JsonName("title")]
        public string Title { get; private set; }

        [JsonName("stopProcessing")]
        public bool StopProcessing { get; private set; }

        [JsonName("actions")]
        public ServerButtonAction[] Actions { get; private set; }
    }
}
