/*
 * Accepts every INotifications call and does nothing. GetScheduledNotifications returns null, so
 * callers must handle a null array.
 */
namespace Fencing
{
    public class DebugNotification : INotifications
    {
        public void SendNotification(int id, string text, long unixTimestamp)
        {

        }

        public void ClearNotifications()
        {

        }

        public PendingNotification[] GetScheduledNotifications()
        {
            return null;
        }

        public void SetNotificationsEnabled(bool isEnabled)
        {
        }
    }
}
