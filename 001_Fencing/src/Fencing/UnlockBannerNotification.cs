/*
 * Announces an unlocked banner in a revenue dialog. On the second button it opens the
 * customization screen focused on that banner. Only the banner id is kept. SetData resolves the
 * description key through BannersById, and Execute builds a display RevenueDef from the banner
 * definition.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;

namespace Fencing {
    public class UnlockBannerNotification : FencingNotificationBase {
        private string _bannerId;

        public UnlockBannerNotification(BannerDef bannerDef) {
            _bannerId = bannerDef.Id;
        }

        /// <summary>
        /// Stores the given string as the banner id, the same value Serialize writes.
        /// </summary>
        public UnlockBannerNotification(string styleId) {
            _bannerId = styleId;
        }

        protected override void SetData() {
            // The indexer lookup means an unknown banner id fails when the data is set.
            var customizationDescription = DefinitionsComponent.Defs.BannersById[_bannerId].Description;
            _msgCaption = LocalizationData.Get("unlock_banner_caption");
            // The key is the banner's description key plus "_unlocked". Format with no arguments
            // only processes brace sequences.
            _msgDescription = string.Format(LocalizationData.Get(customizationDescription + "_unlocked"));
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        protected override void OnButtonB() {
            // The screen is shown before base.OnButtonA and focused after it.
            var screen = _gui.Show<CustomizationScreen>();
            base.OnButtonA();
            screen.FocusOnPart(_bannerId);
        }

        public override object Serialize() {
            var serialized = new S.NotificationContainer {
                CommandOpenNewBanner = new S.CommandOpenNewBanner {
                    BannerId = _bannerId
                },
            };
            return serialized;
        }

        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            var bannerDef = DefinitionsComponent.Defs.Banners.FirstOrDefault(x => x.Id == _bannerId);
            // A RevenueDef used only for display, with the fixed "banner" icon and the banner's
            // name, locker and property.
            var revenue = new RevenueDef {
                Icon = "banner",
                Description = bannerDef != null ? bannerDef.Name : string.Empty,
                LockerId = bannerDef.LockerId,
                PropertyId = bannerDef.PropertyId
            };
            msg.SetRevenue(revenue);
        }
    }
}
