using System;
using System.Collections;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The camera flight that opens a fight (found by its tag): Play runs its animation, raising
    /// OnStart, and OnEnd when the animation is over or when Skip cuts it short.
    /// </summary>
    public class IntroCamera : MonoBehaviour
    {
        private Coroutine _playing;

        public event Action OnStart = () => { };

        public event Action OnEnd = () => { };

        public void Play()
        {
            OnStart();
            _playing = StartCoroutine(PlayAnimation());
        }

        public void Skip()
        {
            if (_playing == null)
            {
                return;
            }
            StopCoroutine(_playing);
            var animation = GetComponent<Animation>();
            if (animation != null)
            {
                animation.Stop();
            }
            End();
        }

        private IEnumerator PlayAnimation()
        {
            var animation = GetComponent<Animation>();
            if (animation != null && animation.clip != null)
            {
                animation.Play();
                yield return new WaitForSeconds(animation.clip.length);
            }
            else
            {
                yield return null;
            }
            End();
        }

        private void End()
        {
            _playing = null;
            OnEnd();
        }
    }
}
