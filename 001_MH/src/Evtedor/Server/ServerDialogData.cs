/*
 * A dialog read from the response's dialog key. ServerDialogHandler shows it only when it has one
 * or two buttons, and skips it otherwise.
 */
using JsonFx.Json;

namespace Evtedor.Server {
    public class ServerDialogData {
        [JsonName("title")]
        public string Title { get; private set; }

        [JsonName("message")]
        public string Message { get; private set; }

        [JsonName("stopProcessing")]
        public bool StopProcessing { get; private set; }

        [JsonName("buttons")]
        public ServerDialogButtonData[] Buttons { get; private set; }
    }
}
