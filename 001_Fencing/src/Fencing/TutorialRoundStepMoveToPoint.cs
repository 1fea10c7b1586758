/*
 * Asks the player to walk to a marked point on the field. Activate shows a landmark at _distance
 * from the player, parented to _landmarkParent when one is set, and focuses the movement button on
 * the landmark's side. Entering the landmark plays a sound, detaches and hides it, and counts the
 * one repeat that completes the step. Dispose removes a landmark that is still shown and unfocuses
 * both movement buttons. Both actions and movement are restricted on activation.
 */
using S;
using UnityDI;
using UnityEngine;
using DarkTonic.MasterAudio;

namespace Fencing
{
    public class TutorialRoundStepMoveToPoint : TutorialRoundStepBase
    {
        private Landmark _landmark;
     
        float _distance;
        Transform _landmarkParent;
        

        public TutorialRoundStepMoveToPoint(TutorialRoundBase owner, int repeatsToComplete,
            BattleActionSlot[] allowedSlots, bool isMovementRestricted)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted)
        {
            // CurrentRepeats is incremented only once, on landmark entry, so any other count would
            // never be reached.
            if (repeatsToComplete != 1)
                Debug.LogError("Only one repeat for MoveToPoint step supported");
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_landmark != null)
            {
                _landmark.OnLandmarkEnter -= OnLandmarkReached;
                _landmark.Hide();
                _landmark = null;
            }

            if (InputScreen != null)
            {
                InputScreen.FocusMoveForwardButton(false);
                InputScreen.FocusMoveBackwardButton(false);
            }
        }

        public override void Activate()
        {
            base.Activate();
            
            var fieldCrosser = ContainerHolder.Container.Resolve<BattleEffectsController>();
            // SetupMovementPoint must be called before this; otherwise the distance is 0 and there
            // is no parent.
            _landmark = fieldCrosser.ShowLandmark(Player.transform, _distance, _landmarkParent);
            _landmark.OnLandmarkEnter += OnLandmarkReached;

            var direction = _landmark.GetTargetSide();
            // Focus is set once from the initial side; this step does not follow
            // OnTargetSideChanged.
            FocusMovementButtonByLandmark(direction);
        }

        public void SetupMovementPoint(float distance, Transform parent = null)
        {
            _landmarkParent = parent;
            _distance = distance;
        }

        private void OnLandmarkReached()
        {
            MasterAudio.PlaySound("UI_StartGame");

            // Detaches before counting the repeat, so the completion callback runs with no live
            // landmark and Dispose skips it.
            _landmark.OnLandmarkEnter -= OnLandmarkReached;
            _landmark.Hide();
            _landmark = null;
            CurrentRepeats++;
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }
    }
}
