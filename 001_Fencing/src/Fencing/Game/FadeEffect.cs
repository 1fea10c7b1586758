using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    /// <summary>
    /// The full-screen black overlay of screen changes. FadeIn darkens the screen, FadeOut clears it;
    /// OnFadeComplete is raised when a fade ends. A new fade replaces one that is running. By
    /// default fades run on real time, so they end while the game is paused.
    /// </summary>
    public class FadeEffect : MonoBehaviour
    {
        private Image _overlay;
        private Tweener _tweener;

        public event Action OnFadeComplete = () => { };

        public bool IsFadeInActive { get; private set; }

        public bool IsFadeOutActive { get; private set; }

        private void Awake()
        {
            gameObject.AddComponent<Canvas>();
            _overlay = gameObject.AddComponent<Image>();
            _overlay.color = new Color(0f, 0f, 0f, 0f);
        }

        public void FadeIn(float duration = 0.5f, bool ignoreTimeScale = true)
        {
            Fade(1f, duration, ignoreTimeScale);
            IsFadeInActive = true;
        }

        public void FadeOut(float duration = 0.5f, bool ignoreTimeScale = true)
        {
            Fade(0f, duration, ignoreTimeScale);
            IsFadeOutActive = true;
        }

        private void Fade(float alpha, float duration, bool ignoreTimeScale)
        {
            if (_tweener != null)
            {
                _tweener.Kill();
            }
            IsFadeInActive = IsFadeOutActive = false;
            _tweener = _overlay.DOFade(alpha, duration).SetUpdate(ignoreTimeScale).OnComplete(() =>
            {
                _tweener = null;
                IsFadeInActive = IsFadeOutActive = false;
                OnFadeComplete();
            });
        }
    }
}
