/*
 * Makes a CanvasGroup blink. On each enable, a private alpha restarts at 0.3 and tweens toward 1
 * in an endless linear yoyo, _speed seconds per leg. Update copies that alpha to the group every
 * frame.
 */
using DG.Tweening;
using UnityEngine;

namespace Fencing
{
	public class SliderBlink : MonoBehaviour
	{
		private void Start()
		{
			this._canvas = base.GetComponent<CanvasGroup>();
		}

		private void OnEnable()
		{
			this._alpha = 0.3f;
			if (this._tween != null)
			{
				this._tween.Kill(false);
			}
			this._tween = DOTween.To(() => this._alpha, delegate(float x)
			{
				this._alpha = x;
			}, 1f, this._speed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}

		private void Update()
		{
			// Needs a CanvasGroup on this object; without one, this line throws every frame.
			this._canvas.alpha = this._alpha;
		}

		[SerializeField]
		private float _speed;

		private Tween _tween;

		private CanvasGroup _canvas;

		private float _alpha = 0.3f;
	}
}
