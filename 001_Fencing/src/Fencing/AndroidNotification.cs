/*
 * Schedules and cancels local notifications through the LocalNotification helper and reuses the
 * Java class it returns. The constructor injects the localization data, which supplies the title
 * text for every notification.
 */
namespace Fencing
{
    using PestelLib.Localization;
    using UnityDI;
    using UnityEngine;

    public class AndroidNotification : INotifications
    {
        [Dependency]
        LocalizationData _localization;

        AndroidJavaClass _notificationClass;

        public AndroidNotification()
        {
            ContainerHolder.Container.BuildUp(this);
            if (_notificationClass == null)
            {
                _notificationClass = LocalNotification.GetJavaClass();
            }
        }

        #region INotifications methods
        /// <summary>
        /// The delay arrives in seconds and is passed on in milliseconds, so 60 becomes 60000.
        /// </summary>
        public void SendNotification(int id, string text, long delaySeconds)
        {
            LocalNotification.SendNotificationWithDelay(_notificationClass, id, delaySeconds * 1000,
                _localization.Get("common_warning"), text);
        }

        public void ClearNotifications()
        {
            LocalNotification.CancelAllNotifications(_notificationClass);
        }

        /// <summary>
        /// Scheduled notifications are not read back, and the method always returns null.
        /// </summary>
        public PendingNotification[] GetScheduledNotifications()
        {
            return null;
        }

        public void SetNotificationsEnabled(bool isEnabled)
        {
            LocalNotification.SetNotificationEnabled(_notificationClass, isEnabled);
        }
        #endregion
    }
}
