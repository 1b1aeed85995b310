/*
 * Stands in for the Chartboost ad SDK (ChartboostSDK.Chartboost): a plain stand-in that shows no ads
 * and sends nothing; tracked events are logged.
 */
using Plugins.Common;
using UnityEngine;

namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour
    {
        public static void trackLevelInfo(string eventLabel, CBLevelType type, int mainLevel, string description)
        {
            StandIn.Log("Chartboost", "level " + eventLabel + " " + type + " " + mainLevel + " " + description);
        }

        public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productID, string purchaseData, string purchaseSignature)
        {
            StandIn.Log("Chartboost", "purchase " + productID + " " + price + " " + currency);
        }
    }
}
