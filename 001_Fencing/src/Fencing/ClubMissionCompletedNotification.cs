/*
 * Announces a completed club mission on the coach revenue hint screen and opens the club screen
 * once the player confirms. SetData looks up the mission name, and the setup localizes it into a
 * complex description after the box is configured.
 */
using System;
using System.Linq;
using PestelLib.Localization;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class ClubMissionCompletedNotification : FencingNotificationBase
    {
        private string _missionId;
        private string _missionName;

        public ClubMissionCompletedNotification(string missionId)
        {
            _missionId = missionId;
        }

        protected override void SetData()
        {
            // First throws if no club mission has this id.
            _missionName = DefinitionsComponent.Defs.ClubMission.First(x => x.Id == _missionId).Name;
            _msgCaption = "club_mission_revenue_caption";

            _msgDescription = string.Empty;
            _buttonA = "unlock_no";
            _buttonB = "unlock_yes";
        }

        protected override MessageBoxScreen CreateMessageBoxScreen()
        {
            return MessageBoxRevenueScreen.ShowRevenueMessageBoxScreen("CoachHintRevenueScreen");
        }

        protected override void SetupMessageBoxScreen(MessageBoxScreen msgBox, Action onExecuted)
        {
            // Only the final callback is wired. It restores the Misc timescale to 1, opens the
            // club screen through OnButtonB, then reports completion; the button values set in
            // SetData are not passed to the box.
            msgBox.Setup(_msgCaption, _msgDescription, null, null, null, null,
                () =>
                {
                    TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Misc, 1.0f);
                    OnButtonB();
                    onExecuted();
                });
            msgBox.SetComplexDescription("club_mission_notification",
                string.Format(LocalizationData.Get(_missionName)));
        }

        protected override void OnButtonB()
        {
            _gui.Show<ClubScreen>(GuiScreenType.PushedPopup, false);
        }

        public override object Serialize()
        {
            var container = new S.NotificationContainer
            {
                CommandClubMissionCompletedNotification = new S.CommandClubMissionCompletedNotification { MissionId = _missionId },
            };

            return container;
        }
    }
}
