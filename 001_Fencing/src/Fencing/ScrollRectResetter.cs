/*
 * Each time the object is enabled, moves the required ScrollRect to the normalized positions set
 * in the inspector, where 0 is the left or bottom end and 1 the right or top end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollRectResetter : MonoBehaviour
	{
		private void Awake()
		{
			this._scrollRect = base.GetComponent<ScrollRect>();
		}

		private void OnEnable()
		{
			this._scrollRect.horizontalNormalizedPosition = this.DefaultHorizontalPosition;
			this._scrollRect.verticalNormalizedPosition = this.DefaultVerticalPosition;
		}

		[SerializeField]
		private float DefaultHorizontalPosition;

		[SerializeField]
		private float DefaultVerticalPosition;

		private ScrollRect _scrollRect;
	}
}
