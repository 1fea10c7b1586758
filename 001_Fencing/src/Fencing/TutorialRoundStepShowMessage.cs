/*
 * Shows a message event from the shared-logic definitions and completes when the player closes it.
 * Activate reports the message phase to the stats service and disables pausing. It then shows the
 * message either at once or after MessageDelay seconds through a Timer on the update provider.
 * FreezeTime stops game time from when the message is shown until it is hidden. OnMessageHidden
 * restores time, counts the one repeat and then re-enables pausing, so the completion callback
 * runs while pausing is still disabled. Dispose stops any pending timer.
 */
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.Utils;
using S;
using UnityDI;

namespace Fencing
{
    public class TutorialRoundStepShowMessage : TutorialRoundStepBase
    {
        [Dependency, UsedImplicitly] private UpdateProvider _updateProvider;
        [Dependency, UsedImplicitly] private SharedLogicCore _sharedLogic;
        [Dependency] private IFencingStats _fencingStats;

        private Timer _currentTimer;

        public TutorialRoundStepShowMessage(TutorialRoundBase owner, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted)
            : base(owner, 1, allowedSlots, isMovementRestricted)
        {
            // Fills this class's own dependency fields, which the base BuildUp call does not
            // cover.
            ContainerHolder.Container.BuildUp(this);

            ShowFocuseArrow = false;
            GUIAtop = false;
        }

        public bool ShowFocuseArrow { get; set; }
        public string MessageEventId { get; set; }
        public bool FreezeTime { get; set; }
        public float MessageDelay { get; set; }
        public bool GUIAtop { get; set; }

        public override void Dispose()
        {
            base.Dispose();
            ClearTimer();
        }

        private void ClearTimer()
        {
            if (_currentTimer != null)
            {
                _currentTimer.Stop();
                _currentTimer.Dispose();
                _currentTimer = null;
            }
        }

        public override void Activate()
        {
            base.Activate();

            _fencingStats.FirstTutorialPhases(MessageEventId);
            // Pause stays disabled until OnMessageHidden, so the player cannot pause while the
            // message is pending or shown.
            InputScreen.SetPauseEnabled(false);

            if (MessageDelay > 0)
            {
                _currentTimer = new Timer(_updateProvider, MessageDelay, () =>
                {
                    ShowMessage();
                    ClearTimer();
                });

                _currentTimer.Run();
            }
            else
            {
                ShowMessage();
            }
        }

        private void ShowMessage()
        {
            Player.ViewModel.Focus.ShowFocusArrow = ShowFocuseArrow;
            // MessageEventId must be a key of MessageEventsById; it is set after construction, for
            // example by TutorialRoundIntro.
            MessageBoxScreen.ShowMessageEvent(_sharedLogic.Defs.MessageEventsById[MessageEventId],
                OnMessageHidden, _timeToForceKeepNotification);

            if (GUIAtop) Gui.FocusScreen<HUDScreen>();

            // Set after the box is shown and set back in OnMessageHidden, so game time stays at
            // zero for the message's whole lifetime.
            if (FreezeTime) TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Game, 0.0f);
        }

        private void OnMessageHidden()
        {
            Player.ViewModel.Focus.ShowFocusArrow = false;
            if (FreezeTime) TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Game, 1.0f);
            // With RepeatsToComplete 1, this single increment fires OnComplete.
            CurrentRepeats++;

            InputScreen.SetPauseEnabled(true);
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }

    }
}
