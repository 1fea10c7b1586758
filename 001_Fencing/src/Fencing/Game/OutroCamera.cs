using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The camera that circles the fighters after a fight: Play switches it on and starts its
    /// animation, Stop switches it off.
    /// </summary>
    public class OutroCamera : MonoBehaviour
    {
        public void Play()
        {
            gameObject.SetActive(true);
            var animation = GetComponent<Animation>();
            if (animation != null)
            {
                animation.Play();
            }
        }

        public void Stop()
        {
            gameObject.SetActive(false);
        }
    }
}
