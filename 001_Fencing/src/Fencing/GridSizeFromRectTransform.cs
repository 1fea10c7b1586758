/*
 * In Start, sets the GridLayoutGroup's cell size to this object's own rect size. When
 * _setChildrenSize is on, which is the default, it also gives every direct child that size as its
 * sizeDelta.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
	public class GridSizeFromRectTransform : MonoBehaviour
	{
		private void Start()
		{
			GridLayoutGroup component = base.GetComponent<GridLayoutGroup>();
			RectTransform component2 = base.GetComponent<RectTransform>();
			component.cellSize = new Vector2(component2.rect.width, component2.rect.height);
			if (this._setChildrenSize)
			{
				for (int i = 0; i < base.transform.childCount; i++)
				{
					// The cast throws if a child has a plain Transform rather than a
					// RectTransform.
					RectTransform rectTransform = (RectTransform)base.transform.GetChild(i);
					rectTransform.sizeDelta = new Vector2(component2.rect.width, component2.rect.height);
				}
			}
		}

		[SerializeField]
		private bool _setChildrenSize = true;
	}
}
