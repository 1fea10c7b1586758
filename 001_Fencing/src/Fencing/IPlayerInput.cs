/*
 * Input events: a chosen action slot, forward and backward events that each carry a bool, and a
 * movement reset.
 */
using System;

namespace Fencing
{
    public interface IPlayerInput
    {
        event Action<S.BattleActionSlot> ActionSelected;

        event Action<bool> OnBackwardPressed;

        event Action<bool> OnForwardPressed;

        event Action OnResetMovement;
    }
}
