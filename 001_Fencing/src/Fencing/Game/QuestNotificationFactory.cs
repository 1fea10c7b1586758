/*
 * The constructor injects dependencies and then hooks the quest module's completion event. From
 * then until Dispose, each completed quest becomes one notification carrying that quest's Id.
 */
using System;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// Queues a notification for each completed quest. Dispose unsubscribes.
    /// </summary>
    public class QuestNotificationFactory : IDisposable
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        private readonly NotificationManager _notificationManager;

        public QuestNotificationFactory(NotificationManager notificationManager)
        {
            // Injection has to come first, since the subscription a few lines below reads
            // _sharedLogicCore.
            ContainerHolder.Container.BuildUp(this);
            _notificationManager = notificationManager;

            _sharedLogicCore.Context.QuestModule.OnQuestCompleted += OnQuestCompleted;
        }

        private void OnQuestCompleted(QuestDef quest)
        {
            _notificationManager.AddNotification(new QuestCompletedNotification(quest.Id));
        }

        public void Dispose()
        {
            _sharedLogicCore.Context.QuestModule.OnQuestCompleted -= OnQuestCompleted;
        }
    }
}
