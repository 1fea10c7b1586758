using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Schedules the game's local push notifications (a reward that is due, a club mission that
    /// ends) through the platform's notifications, delaySeconds from now.
    /// </summary>
    public class PushNotificationsTracker : MonoBehaviour
    {
        [Dependency]
        private MRGS _notifications;

        public void SendNotification(int id, string text, long delaySeconds)
        {
            _notifications.SendNotification(id, text, delaySeconds);
        }
    }
}
