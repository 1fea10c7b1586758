/*
 * Minigame outcome, reported through separate success and failure events.
 */
using System;

namespace Fencing
{
    public interface IMinigame
    {
        event Action OnSuccess;
        event Action OnFailed;
    }
}
