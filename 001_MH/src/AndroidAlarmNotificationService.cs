/*
 * Calls static methods of the Java local-notification class to schedule, cancel and list alarms.
 * Instance is created on first access and holds no other state. Each method opens the Java class
 * for a single call and then disposes it. In the Unity editor no Java is touched, and the methods
 * return false or an empty array.
 */
using UnityEngine;

public class AndroidAlarmNotificationService
{
    private const string SERVICES_CLASS = "com.elravan.LocalNotifications.LocalNotification";

    private static AndroidAlarmNotificationService mInstance;

    public static AndroidAlarmNotificationService Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new AndroidAlarmNotificationService();

            return mInstance;
        }
    }

    /// <summary>
    /// The notification manager passes the delay in milliseconds, and zero for timeInterval and
    /// removeDelay.
    /// </summary>
    public bool ScheduleNotification(string id, string ticker, string title, string subTitle, long timeDelay, long timeInterval, long removeDelay)
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass b = new AndroidJavaClass(SERVICES_CLASS))
                return b.CallStatic<bool>("ScheduleNotification", id, ticker, title, subTitle, timeDelay, timeInterval, removeDelay);
        }
        return false;
    }

    public bool CancelAlarm(string notificationId)
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass b = new AndroidJavaClass(SERVICES_CLASS))
                return b.CallStatic<bool>("CancelAlarm", new object[] { notificationId });
        }
        return false;
    }

    public bool CancelAllAlarms()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass b = new AndroidJavaClass(SERVICES_CLASS))
                return b.CallStatic<bool>("CancelAllAlarms", new object[0]);
        }
        return false;
    }

    /// <summary>
    /// Returns whatever string array Java gives; in the editor it returns an empty array rather
    /// than null.
    /// </summary>
    public string[] GetActiveNotifications()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass b = new AndroidJavaClass(SERVICES_CLASS))
                return b.CallStatic<string[]>("GetActiveNotifications", new object[0]);
        }
        return new string[0];
    }

    public void ClearOutdatedNotifications()
    {

    }
}
