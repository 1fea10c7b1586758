/*
 * Animates a HUD button's press. The CustomButton's press and release events start DOTween tweens
 * that drive a 0-to-1 progress value, which scales the background image from 1 down to 0.5. Tweens
 * start only while the parent CanvasGroup is interactable. Disabling the button resets it to the
 * released state.
 */
using DG.Tweening;
using Fencing;
using UnityEngine;
using UnityEngine.UI;

public class UIHudButtonAnimation : MonoBehaviour
{
    [SerializeField]
    private Image _backgroudImage;

    [SerializeField]
    private Image _button;

    [SerializeField]
    private Color32 _color;

    private float _duration;
    private CustomButton _customButton;
    private Tweener _tweener;
    private CanvasGroup _parentCanvasGroup;

    /// <summary>
    /// Current press progress, from 0 when released to 1 when pressed. The tween getter reads it,
    /// so a new tween continues from where the killed one stopped.
    /// </summary>
    private float _a;

    private void Start()
    {
        _customButton = GetComponent<CustomButton>();
        _customButton.OnPress.AddListener(OnPress);
        _customButton.OnRelease.AddListener(OnRelease);

        _duration = 0.05f;
    }

    private void OnEnable()
    {
        _parentCanvasGroup = GetComponentInParent<CanvasGroup>();
    }

    private void KillTweener()
    {
        if (_tweener != null)
        {
            _tweener.Kill();
            _tweener = null;
        }
    }

    private void SetA(float a)
    {
        if (_backgroudImage != null)
        {
            // For example, a = 0.5 gives a scale of 0.75.
            float scale = Mathf.Lerp(1f, 0.5f, a);
            _backgroudImage.rectTransform.localScale = new Vector3(scale, scale, 1f);
        }

        _a = a;
    }

    private void OnPress()
    {
        if (_parentCanvasGroup != null && _parentCanvasGroup.interactable)
        {
            KillTweener();
            // Passing true to SetUpdate makes the tween ignore Time.timeScale.
            _tweener = DOTween
                .To(() => { return _a; }, SetA, 1f, _duration)
                .SetUpdate(UpdateType.Normal, true);
        }
    }

    private void OnRelease()
    {
        if (_parentCanvasGroup != null && _parentCanvasGroup.interactable)
        {
            KillTweener();
            _tweener = DOTween
                .To(() => { return _a; }, SetA, 0f, _duration)
                .SetUpdate(UpdateType.Normal, true);
        }
    }

    private void OnDestroy()
    {
        KillTweener();

        if (_customButton != null)
        {
            _customButton.OnPress.RemoveAllListeners();
            _customButton.OnRelease.RemoveAllListeners();
        }
    }

    private void OnDisable()
    {
        KillTweener();
        // Snaps back to the released scale so a re-enabled button does not look stuck pressed.
        SetA(0);
    }
}
