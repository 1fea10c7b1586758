/*
 * On every enable, resets the scale to one and starts an endless linear yoyo tween between 1 and 1
 * + _scale. For example, _scale 0.1 pulses between 1.0 and 1.1, taking _duration seconds each way.
 */
using DG.Tweening;
using UnityEngine;

namespace Fencing
{
	public class ScaleBounceTween : MonoBehaviour
	{
		private void OnEnable()
		{
			if (this._tween != null)
			{
				// Kills the previous tween so that re-enabling does not run two tweens on the same
				// scale.
				this._tween.Kill(false);
			}
			base.transform.localScale = Vector3.one;
			this._endSize = base.transform.localScale + base.transform.localScale * this._scale;
			this._tween = DOTween.To(() => base.transform.localScale, delegate(Vector3 x)
			{
				base.transform.localScale = x;
			}, this._endSize, this._duration).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}

		[SerializeField]
		private float _scale;

		[SerializeField]
		private float _duration;

		private Tween _tween;

		private Vector3 _endSize;
	}
}
