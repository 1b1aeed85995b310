/*
 * Stands in for the GameAnalytics SDK (GameAnalyticsSDK.GA_Progression): the progression statuses.
 */
namespace GameAnalyticsSDK
{
    public static class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusUndefined = 0,
            GAProgressionStatusStart = 1,
            GAProgressionStatusComplete = 2,
            GAProgressionStatusFail = 3
        }
    }
}
