/*
 * Pulses an image's color to _color and back forever with an InOutSine ease. SetUpdate(true) runs
 * the tween on unscaled time, so it keeps moving while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIColorAnimation : MonoBehaviour
{
    [SerializeField] private Color32 _color;
    [SerializeField] private float _duration;
    [SerializeField] private Image _image;

    private Tweener _tweener;

    private void Start()
    {
       if (_tweener != null)
       {
           _tweener.Kill();
       }

       _tweener = _image.DOColor(_color, _duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetUpdate(true);
    }
}
