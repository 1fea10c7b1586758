/*
 * Announces an unlocked main-menu button in a reward-style panel. On confirmation it restores the
 * global time scale, shows the main menu and unlocks the button there. SetupMessageBoxScreen
 * overrides the base wiring with a single callback that runs OnButtonB and then onExecuted.
 * SetData and Execute each look up the MenuButtons entry by id.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.Utils;

namespace Fencing {
    public class UnlockMenuNotification : FencingNotificationBase {
        private string _menuId;

        public UnlockMenuNotification(string menuId) {
            _menuId = menuId;
        }

        protected override void SetData() {

            // First throws for an unknown menu id.
            var button = DefinitionsComponent.Defs.MenuButtons.First(x => x.Id == _menuId);
            // The caption and button texts are raw keys, while the description comes straight from
            // the button definition.
            _msgCaption = "unlock_caption";
            _msgDescription = button.Description;
            _buttonA = "unlock_no";
            _buttonB = "unlock_yes";
        }

        protected override MessageBoxScreen CreateMessageBoxScreen() {
            // Created through MessageBoxScreen.Show. Execute then expects a
            // MessageBoxRevenueScreen component on the resulting window.
            return MessageBoxScreen.Show("CoachHintRevenueScreen");
        }

        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);
            var button = DefinitionsComponent.Defs.MenuButtons.First(x => x.Id == _menuId);
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            // The panel's reward is built from the button's icon, description and locker id rather
            // than a loaded revenue.
            var revenue = new RevenueDef {
                Icon = button.Icon,
                Description = button.Description,
                LockerId = button.LockerId
            };
            msg.SetRevenue(revenue);
        }

        protected override void SetupMessageBoxScreen(MessageBoxScreen msgBox, Action onExecuted) {
            msgBox.Setup(_msgCaption, _msgDescription, null, null, null, null, () => {
                // Global time is set back to scale 1 before OnButtonB opens the menu and before
                // onExecuted runs.
                TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Global, 1f);
                OnButtonB();
                onExecuted();
            });
        }

        protected override void OnButtonB() {
            // The base first-button handling runs, then MainMenuScreen is shown and told to unlock
            // the button with this id.
            base.OnButtonA();
            var screen = _gui.Show<MainMenuScreen>();
            screen.UnlockMenuButton(_menuId);
        }

        public override object Serialize() {
            return new S.NotificationContainer {
                CommandMenuUnlockNotification = new S.CommandMenuUnlockNotification {
                    menuId = _menuId
                }
            };
        }
    }
}
