/*
 * One action of a dialog button: its name and an optional parameter map, both with private
 * setters.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Evtedor.Server {
    public class ServerButtonAction {
        [JsonName("action")]
        public string Action { get; private set; }

        [JsonName("parameters")]
        public Dictionary<string, object> Parameters { get; private set; }
    }
}
