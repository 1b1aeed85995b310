/*
 * Stands in for the AppsFlyer attribution plugin (AppsFlyer): a plain stand-in that sends nothing;
 * settings and events are logged. With no attribution service there is no conversion data, so the
 * callback object named in loadConversionData is not called.
 */
using System.Collections.Generic;
using Plugins.Common;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        StandIn.Log("AppsFlyer", "dev key set");
    }

    public static void setAppID(string appleAppId)
    {
        StandIn.Log("AppsFlyer", "app id " + appleAppId);
    }

    public static void loadConversionData(string callbackObject, string callbackMethod)
    {
        StandIn.Log("AppsFlyer", "conversion data requested for " + callbackObject + "." + callbackMethod);
    }

    public static void setCollectIMEI(bool shouldCollect)
    {
    }

    public static void setCollectAndroidID(bool shouldCollect)
    {
    }

    public static void trackAppLaunch()
    {
        StandIn.Log("AppsFlyer", "app launch");
    }

    public static void trackEvent(string eventName, string eventValue)
    {
        StandIn.Log("AppsFlyer", "event " + eventName + " " + eventValue);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        var values = new List<string>();
        if (eventValues != null)
        {
            foreach (var pair in eventValues)
            {
                values.Add(pair.Key + "=" + pair.Value);
            }
        }
        StandIn.Log("AppsFlyer", "event " + eventName + " " + string.Join(",", values.ToArray()));
    }
}
