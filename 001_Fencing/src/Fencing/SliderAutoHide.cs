/*
 * Slides a RectTransform into view and back out with DOTween. Show tweens it to (0,0) over half a
 * second and restarts a three-second timer, after which it tweens back to (0,-60).
 * ExtendVisibleDuration calls Show again only once a show tween has completed. The _visible flag
 * is set in the tween completion callbacks, and the current tween is killed before each Show and
 * on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Fencing
{
    public class SliderAutoHide : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _rectTransform;

        private Vector2 _hiddenPosition = new Vector2(0, -60);
        private Vector2 _visiblePosition = new Vector2(0, 0);

        private Coroutine _hideCoroutine;
        private Tweener _tweener;
        private bool _visible;

        private void OnEnable()
        {
            // Each enable snaps the slider to hidden without a tween.
            _rectTransform.anchoredPosition = _hiddenPosition;
        }

        void OnDestroy()
        {
            KillTweener();
        }

        public void ExtendVisibleDuration()
        {
            if (_visible)
            {
                Show();
            }
        }

        public  void Show()
        {
            KillTweener();
            // _visible becomes true only on completion, so ExtendVisibleDuration does nothing
            // during the slide-in.
            _tweener = DOTween.To(GetCurrentSliderPosition, SetNewSliderPosition, _visiblePosition, 0.5f).OnComplete(() => _visible = true);
            if (_hideCoroutine != null)
            {
                StopCoroutine(_hideCoroutine);
            }
            // StartCoroutine needs an active object. When the object is inactive, the tween still
            // starts but no auto-hide is scheduled.
            if (gameObject.activeInHierarchy)
            {
                _hideCoroutine = StartCoroutine(Hide());
            }
        }

        void KillTweener()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
            }
        }

        IEnumerator Hide()
        {
            // WaitForSeconds uses scaled time, so the three seconds stretch or shrink with
            // Time.timeScale.
            yield return new WaitForSeconds(3);
            KillTweener();
            HideNow();
        }

        Vector2 GetCurrentSliderPosition()
        {
            return _rectTransform.anchoredPosition;
        }

        void SetNewSliderPosition(Vector2 pNewValue)
        {
            _rectTransform.anchoredPosition = pNewValue;
        }

        public void HideNow()
        {
            _tweener = DOTween.To(GetCurrentSliderPosition, SetNewSliderPosition, _hiddenPosition, 0.5f).OnComplete(() => _visible = false);
        }
    }
}
