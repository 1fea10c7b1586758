using System;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using S;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// Queues the tower's notifications: when a tower fight is over and the challenge has ended,
    /// either every floor was won (TowerFinished) or a fight was lost (TowerFailed). Dispose
    /// unsubscribes.
    /// </summary>
    public class TowerNotificationFactory : IDisposable
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private GameBBMediator _gameMediator;
        private readonly NotificationManager _notificationManager;

        public TowerNotificationFactory(NotificationManager notificationManager)
        {
            ContainerHolder.Container.BuildUp(this);
            _notificationManager = notificationManager;

            _gameMediator.OnFinishedBattle += OnFinishedBattle;
        }

        private void OnFinishedBattle(GameMode mode)
        {
            var tower = _sharedLogicCore.Context.MkTowerModule;
            if (mode != GameMode.MkTower || tower.IsStarted)
            {
                return;
            }
            var message = tower.TotalWins >= tower.TowerEvents.Count ? TowerMessage.TowerFinished : TowerMessage.TowerFailed;
            _notificationManager.AddNotification(new MkTowerNotification(message));
        }

        public void Dispose()
        {
            _gameMediator.OnFinishedBattle -= OnFinishedBattle;
        }
    }
}
