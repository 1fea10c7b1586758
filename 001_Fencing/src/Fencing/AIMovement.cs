/*
 * Records each forward or backward input flag for the AI, then recomputes the movement state from
 * both flags.
 */
using UnityEngine;

namespace Fencing
{
	public class AIMovement : SportsmanMovement
	{
		protected override void ProcessInputForward(bool pressed)
		{
			_forwardPressed = pressed;
			UpdateMovementState();
		}

		protected override void ProcessInputBackward(bool pressed)
		{
			_backwardPressed = pressed;
			UpdateMovementState();
		}
	}
}
