/*
 * Scroll button that shows an active or an inactive image, depending on how far the target content
 * is from the end it scrolls toward. When upper is set, it is active while the target's y exceeds
 * 10. Otherwise it is active while the distance left to the bottom exceeds 10. A click while
 * inactive is ignored. An active click kills any running tween and starts a 0.5 s move of one
 * frame height.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fencing
{
	public class ScrollerButton : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
	{
		private void Update()
		{
			if (this.upper)
			{
				if (this.target.anchoredPosition.y > 10.0)
				{
					this.active.enabled = true;
					this.inactive.enabled = false;
					return;
				}
				this.active.enabled = false;
				this.inactive.enabled = true;
				return;
			}
			else
			{
				// The largest offset is the content height minus the frame height. With 1000 and
				// 400 that is 600, so at y 595 the remaining 5 is not over 10 and the button turns
				// inactive.
				float num = this.target.rect.height - this.frame.rect.height;
				if ((double)(num - this.target.anchoredPosition.y) > 10.0)
				{
					this.active.enabled = true;
					this.inactive.enabled = false;
					return;
				}
				this.active.enabled = false;
				this.inactive.enabled = true;
				return;
			}
		}

		private void OnDestroy()
		{
			this.DestroyTweener();
		}

		private void DestroyTweener()
		{
			if (this._tweener != null)
			{
				this._tweener.Kill(false);
				this._tweener = null;
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!this.active.enabled)
			{
				return;
			}
			// For upper the shift is negative, so y goes down by one frame height. The end point
			// is taken from the current position, so a click during a tween moves from wherever
			// the content is at that moment.
			float y = this.upper ? (-this.frame.rect.height) : this.frame.rect.height;
			this.DestroyTweener();
			this._tweener = DOTween.To(() => this.target.anchoredPosition, delegate(Vector2 x)
			{
				this.target.anchoredPosition = x;
			}, new Vector2(this.target.anchoredPosition.x, this.target.anchoredPosition.y + y), 0.5f);
		}

		[SerializeField]
		private RectTransform target;

		[SerializeField]
		private RectTransform frame;

		[SerializeField]
		private Image active;

		[SerializeField]
		private Image inactive;

		[SerializeField]
		private bool upper = true;

		private DG.Tweening.Tweener _tweener;
	}
}
