/*
 * Shows the club revenue reward when a club mission pays out. It uses the base reward screen, sets
 * the mission name as the description and hands the matching revenue definition to the screen.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using UnityEngine;

namespace Fencing
{
    internal class ClubGiveRevenueNotification : FencingNotificationBase
    {
        private string _missionId;

        public ClubGiveRevenueNotification(string missionId, string revenueId)
        {
            _missionId = missionId;
            _revenueId = revenueId;
        }

        protected override void SetData()
        {
            // First throws if no club mission has this id, and the name is passed on unlocalized.
            var missionName = DefinitionsComponent.Defs.ClubMission.First(x => x.Id == _missionId).Name;
            _msgCaption = "club_mission_revenue_caption";
            _msgDescription = missionName;
            _buttonA = "unlock_no";
            _buttonB = "unlock_yes";
        }

        private RevenueDef RevenueDef
        {
            get { return DefinitionsComponent.Defs.Revenues.FirstOrDefault(x => x.Id == _revenueId); }
        }

        public override void Execute(Action onExecuted)
        {
            base.Execute(onExecuted);

            // This runs after base Execute so that the window exists, and the shown prefab must
            // carry the revenue screen component. RevenueDef is null when no revenue has the
            // stored id.
            var msg = _msgWindow.GetComponent<MessageBoxRevenueScreen>();
            msg.SetRevenue(RevenueDef);
        }

        public override object Serialize()
        {
            var container = new S.NotificationContainer
            {
                CommandClubGiveRevenue = new S.CommandClubGiveRevenue { MissionId = _missionId, RevenueId = _revenueId},
            };

            return container;
        }
    }
}
