/*
 * Announces a newly unlocked fencing style. On the second button it opens the style's first-time
 * view in the styles screen with the MAIN_MENU screen type. Both constructors reduce to the style
 * id, which is all Serialize stores.
 */
using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;

namespace Fencing {
    public class UnlockStyleNotification : FencingNotificationBase {
        private string _styleId;

        public UnlockStyleNotification(StyleDef style) {
            _styleId = style.Id;
        }

        public UnlockStyleNotification(string styleId) {
            _styleId = styleId;
        }

        protected override void SetData() {
            // First throws for an unknown style id. The style's description key plus "_unlocked"
            // forms the message key.
            var styleDescription = DefinitionsComponent.Defs.Styles.First(x => x.Id == _styleId).Description;
            _msgCaption = LocalizationData.Get("unlock_style_caption");
            _msgDescription = string.Format(LocalizationData.Get(styleDescription + "_unlocked"));
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        protected override void OnButtonB() {
            // The base first-button handling runs before the styles screen is opened.
            base.OnButtonA();
            _gui.Get<StylesGroupsScreen>().ShowFirstTimeStyle(_styleId, GuiScreenType.MAIN_MENU);
        }

        public override object Serialize() {
            var serialized = new S.NotificationContainer {
                CommanOpenNewStyle = new S.CommanOpenNewStyle {
                    StyleId = _styleId
                },
            };
            return serialized;
        }
    }
}
