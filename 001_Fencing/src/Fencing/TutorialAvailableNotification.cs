/*
 * Announces that a tutorial for a new fencing technique is available, naming the technique and its
 * kind. The constructor follows the campaign level's revenue to its property and finds the battle
 * action bound to that property. If none is found it logs an error, and SetData then sets no
 * texts. The notification cannot be serialized.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;

namespace Fencing {
    public class TutorialAvailableNotification : FencingNotificationBase {
        private BattleActionDef _actionDef;

        public TutorialAvailableNotification(DefinitionsComponent defs, CampaignLevelDef levelDef) {
            // First throws when the level's RevenueId matches no revenue, while the action lookup
            // yields null instead.
            var revenueDef = defs.Defs.Revenues.First(x => x.Id == levelDef.RevenueId);
            _actionDef = defs.ActionDefs.FirstOrDefault(x => x.PropertyId == revenueDef.PropertyId);
            if(_actionDef == null) {
                Debug.LogError("Can't find action binded to tutorial " + levelDef.Id);
                return;
            }
        }

        protected override void SetData() {
            // With no bound action, the caption, description and buttons are left untouched.
            if(_actionDef == null) { return; }
            var sAvailable = LocalizationData.Get("tutorial_event_available_caption");
            var sTrainingNew = LocalizationData.Get("tutorial_event_available_description");
            var sTechnique = LocalizationData.Get(_actionDef.Name);
            string sKindOfTechnique = null;
            // Only the three basic slots get a kind of technique. The special slots log an error
            // and return with the texts unset, and any other enum value throws.
            switch ( _actionDef.Slot ) {
                case S.BattleActionSlot.SlotAttack:
                    sKindOfTechnique = LocalizationData.Get("tutorial_event_attack_move");
                    break;
                case S.BattleActionSlot.SlotFeint:
                    sKindOfTechnique = LocalizationData.Get("tutorial_event_special_move");
                    break;
                case S.BattleActionSlot.SlotParry:
                    sKindOfTechnique = LocalizationData.Get("tutorial_event_defence_move");
                    break;
                case S.BattleActionSlot.Finisher:
                case S.BattleActionSlot.BlockingAttack:
                case S.BattleActionSlot.BlockingSpecial:
                    Debug.LogError("Trying to show tutorial notification for action " + _actionDef.Type + " which not basic action");
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The caption template gets the technique name as {0}. The description gets the kind
            // as {0} and the name as {1}.
            _msgCaption = string.Format(sAvailable, sTechnique);
            _msgDescription = string.Format(sTrainingNew, sKindOfTechnique, sTechnique);
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        public override object Serialize() {
            // Logs, then returns null in place of a NotificationContainer.
            Debug.LogError("Trying to serialize Tutorial notification. Is not allowed");
            return null; //not supported
        }
    }
}
