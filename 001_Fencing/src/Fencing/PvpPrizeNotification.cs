/*
 * Presents the reward for a PvP tournament step in a "RewardSplashScreen" revenue dialog. On the
 * second button it jumps to the customization screen, focused on the unlocked item. Only the step
 * id is kept, and the RevenueDef property re-resolves the step and its revenue on every read.
 * OnButtonB tries weapons, then banners, then customizations by locker id, and takes the first
 * match.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;

namespace Fencing {
    public class PvpPrizeNotification : FencingNotificationBase {
        private string _pvpTournamentStep;

        public PvpPrizeNotification(string pvpTournamentStep) {
            _pvpTournamentStep = pvpTournamentStep;
        }

        /// <summary>
        /// Each read does two lookups. First throws if either the step or its revenue is missing.
        /// </summary>
        RevenueDef RevenueDef {
            get {
                var step = DefinitionsComponent.Defs.TournamentSteps.First(x => x.Id == _pvpTournamentStep);
                return DefinitionsComponent.Defs.Revenues.First(x => x.Id == step.RevenueId);
            }
        }

        protected override void SetData() {
            _msgCaption = "pvp_prize_caption";
            _msgDescription = "pvp_prize_desc";
            _buttonA = "unlock_no";
            _buttonB = "unlock_yes";
        }

        protected override void OnButtonB() {

            // The IsNullOrEmpty check stops a revenue without a locker id from pairing with
            // definitions that also have a null or empty LockerId.
            var weapDef = DefinitionsComponent.Defs.WeaponDefs.FirstOrDefault(x => x.LockerId == RevenueDef.LockerId && !string.IsNullOrEmpty(RevenueDef.LockerId));
            if(weapDef != null) {
                FocusOnPartInternal(weapDef.Id);
                return;
            }

            var bannerDef = DefinitionsComponent.Defs.Banners.FirstOrDefault(x => x.LockerId == RevenueDef.LockerId && !string.IsNullOrEmpty(RevenueDef.LockerId));
            if(bannerDef != null) {
                FocusOnPartInternal(bannerDef.Id);
                return;
            }

            var customizationDef = DefinitionsComponent.Defs.CustomizationDefs.FirstOrDefault(x => x.LockerId == RevenueDef.LockerId && !string.IsNullOrEmpty(RevenueDef.LockerId));
            if(customizationDef != null) {
                FocusOnPartInternal(customizationDef.Id);
                return;
            }

            // No weapon, banner or customization matched, so the base first-button handling runs
            // instead of opening customization.
            base.OnButtonA();
        }

        private void FocusOnPartInternal(string customizationId) {
            // The screen is shown before base.OnButtonA and focused after it. The id passed may be
            // a weapon, banner or customization id.
            var screen = _gui.Show<CustomizationScreen>();
            base.OnButtonA();
            screen.FocusOnPart(customizationId);
        }

        /// <summary>
        /// The revenue is set after base.Execute, so _msgWindow refers to the window created by the
        /// revenue screen factory.
        /// </summary>
        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            msg.SetRevenue(RevenueDef);
        }

        protected override MessageBoxScreen CreateMessageBoxScreen() {
            return MessageBoxRevenueScreen.ShowRevenueMessageBoxScreen("RewardSplashScreen");
        }

        public override object Serialize() {
            return new S.NotificationContainer {
                CommandPvpPrizeNotification = new S.CommandPvpPrizeNotification {
                    PvpTournamentStepId = _pvpTournamentStep
                },
            };
        }
    }
}
