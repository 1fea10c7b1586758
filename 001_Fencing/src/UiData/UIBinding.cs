/*
 * Groups small UI binding helpers: a component that replays a named animation with a delay,
 * extension methods that classify binding directions, a binding over one path, and a boolean
 * binding that swaps between two local scales.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Plays the named clip at once and then replays it in a loop; each later pass waits _delay
    /// seconds plus the state's time as read when the wait begins.
    /// </summary>
    public class UIAnimationDelay : MonoBehaviour
    {
        public Animation Clip;
        private float _delay = 4;
        /// <summary>
        /// Never set back to true, so after a re-enable the first pass waits instead of playing at
        /// once.
        /// </summary>
        private bool initialPlay = true;

        [SerializeField]
        private string _animationName = "CupGlowEvent";

        System.Collections.IEnumerator Animate()
        { 
            while(true) 
            {
                if (initialPlay)
                {
                    initialPlay = false;
                }
                else
                {
                    yield return new WaitForSeconds(_delay + Clip[_animationName].time);
                }

                Rewind();
                Clip.Play();
            }
        }
        
        void OnEnable()
        {
            // Each enable rewinds and starts a fresh Animate loop.
            Rewind();
            StartCoroutine(Animate());
        }
        
        private void OnDestroy()
        {
            Rewind();
        }

        private void Rewind()
        {
            Clip.Rewind();
            Clip[_animationName].time = 0f;
            // Sample applies the rewound first-frame pose immediately, not on the next animation
            // update.
            Clip.Sample();
        }
    }
    
    public static class UIBindingDirectionExtensions
    {
        /// <summary>
        /// True when view changes must flow back to the model.
        /// </summary>
        public static bool NeedsViewTracking(this UIBindingDirection val)
        {
            return (val == UIBindingDirection.TwoWay) || (val == UIBindingDirection.ViewToModelOnly);
        }

        /// <summary>
        /// True when model changes must be pushed to the view.
        /// </summary>
        public static bool NeedsViewUpdate(this UIBindingDirection val)
        {
            return (val == UIBindingDirection.TwoWay) || (val == UIBindingDirection.ModelToViewOnly);
        }
    }
    
    [System.Serializable]
    public class UIBinding : UIBaseBinding
    {
        public string Path;
        
        public override IList<string> ReferencedPaths
        {
            get
            {
                // A new one-element list is built on each access.
                return new List<string>{ Path };
            }
        }
    }

    [Serializable]
    [AddComponentMenu("NData/Boolean scale switcher Binding")]
    public class UIBooleanScaleSwitcherBinding : UIBooleanBinding
    {
        [SerializeField]
        private Vector3 _defaultScale;
        
        [SerializeField]
        private Vector3 _switchedScale;
        
        protected override void ApplyNewValue(bool newValue)
        {
            // Unity's overloaded equality reports a destroyed object as null, so late value
            // changes are ignored with a warning.
            if (gameObject == null)
            {
                Debug.LogWarning("Object destroyed!");
                return;
            }
            transform.localScale = newValue ? _switchedScale : _defaultScale;
            CheckListItem();
        }
    }
}
