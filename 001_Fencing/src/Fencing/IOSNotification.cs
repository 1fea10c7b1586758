/*
 * Implements INotifications with empty bodies. SendNotification only calls an empty CleanUp, so
 * nothing is ever scheduled or cleared, and GetScheduledNotifications returns null.
 */
namespace Fencing
{
    public class IOSNotification : INotifications
    {
        public void SendNotification(int id, string text, long secondsDelay)
        {
            CleanUp();
        }

        public void ClearNotifications()
        {
        }

        private void CleanUp()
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
