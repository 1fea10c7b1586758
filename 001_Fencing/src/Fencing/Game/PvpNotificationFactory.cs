/*
 * The constructor hooks two events of the shared logic's PvP module. Each time one of them fires,
 * a notification is added to the NotificationManager passed in. Dispose removes both handlers
 * again.
 */
using System;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// Queues a notification when a new PvP tournament begins and when a tournament step's prize
    /// is paid. Dispose unsubscribes.
    /// </summary>
    public class PvpNotificationFactory : IDisposable
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        private readonly NotificationManager _notificationManager;

        public PvpNotificationFactory(NotificationManager notificationManager)
        {
            // This must run before the subscriptions below, because they reach the module through
            // _sharedLogicCore.
            ContainerHolder.Container.BuildUp(this);
            _notificationManager = notificationManager;

            _sharedLogicCore.Context.PvpModule.OnChangeTournament += OnChangeTournament;
            _sharedLogicCore.Context.PvpModule.OnPrizeReceived += OnPrizeReceived;
        }

        private void OnChangeTournament()
        {
            // The tournament id is read when the event fires, so the notification names the
            // tournament current at that moment.
            _notificationManager.AddNotification(new PvpChangeTournamentNotification(_sharedLogicCore.Context.PvpModule.CurrentTournamentId));
        }

        private void OnPrizeReceived(string stepId)
        {
            _notificationManager.AddNotification(new PvpPrizeNotification(stepId));
        }

        public void Dispose()
        {
            _sharedLogicCore.Context.PvpModule.OnChangeTournament -= OnChangeTournament;
            _sharedLogicCore.Context.PvpModule.OnPrizeReceived -= OnPrizeReceived;
        }
    }
}
