/*
 * Mission lifecycle states, from the intro through progress to an outcome.
 */
namespace MH
{
    public enum MissionState
    {
        Intro,
        InProgress,
        Complete,
        Failed,
        Continue,
        Defeat,
        Win,
    }
}
