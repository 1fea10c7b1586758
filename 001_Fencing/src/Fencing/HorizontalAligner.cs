/*
 * Every frame, in the editor as well as in play, lays out the direct RectTransform children edge
 * to edge in sibling order. Each child's x offset is its running start plus half its own width,
 * minus half this rect's width.
 */
using UnityEngine;

namespace Fencing
{
	[ExecuteInEditMode]
	public class HorizontalAligner : MonoBehaviour
	{
		public void Awake()
		{
			this._rectTransform = base.GetComponent<RectTransform>();
		}

		public void Update()
		{
			float num = 0f;
			for (int i = 0; i < base.transform.childCount; i++)
			{
				RectTransform rectTransform = base.transform.GetChild(i) as RectTransform;
				if (!(rectTransform == null))
				{
					// Example: with a parent 300 wide and children 100 and 50 wide, the x offsets
					// are 0+50−150 = −100 and 100+25−150 = −25.
					rectTransform.anchoredPosition = new Vector2(num + rectTransform.rect.width / 2f - this._rectTransform.rect.width / 2f, rectTransform.anchoredPosition.y);
					num += rectTransform.rect.width;
				}
			}
		}

		private RectTransform _rectTransform;
	}
}
