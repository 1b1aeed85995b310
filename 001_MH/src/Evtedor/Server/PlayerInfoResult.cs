/*
 * Player name, rating, experience and last mission id read from a server JSON result. Experience
 * comes from the xp key.
 */
using JsonFx.Json;

namespace Evtedor.Server {
    public class PlayerInfoResult {
        [JsonName("name")]
        public string Name { get; set; }

        [JsonName("rating")]
        public int Rating { get; set; }

        [JsonName("xp")]
        public int Experience { get; set; }

        [JsonName("lastMissionId")]
        public string LastMissionId { get; set; }
    }
}
