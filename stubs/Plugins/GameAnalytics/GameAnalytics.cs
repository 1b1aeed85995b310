/*
 * Stands in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): a plain stand-in that sends
 * nothing; each event it is given is logged.
 */
using Plugins.Common;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics : MonoBehaviour
    {
        /// <summary>
        /// Receipt and signature are dropped here; the SDK sends them with the event so the
        /// purchase can be validated.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            StandIn.Log("GameAnalytics", "business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            StandIn.Log("GameAnalytics", "design " + eventName + " " + eventValue);
        }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            StandIn.Log("GameAnalytics", "resource " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            StandIn.Log("GameAnalytics", "progression " + progressionStatus + " " + progression01 + "/" + progression02 + "/" + progression03 + " " + score);
        }

        public static void NewErrorEvent(GA_Error.GAErrorSeverity severity, string message)
        {
            StandIn.Log("GameAnalytics", "error " + severity + " " + message);
        }
    }
}
