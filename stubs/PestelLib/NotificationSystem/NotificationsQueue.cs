// Replacement of the maker's framework (PestelLib.NotificationSystem): a notification, and the queue the
// NotificationManager takes them from (the game's subclass keeps it in the player's saved state).
using System;

namespace PestelLib.NotificationSystem
{
    public interface INotificationBase
    {
        /// <summary>Shows the notification; onExecuted is called when the player is done with it.</summary>
        void Execute(Action onExecuted);

        /// <summary>The protocol form of the notification, as the queue stores it.</summary>
        object Serialize();
    }

    public abstract class NotificationsQueue
    {
        public abstract void AddNotification(INotificationBase notification);

        /// <summary>Takes the next notification to show off the queue, or null.</summary>
        public abstract INotificationBase GetNotification();
    }
}
