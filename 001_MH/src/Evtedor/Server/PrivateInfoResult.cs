/*
 * Player info extended with the integer read from the hard key.
 */
using JsonFx.Json;

namespace Evtedor.Server {
    public class PrivateInfoResult : PlayerInfoResult {
        [JsonName("hard")]
        public int Hard { get; set; }
    }
}
