/*
 * Stands in for the GameAnalytics SDK (GameAnalyticsSDK.GA_Resource): the resource flow types.
 */
namespace GameAnalyticsSDK
{
    public static class GA_Resource
    {
        public enum GAResourceFlowType
        {
            Undefined = 0,
            Source = 1,
            Sink = 2
        }
    }
}
