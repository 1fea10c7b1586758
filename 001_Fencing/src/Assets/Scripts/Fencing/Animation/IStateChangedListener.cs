/*
 * Callback pair that receives an animation tag when an animation is entered and when it is exited.
 */
namespace Assets.Scripts.Fencing.Animation
{
    public interface IStateChangedListener
    {
        void OnAnimationEnter(string animationTag);
        void OnAnimationExit(string animationTag);

    }
}
