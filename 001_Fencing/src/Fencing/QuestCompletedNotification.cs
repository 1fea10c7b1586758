/*
 * Announces a completed quest and its reward in a "RewardSplashScreen" revenue dialog. The
 * constructor resolves the QuestDef once. SetData formats the description from the quest's name
 * and description keys, and Execute sets the quest's revenue on the opened window. When the quest
 * is a style-group quest, the second button also opens the first-time view of the style group tied
 * to it.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;

namespace Fencing {
    public class QuestCompletedNotification : FencingNotificationBase {
        private string _questId;
        QuestDef _questDef;

        public QuestCompletedNotification(string questId) {
            _questId = questId;
            // The indexer lookup runs in the constructor, so an unknown quest id fails when the
            // notification is created, not when it is shown.
            _questDef = DefinitionsComponent.Defs.QuestsById[_questId];
        }

        protected override void SetData() {
            // The caption is the raw name key. The description passes the localized name as {0}
            // and the localized description as {1}.
            _msgCaption = _questDef.Name;
            _msgDescription = string.Format(LocalizationData.Get("quest_notification_description"), LocalizationData.Get(_questDef.Name), LocalizationData.Get(_questDef.Description));
            _buttonA = "unlock_no";
            _buttonB = "unlock_yes";
        }

        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            msg.SetRevenue(RevenueDef);
        }

        protected override MessageBoxScreen CreateMessageBoxScreen() {
            return MessageBoxRevenueScreen.ShowRevenueMessageBoxScreen("RewardSplashScreen");
        }

        protected override void OnButtonB() {
            base.OnButtonB();
            // Only style-group quests open the styles screen. StyleGroupDef is found by quest id
            // and is null if no group references this quest.
            if(_questDef.QuestClass == S.QuestClass.StyleGroupQuest) {
                _gui.Get<StylesGroupsScreen>().ShowFirstTimeGroup(StyleGroupDef.Id, GuiScreenType.MAIN_MENU);
            }
        }

        RevenueDef RevenueDef {
            get {
                // Looks the quest up again by id. First throws if the quest's RevenueId matches no
                // revenue.
                var quest = DefinitionsComponent.Defs.QuestsById[_questId];
                var revenue = DefinitionsComponent.Defs.Revenues.First(x => x.Id == quest.RevenueId);
                return revenue;
            }
        }

        StyleGroupDef StyleGroupDef {
            get {
                var styleGroupDef = DefinitionsComponent.Defs.StyleGroups.FirstOrDefault(x => x.QuestId == _questId);
                return styleGroupDef;
            }
        }

        public override object Serialize() {
            return new S.NotificationContainer {
                CommandQuestNotification = new S.CommandQuestNotification {
                    QuestId = _questId
                },
            };
        }
    }
}
