/*
 * Hides a GUI screen and then navigates, either back or to a chosen screen type, once the hide has
 * finished. GoBack and SwitchToScreen record the target, disable input and start either the "Hide"
 * animation or a fade. The animation event or the fade's completion callback then sets a shared
 * flag. Update polls that flag each frame, clears it and calls the Gui.
 */
using PestelLib.UI;
using System;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    public class AnimatedGuiScreen : MonoBehaviour
    {
        [Dependency] protected Animator _animator;
        [Dependency] protected Gui _Gui;
        [Dependency] protected CanvasGroup _canvasGroup;
        [Dependency] private FadeEffect _fadeEffect;
        protected bool _hideAnimationCompleted = false;

        private Type _nextScreenType = null;

        protected virtual void Start()
        {
            // Fills the [Dependency] fields from the container. They stay null until this runs, so
            // any override of Start must call base.Start.
            ContainerHolder.Container.BuildUp(this);
        }

        protected virtual void Update()
        {
            if (_hideAnimationCompleted)
            {
                _hideAnimationCompleted = false;

                // A null target means the hide came from GoBack rather than SwitchToScreen, so the
                // Gui returns to the previous screen.
                if (_nextScreenType == null)
                {
                    _Gui.GoBack();
                }
                else
                {
                    _Gui.Show(_nextScreenType, GuiScreenType.Menu, false);
                }

                _nextScreenType = null;
            }
        }

        protected void GoBack(bool useFade, float timeToFade)
        {
            PerformHide(useFade, timeToFade);
        }

        protected void SwitchToScreen<T>(bool useFade = false, float timeToFade = 0.1f)
        {
            _nextScreenType = typeof(T);
            PerformHide(useFade, timeToFade);
        }


        //OnCompleteHideAnimation called from the "Hide" animation of the GUI
        public void OnCompleteHideAnimation()
        {
            _hideAnimationCompleted = true;
        }

        private void OnFadeComplete()
        {
            // Unsubscribing first makes the handler run once per hide instead of piling up across
            // repeated fades.
            _fadeEffect.OnFadeComplete -= OnFadeComplete;
            _hideAnimationCompleted = true;
            _fadeEffect.FadeOut(0.5f, false);
        }

        private void PerformHide(bool useFade = false, float timeToFade = 0.1f)
        {
            if (_canvasGroup != null)
            {
                _canvasGroup.interactable = false;
            }

            if (useFade == true)
            {
                _fadeEffect.OnFadeComplete += OnFadeComplete;
                _fadeEffect.FadeIn(timeToFade, false);
            }
            else
            {
                // Switches layer 0 to the start of the "Hide" state with no blend. The fade path
                // never plays this animation.
                _animator.CrossFade("Hide", 0, 0, 0);
            }
        }
    }
}
