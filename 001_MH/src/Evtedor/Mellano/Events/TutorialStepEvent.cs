/*
 * Analytics event: a tutorial stage was reached.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.TutorialStep)]
    public class TutorialStepEvent : TrackEventRequest {
        [JsonName("stage_name")]
        public string StageName { get; set; }
    }
}
