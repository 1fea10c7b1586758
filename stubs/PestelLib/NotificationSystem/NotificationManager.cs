// Replacement of the maker's framework (PestelLib.NotificationSystem): the manager that shows the queued
// notifications one after another, each when the previous one has been executed. The queue itself (and its
// persistence) is the game's: the subclass makes it in InitQueue.
using System;
using UnityEngine;

namespace PestelLib.NotificationSystem
{
    public abstract class NotificationManager : MonoBehaviour
    {
        protected NotificationsQueue Queue;

        public bool IsShowingNotifications { get; private set; }

        public event Action ShowingNotificationsCompleted;

        protected virtual void Awake()
        {
            InitQueue();
        }

        protected abstract void InitQueue();

        public void AddNotification(INotificationBase notification)
        {
            Queue.AddNotification(notification);
        }

        public virtual void ShowNotifications()
        {
            if (IsShowingNotifications)
            {
                return;
            }
            ShowNext();
        }

        private void ShowNext()
        {
            INotificationBase notification = Queue.GetNotification();
            if (notification == null)
            {
                IsShowingNotifications = false;
                if (ShowingNotificationsCompleted != null)
                {
                    ShowingNotificationsCompleted();
                }
                return;
            }
            IsShowingNotifications = true;
            notification.Execute(ShowNext);
        }
    }
}
