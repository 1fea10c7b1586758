/*
 * Scatters the children of a RectTransform over random, distinct grid cells sized by the first
 * child and centred on the parent's origin; Realign can be run from the component's context menu.
 */
namespace Fencing
{
	using System.Collections.Generic;

	using UnityEngine;

	public class RandomAligner : MonoBehaviour
	{
		[ContextMenu("Realign")]
		public void Realign()
		{
			var rootRect = this.GetComponent<RectTransform>().rect;

			if (this.transform.childCount == 0)
			{
				return;
			}

			var childRect = this.transform.GetChild(0).GetComponent<RectTransform>().rect;

			// These are half the cell counts per axis. The integer Random.Range excludes its max,
			// so a 400-wide parent and a 100-wide child give columns 2 and x offsets of -200,
			// -100, 0 or 100.
			var columns = Mathf.RoundToInt(rootRect.width / childRect.width) / 2;
			var rows = Mathf.RoundToInt(rootRect.height / childRect.height) / 2;

			List<Vector3> positions = new List<Vector3>();

			for (int i = 0; i < this.transform.childCount; i++)
			{
				var child = this.transform.GetChild(i);

				Vector3 pos;
				do
				{
					pos = new Vector3(Mathf.RoundToInt(Random.Range(-columns, columns) * childRect.width),
									  Mathf.RoundToInt(Random.Range(-rows, rows) * childRect.height),
									  0f);
				} while (positions.Contains(pos));

				positions.Add(pos);

				child.localPosition = pos;
			}
		}
	}
}
