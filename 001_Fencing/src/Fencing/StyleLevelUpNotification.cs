/*
 * Tells the player a fencing style levelled up and shows a reward built from the style's group. On
 * the second button it opens that style in the styles screen. The StyleDef is resolved in the
 * constructor, and only the style id is serialized.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;

namespace Fencing {
    public class StyleLevelUpNotification : FencingNotificationBase {
        private string _styleId;
        private StyleDef _desc;

        public StyleLevelUpNotification(string styleId) {
            _styleId = styleId;
            // First throws here for an unknown style id.
            _desc = DefinitionsComponent.Defs.Styles.First(x => x.Id == _styleId);
        }

        protected override void SetData() {
            _msgCaption = LocalizationData.Get("level_up_style_caption");
            // The key is derived from the style id; for example, id "x" reads key "x_leveled_up".
            // Format with no arguments only processes brace sequences in the text.
            _msgDescription = string.Format(LocalizationData.Get(_desc.Id + "_leveled_up"));
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            // This is not a loaded definition but a RevenueDef built only for display. It has a
            // description key per style group and a fixed icon.
            var revenue = new RevenueDef() {
                Description = "revenue_style_description_" + _desc.GroupId,
                Icon = "pve_mode_icon_2"
            };
            msg.SetRevenue(revenue);
        }

        protected override void OnButtonB() {
            // The base first-button handling runs before the style is opened with the MENU_LIST
            // screen type.
            base.OnButtonA();
            _gui.Get<StylesGroupsScreen>().ShowFirstTimeStyle(_styleId, GuiScreenType.MENU_LIST);
        }

        public override object Serialize() {
            var serialized = new S.NotificationContainer {
                CommandStyleLevelUpNotification = new S.CommandStyleLevelUpNotification {
                    StyleId = _styleId
                },
            };
            return serialized;
        }
    }
}
