/*
 * Shows a one-button coach-hint message for a tower result and can serialize itself back to the
 * same message type. SetData picks the caption and description strings from the S.TowerMessage
 * given at construction. CreateMessageBoxScreen opens the "CoachHintScreen" prefab, and
 * SetupMessageBoxScreen wires its single confirm callback.
 */
using System;

namespace Fencing {
    public class MkTowerNotification : FencingNotificationBase {
        private readonly S.TowerMessage _messageType;

        public MkTowerNotification(S.TowerMessage messageType) {
            _messageType = messageType;
        }

        protected override void SetData() {
            // Only TowerFinished and TowerFailed have texts. Any other value throws here, when the
            // data is set, not at construction.
            switch (_messageType) {
                case S.TowerMessage.TowerFinished:
                    _msgCaption = "mktower_finished_caption";
                    _msgDescription = "mktower_finished_desc";
                    break;
                case S.TowerMessage.TowerFailed:
                    // Unlike most notifications here, the raw key strings are stored without a
                    // LocalizationData.Get call.
                    _msgCaption = "mk_tower_failed_caption";
                    _msgDescription = "mk_tower_failed_description";
                    break;
                default:
                    throw new Exception("Message type is not implemented " + _messageType);
            }
            _buttonA = "unlock_yes";
            // With a null second button, the dialog offers a single confirmation.
            _buttonB = null;
        }

        protected override MessageBoxScreen CreateMessageBoxScreen() {
            return MessageBoxScreen.Show("CoachHintScreen");
        }

        protected override void SetupMessageBoxScreen(MessageBoxScreen msgBox, Action onExecuted) {
            var gameObj = msgBox.gameObject;
            // The four nulls leave the other Setup slots empty. The callback captures gameObj so
            // it closes this same window before invoking onExecuted.
            msgBox.Setup(_msgCaption, _msgDescription, null, null, null, null,
                () => {
                    _gui.Close(gameObj);
                    onExecuted();
                });
        }

        /// <summary>
        /// Only the message type is written, which is enough to rebuild the same texts.
        /// </summary>
        public override object Serialize() {
            return new S.NotificationContainer {
                CommandMkTowerNotification = new S.CommandMkTowerNotification {
                    TowerMessage = _messageType
                },
            };
        }
    }
}
