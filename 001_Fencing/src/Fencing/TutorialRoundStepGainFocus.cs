/*
 * Holds the player's focus on screen until the coach notifications are done, then completes.
 * Prepare brings the HUD to the front and turns on the focus tutorial mode. Activate subscribes
 * OnUpdate to the update provider. While notifications are still showing, each frame resets both
 * sportsmen to the initial focus values. Once NotificationsShown has run, focus mode is cleared
 * and every later frame increments CurrentRepeats, so with one repeat the step completes on the
 * next update. Only action buttons are restricted here.
 */
using JetBrains.Annotations;
using PestelLib.Utils;
using S;
using UnityDI;

namespace Fencing
{
    public class TutorialRoundStepGainFocus : TutorialRoundStepBase
    {
        [UsedImplicitly, Dependency] private UpdateProvider _updateProvider;

        private bool _isNotificationShown;

        public TutorialRoundStepGainFocus(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots, bool isMovementRestricted) : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted)
        {
            // Fills this class's own dependency field, which the base BuildUp call does not cover.
            ContainerHolder.Container.BuildUp(this);

            if (repeatsToComplete > 1)
            {
                UnityEngine.Debug.LogError("GainFocus step is too badly written. Only one repeat please");
            }
        }

        public override void Prepare(System.Action onComplete, System.Action<int> onRepeatsChanged = null)
        {
            base.Prepare(onComplete, onRepeatsChanged);
            Gui.FocusScreen<HUDScreen>();
            Player.ViewModel.Focus.IsFocusTutorial = true;
        }

        public override void Activate()
        {
            base.Activate();
            _updateProvider.OnUpdate += OnUpdate;
        }

        protected override void NotificationsShown()
        {
            base.NotificationsShown();

            Gui.ResetFocusScreen(true);
            Player.ViewModel.Focus.IsFocusTutorial = false;
            _isNotificationShown = true;
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_updateProvider != null)
            {
                _updateProvider.OnUpdate -= OnUpdate;
            }
        }

        private void OnUpdate()
        {
            if (!_isNotificationShown)
            {
                // notifier still displayed
                Player.SportsmanFocus.SetFocusValue(_initialFocusValue);
                Opponent.SportsmanFocus.SetFocusValue(_initialAIFocusValue);
            }

            // Adds a repeat on every frame from this point on, not just once.
            if (_isNotificationShown)
                CurrentRepeats++;
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
        }
    }
}
