/*
 * Analytics event: the player won a mission.
 */
namespace Evtedor.Mellano.Events {
    [TalbenoEventType(MellanoEventType.MissionWin)]
    public class MissionWinEvent : MissionEvent {
    }
}
