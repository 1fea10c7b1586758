/*
 * Changes how the base movement takes forward and backward input. A press sets its flag at once. A
 * release is delayed 0.075 s by a coroutine, and a new press during that delay cancels the pending
 * release. A brief drop in input, such as a quick release and re-press, therefore never clears the
 * flag.
 */
using System.Collections;
using PestelLib.Log;
using UnityEngine;

namespace Fencing
{
    public class PlayerMovement : SportsmanMovement
    {
        private Coroutine _releaseForward;
        private Coroutine _releaseBackward;

        protected override void ProcessInputForward(bool pressed)
        {
            // Stopping the pending release first lets a press at t=0.05 s after a release at t=0
            // keep the flag true throughout. It also keeps two release coroutines from running at
            // once.
            if (_releaseForward != null)
            {
                StopCoroutine(_releaseForward);
                _releaseForward = null;
            }

            if (pressed)
            {
                _forwardPressed = true;
                UpdateMovementState();
            }
            else
            {
                _releaseForward = this.StartCoroutine(ReleaseForward());
            }
        }

        protected override void ProcessInputBackward(bool pressed)
        {
            if (_releaseBackward != null)
            {
                StopCoroutine(_releaseBackward);
                _releaseBackward = null;
            }

            if (pressed)
            {
                _backwardPressed = true;
                UpdateMovementState();
            }
            else
            {
                _releaseBackward = this.StartCoroutine(ReleaseBackward());
            }
        }

        private IEnumerator ReleaseForward()
        {
            // Once the delay has passed uninterrupted, the flag clears and the movement state is
            // recomputed.
            yield return new WaitForSeconds(0.075f);
            _forwardPressed = false;
            UpdateMovementState();
        }

        private IEnumerator ReleaseBackward()
        {
            yield return new WaitForSeconds(0.075f);
            _backwardPressed = false;
            UpdateMovementState();
        }
    }
}
