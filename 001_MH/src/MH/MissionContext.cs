/*
 * The mission's values shown by the HUD and result screens, written by MissionModel: pause and
 * intro flags, the rewards, the result label key and the remaining time.
 */
namespace MH
{
    public class MissionContext
    {
        public bool Paused { get; set; }
        public bool Intro { get; set; }
        public bool IsNextLevelAvailable { get; set; }
        public bool BlockContinue { get; set; }
        public bool MissionSuccess { get; set; }
        public bool TimeEndSoon { get; set; }

        public int RewardForCompletion { get; set; }
        public int RewardForCompletionCrystals { get; set; }
        public int RewardForCompletionSouls { get; set; }

        public string MissionState { get; set; }
        public string TimeRemaning { get; set; }
    }
}
