/*
 * Common base for steps that ask the player to perform ActionType, which subclasses read. Activate
 * takes one of two paths. With SetLandmark(true), it shows a landmark at _distance from the
 * player, focuses the movement button toward it, follows side changes, and focuses the chosen
 * action button only while the player is inside. Without a landmark, when SetActionButtonToFocus
 * was called with focusWithoutLandmark, it focuses the action button at once, plus the forward and
 * backward buttons if requested. When neither applies, no button is focused. Dispose unhooks enter
 * and exit, hides the landmark and unfocuses the movement buttons. Configuration setters only
 * store values and must run before Activate.
 */
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public abstract class TutorialRoundStepTryAction : TutorialRoundStepBase
    {
        protected readonly BattleActionType ActionType;
        protected Landmark _landmark;
        protected float _distance;
        protected Transform _landmarkParent;
        private BattleActionSlot _prefferedSlot;
        private bool _isLandmarkShown;
        private bool _focusWithoutLandmark;

        protected TutorialRoundStepTryAction(TutorialRoundBase owner,
            int repeatsToComplete,
            BattleActionSlot[] allowedSlots,
            bool isMovementRestricted,
            BattleActionType actionType) : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted)
        {
            ActionType = actionType;
        }

        /// <summary>
        /// Only read on the no-landmark path in Activate.
        /// </summary>
        public bool FocusForwardButtonWithoutLandmark { get; set; }
        public bool FocusBackwardButtonWithoutLandmark { get; set; }

        public override void Dispose()
        {
            base.Dispose();
            if (_landmark != null)
            {
                _landmark.OnLandmarkEnter -= OnLandmarkEnter;
                _landmark.OnLandmarkExit -= OnLandmarkExit;
                _landmark.Hide();
                _landmark = null;
            }

            if (InputScreen != null)
            {
                InputScreen.FocusMoveForwardButton(false);
                InputScreen.FocusMoveBackwardButton(false);
            }
        }

        public void SetLandmark(bool isOn)
        {
            _isLandmarkShown = isOn;
        }

        public void SetActionButtonToFocus(BattleActionSlot slot, bool focusWithoutLandmark = false)
        {
            _prefferedSlot = slot;
            _focusWithoutLandmark = focusWithoutLandmark;
        }

        public void SetupMovementPoint(float distance, Transform parent = null)
        {
            _landmarkParent = parent;
            _distance = distance;
        }

        public override void Activate()
        {
            base.Activate();

            if (_isLandmarkShown)
            {
                var fieldCrosser = ContainerHolder.Container.Resolve<BattleEffectsController>();
                // _distance and _landmarkParent come from SetupMovementPoint. TutorialRoundLunge,
                // for example, passes -0.7 with the opponent's transform as the parent.
                _landmark = fieldCrosser.ShowLandmark(Player.transform, _distance, _landmarkParent);
                _landmark.OnLandmarkEnter += OnLandmarkEnter;
                _landmark.OnLandmarkExit += OnLandmarkExit;
                // Keeps the movement hint pointing toward the landmark as the player crosses it.
                _landmark.OnTargetSideChanged += FocusMovementButtonByLandmark;

                var direction = _landmark.GetTargetSide();
                FocusMovementButtonByLandmark(direction);
            }
            else if (_focusWithoutLandmark)
            {
                FocusButton(true);

                if (FocusForwardButtonWithoutLandmark) InputScreen.FocusMoveForwardButton(true);
                if (FocusBackwardButtonWithoutLandmark) InputScreen.FocusMoveBackwardButton(true);
            }
        }

        /// <summary>
        /// Virtual so subclasses can change what happens on entry; the base focuses the preferred
        /// action button.
        /// </summary>
        protected virtual void OnLandmarkEnter()
        {
            FocusButton(true);
        }

        protected virtual void OnLandmarkExit()
        {
            FocusButton(false);
        }

        /// <summary>
        /// Focuses or unfocuses the button for the preferred slot. Slot values other than the three
        /// handled here do nothing.
        /// </summary>
        private void FocusButton(bool isFocus)
        {
            switch (_prefferedSlot)
            {
                case BattleActionSlot.SlotAttack:
                    InputScreen.FocusAttackButton(isFocus);
                    break;
                case BattleActionSlot.SlotFeint:
                    InputScreen.FocusSpecialButton(isFocus);
                    break;
                case BattleActionSlot.SlotParry:
                    InputScreen.FocusParryButton(isFocus);
                    break;
            }
        }
    }
}
