/*
 * Queue step that waits for the notification manager to finish showing notifications before
 * advancing the queue.
 */
using PestelLib.UI;
using UnityDI;

namespace Fencing
{
    public class NotificationAction : ActionBase
    {
        [Dependency]
        private FencingNotificationManager _fencingNotificationManager;
        
        [Dependency]
        private Gui _gui;

        public override void Process()
        {
            ContainerHolder.Container.BuildUp(this);
            // It subscribes before deciding, so a completion raised during ShowNotifications is
            // caught.
            _fencingNotificationManager.ShowingNotificationsCompleted += OnShowingNotificationsCompleted;
            
            // If not ready and not showing, it finishes now; if not ready but already showing, it
            // waits for the current run's completion event.
            if (!_fencingNotificationManager.ReadyToShowNotifications)
            {
                if (!_fencingNotificationManager.IsShowingNotifications)
                {
                    OnShowingNotificationsCompleted();
                }
                
                return;
            }

            _fencingNotificationManager.ShowNotifications();
        }

        public override void Dispose()
        {
            if (_fencingNotificationManager != null)
            {
                _fencingNotificationManager.ShowingNotificationsCompleted -= OnShowingNotificationsCompleted;
            }
        }
        
        private void OnShowingNotificationsCompleted()
        {
            // Unsubscribing first means a later completion event does not advance the queue a
            // second time.
            Dispose();
            ActionQueueService.ProcessNextAction();
        }
    }
}
