/*
 * Analytics event: the player lost a mission, and why (time out, killed, target escaped, ...).
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.MissionFail)]
    public class MissionFailEvent : MissionEvent {
        [JsonName("lose_reason")]
        public string LoseReason { get; set; }
    }
}
