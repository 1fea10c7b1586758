/*
 * Applies one inspector alpha to the _Color of the material on every Image found on this object
 * and its children. In Start, each Image gets its own copy of its material, so changing alpha here
 * does not touch other objects that share the original. After that, Update pushes the alpha to
 * those copies only when the value differs from the one last applied.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
	public class RoundEffectAlpha : MonoBehaviour
	{
		private void Awake()
		{
			// Seeding _lastAlpha with the starting value keeps Update idle until alpha changes,
			// because Start already applies the starting value.
			this._lastAlpha = this._alpha;
		}

		private void Start()
		{
			Image[] componentsInChildren = base.GetComponentsInChildren<Image>();
			this._imagesMaterials = new Material[componentsInChildren.Length];
			for (int i = 0; i < this._imagesMaterials.Length; i++)
			{
				this._imagesMaterials[i] = new Material(componentsInChildren[i].material);
				componentsInChildren[i].material = this._imagesMaterials[i];
				// A material without _Color is skipped, and images after it still get the
				// alpha.
				if (!componentsInChildren[i].material.HasProperty("_Color"))
				{
					continue;
				}
				Color color = componentsInChildren[i].material.GetColor("_Color");
				color.a = this._alpha;
				componentsInChildren[i].material.SetColor("_Color", color);
			}
		}

		private void Update()
		{
			if (Mathf.Approximately(this._lastAlpha, this._alpha))
			{
				return;
			}
			this._lastAlpha = this._alpha;
			for (int i = 0; i < this._imagesMaterials.Length; i++)
			{
				Material material = this._imagesMaterials[i];
				if (!this._imagesMaterials[i].HasProperty("_Color"))
				{
					continue;
				}
				Color color = material.GetColor("_Color");
				color.a = this._alpha;
				material.SetColor("_Color", color);
			}
		}

		[SerializeField]
		private float _alpha = 1f;

		/// <summary>
		/// Images added after Start are not in this array and never receive later alpha changes.
		/// </summary>
		private Material[] _imagesMaterials;

		private float _lastAlpha;
	}
}
