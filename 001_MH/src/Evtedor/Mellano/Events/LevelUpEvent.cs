/*
 * Analytics event: the player reached a new level.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.LevelUp)]
    public class LevelUpEvent : TrackEventRequest {
        [JsonName("level_count")]
        public int LevelCount { get; set; }
        [JsonName("mission_name")]
        public string MissionName { get; set; }
    }
}
