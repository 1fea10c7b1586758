/*
 * Turns club module events into queued notifications. A completed mission becomes a
 * mission-completed notice, and received money becomes a revenue notice carrying the mission and
 * revenue ids. The constructor subscribes and Dispose unsubscribes; the notification manager
 * creates the factory in Awake and disposes it in OnDestroy.
 */
using System;
using PestelLib;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class ClubNotificationFactory : IDisposable
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        private NotificationManager _notificationManager;

        public ClubNotificationFactory(NotificationManager notificationManager)
        {
            // Injection must come before the subscriptions, which read the injected shared logic
            // core.
            ContainerHolder.Container.BuildUp(this);
            _notificationManager = notificationManager;

            _sharedLogicCore.Context.ClubModule.OnMissionCompleted += OnMissionCompleted;
            _sharedLogicCore.Context.ClubModule.OnMoneyReceived += OnGiveRevenue;
        }

        private void OnMissionCompleted(string missionId)
        {
            _notificationManager.AddNotification(new ClubMissionCompletedNotification(missionId));
        }

        private void OnGiveRevenue(string missionId, string revenueId)
        {
            _notificationManager.AddNotification(new ClubGiveRevenueNotification(missionId, revenueId));
        }

        public void Dispose()
        {
            _sharedLogicCore.Context.ClubModule.OnMissionCompleted -= OnMissionCompleted;
            _sharedLogicCore.Context.ClubModule.OnMoneyReceived -= OnGiveRevenue;
        }
    }
}
