/*
 * Announces a newly unlocked battle move. On the second button it hides the opponent model and
 * opens the styles list. Both constructors run dependency injection first so the "Opponent"
 * customization is filled. One derives the slot name from a BattleActionDef; the other takes the
 * name and slot as given, in the form Serialize writes.
 */
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;

namespace Fencing {
    public class UnlockActionNotification : FencingNotificationBase {
        /// <summary>
        /// Filled by ContainerHolder.Container.BuildUp in each constructor, using the "Opponent"
        /// registration.
        /// </summary>
        [Dependency("Opponent")]
        private SportsmanCustomizationAI _opponentCustomization;

        private string _slot;
        private string _name;

        public UnlockActionNotification(BattleActionDef action) {
            ContainerHolder.Container.BuildUp(this);
            // Only the attack, feint and parry slots map to a name. Other slots leave _slot null.
            switch ( action.Slot ) {
                case S.BattleActionSlot.SlotAttack:
                    _slot = "attack";
                    break;
                case S.BattleActionSlot.SlotFeint:
                    _slot = "special";
                    break;
                case S.BattleActionSlot.SlotParry:
                    _slot = "defensive";
                    break;
            }
            _name = action.Name;
        }

        public UnlockActionNotification(string name, string slot) {
            ContainerHolder.Container.BuildUp(this);

            _name = name;
            _slot = slot;
        }

        protected override void SetData() {
            _msgCaption = LocalizationData.Get("unlock_caption");
            // The stored name is a localization key, inserted as {0} into the unlock template.
            _msgDescription = string.Format(LocalizationData.Get("unlock_new_move"), LocalizationData.Get(_name));
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        protected override void OnButtonB() {
            base.OnButtonA();
            // The opponent's object tree is moved to the "Hidden" layer before the styles list is
            // shown.
            LayerUtils.ChangeLayersRecursively(_opponentCustomization.gameObject, "Hidden");
            _gui.Show<StylesGroupsScreen>(GuiScreenType.MENU_LIST);
        }

        public override object Serialize() {
            return new S.NotificationContainer {
                CommandMoveUnlockNotification = new S.CommandMoveUnlockNotification {
                    actionName = _name,
                    slotName = _slot
                }
            };
        }
    }
}
