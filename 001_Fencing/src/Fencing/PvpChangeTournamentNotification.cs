/*
 * Announces a newly available PvP tournament in a revenue dialog that shows the reward of the
 * tournament's final step. The tournament id is the only state kept. SetData resolves the
 * TournamentDef to format the description. Execute, after the base has opened the window, looks up
 * the last step of that tournament and its revenue.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using UnityDI;

namespace Fencing {
    class PvpChangeTournamentNotification : FencingNotificationBase {
        private string _pvpTournamentId;
        private TournamentDef tournamentDef;

        public PvpChangeTournamentNotification(string id) {
            _pvpTournamentId = id;
        }

        protected override void SetData() {
            // First throws if no tournament has this id, so an unknown id fails when the data is
            // set.
            tournamentDef = DefinitionsComponent.Defs.Tournaments.First(x => x.Id == _pvpTournamentId);
            _msgCaption = "Pvp screen available key";
            // The localized template receives the localized tournament name as its {0} argument.
            _msgDescription = string.Format(LocalizationData.Get("new_pvp_available_description"), LocalizationData.Get(tournamentDef.Name));
            _buttonA = LocalizationData.Get("unlock_no");
            _buttonB = LocalizationData.Get("unlock_yes");
        }

        public override void Execute(Action onExecuted) {
            base.Execute(onExecuted);
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            // Last returns the final matching step in definition order, so the reward shown
            // belongs to the last listed step. It throws if the tournament has no steps.
            var lastStep = DefinitionsComponent.Defs.TournamentSteps.Last(x => x.TournamentId == _pvpTournamentId);
            // FirstOrDefault leaves revenue null when no revenue id matches the step's RevenueId.
            var revenue = DefinitionsComponent.Defs.Revenues.FirstOrDefault(x => x.Id == lastStep.RevenueId);
            msg.SetRevenue(revenue);
        }

        protected override MessageBoxScreen CreateMessageBoxScreen() {
            return MessageBoxRevenueScreen.ShowRevenueMessageBoxScreen("CoachHintRevenueScreen");
        }

        public override object Serialize() {
            return new S.NotificationContainer() {
                CommandPvpNewTournamentNotification = new S.CommandPvpNewTournamentNotification {
                    TournamentId = _pvpTournamentId
                },
            };
        }
    }
}
