using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The calls of the Android notification plug-in: schedule one notification, cancel all of
    /// them, switch them on or off.
    /// </summary>
    public static class LocalNotification
    {
        private const string PluginClass = "localnotification.NotificationPlugin";

        public static AndroidJavaClass GetJavaClass()
        {
            return new AndroidJavaClass(PluginClass);
        }

        public static void SendNotificationWithDelay(AndroidJavaClass plugin, int id, long delayMs, string title, string message)
        {
            plugin.CallStatic("SetNotification", id, delayMs, title, message);
        }

        public static void CancelAllNotifications(AndroidJavaClass plugin)
        {
            plugin.CallStatic("CancelAll");
        }

        public static void SetNotificationEnabled(AndroidJavaClass plugin, bool isEnabled)
        {
            plugin.CallStatic("SetEnabled", isEnabled);
        }
    }
}
