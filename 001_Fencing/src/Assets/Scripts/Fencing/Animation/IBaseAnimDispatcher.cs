/*
 * Declares three animation events, for hit start, attack completion and block completion; the
 * hit-start event carries a float.
 */
using System;
namespace Assets.Scripts.Fencing.Animation
{
    public interface IBaseAnimDispatcher
    {
        event Action<float> OnHitStart;
        event Action OnAttackComplete;
        event Action OnBlockComplete;
    }
}
