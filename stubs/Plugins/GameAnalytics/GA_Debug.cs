/*
 * Stands in for the GameAnalytics SDK (GameAnalyticsSDK.GA_Debug): the log hook. A plain stand-in:
 * the SDK would report logged errors, and this one reports nothing, so a log line can't loop back.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GA_Debug
    {
        public static void HandleLog(string logString, string stackTrace, LogType type)
        {
        }
    }
}
