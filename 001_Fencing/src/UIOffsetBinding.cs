/*
 * Slides a RectTransform with a DOTween tween whenever the bound boolean changes. True moves
 * anchoredPosition to _offset. False moves it back to the position captured in Awake, or to zero
 * when _tweenToZero is set. Each change kills the running tween first, and OnDestroy kills it as
 * well, so no tween goes on writing to this transform.
 */
using UiData;
using UnityEngine;
using DG.Tweening;

public class UIOffsetBinding : UIBooleanBinding
{
    [SerializeField]
    private Vector2 _offset;

    [SerializeField]
    private float _duration;

    [SerializeField]
    private bool _tweenToZero;

    private RectTransform _rectTransform;
    private Tweener _tweener;
    private Vector2 _initialPosition;

    public override void Awake()
    {
        base.Awake();
        _rectTransform = GetComponent<RectTransform>();
        _initialPosition = _rectTransform.anchoredPosition;
    }

    private void OnDestroy()
    {
        TryKillTweener();
    }

    protected override void ApplyNewValue(bool newValue)
    {
        // Killing first keeps two tweens from writing anchoredPosition at once when the value
        // flips quickly.
        TryKillTweener();
        if (newValue)
        {
            // _offset is an absolute target, not added to the start. With an initial position of
            // (0,50) and _offset (100,0), true ends at (100,0) and false returns to (0,50).
            _tweener = DOTween.To(() => _rectTransform.anchoredPosition, x => _rectTransform.anchoredPosition = x, _offset, _duration);
        }
        else
        {
            if (_tweenToZero)
            {
                _tweener = DOTween.To(() => _rectTransform.anchoredPosition, x => _rectTransform.anchoredPosition = x, Vector2.zero, _duration);
            }
            else
            {
                _tweener = DOTween.To(() => _rectTransform.anchoredPosition, x => _rectTransform.anchoredPosition = x, _initialPosition, _duration);
            }
        }
    }

    private void TryKillTweener()
    {
        if (_tweener != null)
        {
            _tweener.Kill();
        }
    }
}
