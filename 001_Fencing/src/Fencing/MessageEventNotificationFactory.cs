/*
 * Turns each message event from the game mediator into a queued message event notification. For a
 * non-repeatable event, it also records through a command that the event was received. The
 * constructor subscribes after injection, and Dispose unsubscribes; the notification manager owns
 * the factory.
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
    public class MessageEventNotificationFactory : IDisposable
    {
        private readonly NotificationManager _notificationManager;

        [Dependency]
        private GameBBMediator _gameBbMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;

        /// <summary>
        /// Holds only the most recent notification, and each event overwrites it.
        /// </summary>
        private MessageEventNotification _messageEventNotification;

        public MessageEventNotificationFactory(NotificationManager notificationManager)
        {
            ContainerHolder.Container.BuildUp(this);
            _notificationManager = notificationManager;

            _gameBbMediator.OnMessageEvent += OnCompleteMessage;
        }

        private void OnCompleteMessage(string messageId, NotificationMessageType messageType, EloRatingGameResult gameResult, string modelId)
        {
            _messageEventNotification = new MessageEventNotification(messageId, messageType, gameResult, modelId);
            var eventDef = _sharedLogicCore.Defs.MessageEventsById[messageId];
            _notificationManager.AddNotification(_messageEventNotification);

            // The received command runs only after the notification is queued, and repeatable
            // events are not recorded.
            if (!eventDef.IsRepeatable)
            {
                _commandProcessor.ExecuteCommand(new CommandMessageEventReceived
                {
                    MessageEventId = messageId,
                });
            }
        }

        public void Dispose()
        {
            _gameBbMediator.OnMessageEvent -= OnCompleteMessage;
        }
    }
}
