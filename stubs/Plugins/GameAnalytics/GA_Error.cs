/*
 * Stands in for the GameAnalytics SDK (GameAnalyticsSDK.GA_Error): the error severities.
 */
namespace GameAnalyticsSDK
{
    public static class GA_Error
    {
        public enum GAErrorSeverity
        {
            GAErrorSeverityUndefined = 0,
            GAErrorSeverityDebug = 1,
            GAErrorSeverityInfo = 2,
            GAErrorSeverityWarning = 3,
            GAErrorSeverityError = 4,
            GAErrorSeverityCritical = 5
        }
    }
}
