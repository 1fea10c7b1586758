/*
 * Restarts every assigned Animation from its first frame whenever this object is enabled, and
 * rewinds them all when it is disabled, so they never resume midway.
 */
using UnityEngine;

namespace Fencing
{
	public class LoadingScreenAnimator : MonoBehaviour
	{
		private void OnEnable()
		{
			foreach (Animation animation in this._animations)
			{
				animation.Rewind();
				animation.Play();
			}
		}

		private void OnDisable()
		{
			foreach (Animation animation in this._animations)
			{
				animation.Rewind();
			}
		}

		[SerializeField]
		private Animation[] _animations;
	}
}
