/*
 * Runs the game's notification manager. It creates the six factories that turn game events into
 * queued notifications and supplies a queue backed by shared logic state. It holds back showing
 * until a top screen exists, no notification is already showing and initialization is complete.
 * Factories are created in Awake before the base Awake and disposed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PestelLib;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class FencingNotificationManager : NotificationManager
    {
        [Dependency] private GameBBMediator _gameMediator;
        [Dependency] private Initializer _initializer;
        [Dependency] private Gui _gui;
        [Dependency] private NotificationSettings _notificationSettings;

        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private CommandProcessor _commandProcessor;

        

        private UnlockNotificationFactory _unlockNotificationFactory;
        private QuestNotificationFactory _questNotificationFactory;
        private PvpNotificationFactory _pvpNotificationFactory;
        private ClubNotificationFactory _clubNotificationFactory;
        private TowerNotificationFactory _towerNotificationFactory;
        private MessageEventNotificationFactory _messageEventNotificationFactory;

        /// <summary>
        /// Initialization is not checked here; ShowNotifications adds that check separately.
        /// </summary>
        public bool ReadyToShowNotifications
        {
            get
            {
                // Check if top screen is loaded
                if (_gui.TopScreen == null)
                    return false;

                if (IsShowingNotifications)
                    return false;

                return true;
            }
        }

        [UsedImplicitly]
        protected override void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            // Factories subscribe to game events in their constructors, so notifications can be
            // queued from this point on. The unlock factory receives the injected mediator, so
            // injection must come first.
            _unlockNotificationFactory = new UnlockNotificationFactory(this, _gameMediator);
            _questNotificationFactory = new QuestNotificationFactory(this);
            _pvpNotificationFactory = new PvpNotificationFactory(this);
            _clubNotificationFactory = new ClubNotificationFactory(this);
            _towerNotificationFactory = new TowerNotificationFactory(this);
            _messageEventNotificationFactory = new MessageEventNotificationFactory(this);
            
            base.Awake();

        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            // Disposing each factory removes its event handlers, and its field is cleared
            // afterwards.
            _unlockNotificationFactory.Dispose();
            _unlockNotificationFactory = null;

            _questNotificationFactory.Dispose();
            _questNotificationFactory = null;

            _pvpNotificationFactory.Dispose();
            _pvpNotificationFactory = null;

            _clubNotificationFactory.Dispose();
            _clubNotificationFactory = null;

            _towerNotificationFactory.Dispose();
            _towerNotificationFactory = null;

            _messageEventNotificationFactory.Dispose();
            _messageEventNotificationFactory = null;
        }

        /// <summary>
        /// The level state is ignored; a debug win just tries to show pending notifications.
        /// </summary>
        public void OnDebugWin(CampaignLevelState state)
        {
            ShowNotifications();
        }

        public override void ShowNotifications()
        {
            if (!ReadyToShowNotifications)
                return;

            if (!_initializer.InitCompleted) return;
            base.ShowNotifications();
        }

        /// <summary>
        /// Pending notifications are not held in memory here. The queue reads them from the shared
        /// logic notification module and changes that list only through commands.
        /// </summary>
        protected override void InitQueue()
        {
            Queue = new FencingNotificationQueue(_sharedLogicCore, _commandProcessor, _notificationSettings);
        }
    }
}
