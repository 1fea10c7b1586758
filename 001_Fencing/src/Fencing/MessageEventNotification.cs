/*
 * Shows a message event from the definitions and, on confirmation, runs the game step tied to its
 * type: post-battle processing, starting a fight on a campaign event, or skipping the first-round
 * message. Unlike the base flow, Execute creates the event screen and fills it first, because
 * SetData reads the caption and description from the screen's view model. Serialize stores the
 * four constructor values, and the queue passes them back in.
 */
using System;
using S;
using UnityEngine;

namespace Fencing
{
    class MessageEventNotification : Fencing.FencingNotificationBase
    {
        private string _messageId;
        private string _modelId;
        private PestelLib.SharedLogic.Defs.MessageEventDef _messageEventDef;
        private MessageBoxEventScreen _message;
        private NotificationMessageType _messageType;
        private EloRatingGameResult _gameResultToMessage;

        public MessageEventNotification(string messageId, NotificationMessageType typeMessage, EloRatingGameResult gameResult, string modelId)
        {
            _modelId = modelId;
            _messageType = typeMessage;
            _gameResultToMessage = gameResult;
            _messageId = messageId;
            // This uses DefinitionsComponent, which the base constructor has already injected, and
            // the definition is fixed at construction.
            _messageEventDef = DefinitionsComponent.Defs.MessageEventsById[messageId];
        }

        public override void Execute(Action onExecuted)
        {
            // Order matters: the screen must exist and hold the event before SetData reads its
            // view model.
            _message = CreateMessageBoxEvent(_messageEventDef);

            _message.SetMessageEvent(_messageEventDef, null);

            SetData();
            _msgWindow = _message.gameObject;
            SetupMessageBoxScreen(_message, onExecuted);
        }

        protected override void SetData()
        {
            _msgCaption = _message.GetViewModel.Caption;
            _msgDescription = _message.GetViewModel.Description;
            _buttonA = "unlock_no";
            _buttonB = "unlock_yes";
        }

        private MessageBoxEventScreen CreateMessageBoxEvent(PestelLib.SharedLogic.Defs.MessageEventDef eventDef)
        {
            return MessageBoxScreen.ShowMessageEventNotification(eventDef);
        }

        protected override void SetupMessageBoxScreen(MessageBoxScreen msgBox, Action onExecuted)
        {
            // Without a campaign screen, the box is left unconfigured and completion is reported
            // at once.
            var campaignScreen = _gui.Get<CampaignMMXScreen>();
            if (campaignScreen == null)
            {
                onExecuted();
                return;
            }

            // This can be null if no event has this model id. In that case the StartFight
            // branch skips the event and only closes the message.
            var model = campaignScreen.GetEvents.Find(x => x.ViewModel.Id == _modelId);

            msgBox.Setup(
                _msgCaption,
                _msgDescription, null, null, null, null,
                    () =>
                    {
                        // AfterBattle passes the stored game result on, and PreBattle starts the
                        // fight only when the event model was found. PreRound reports the
                        // first-round message as skipped, and Default does nothing beyond
                        // completion. Any other type throws before onExecuted is called.
                        switch (_messageType)
                        {
                            case NotificationMessageType.AfterBattle:
                                {
                                    GameBBMediator.ProcessPostBattleMessages(_gameResultToMessage);

                                    break;
                                }
                            case NotificationMessageType.PreBattle:
                                {
                                    if (model != null) model.ProcessStartFight();
                                    break;
                                }
                            case NotificationMessageType.PreRound:
                                {
                                    GameBBMediator.OnFirstRoundMessageSkipped();
                                    break;
                                }
                            case NotificationMessageType.Default:
                                break;
                            default:
                                throw new Exception("Not implemented " + _messageType);
                        }
                        onExecuted();
                    });
        }

        /// <summary>
        /// Stores the id, type, result and model id; the queue rebuilds the notification from them
        /// in constructor order.
        /// </summary>
        public override object Serialize()
        {
            return new NotificationContainer
            {
                CommandMessageBoxEventNotification = new CommandMessageBoxEventNotification()
                {
                    MessageId = _messageId,
                    NotificationMessageType = _messageType,
                    GameResult = _gameResultToMessage,
                    ModelId = _modelId
                }
            };
        }
    }
}
