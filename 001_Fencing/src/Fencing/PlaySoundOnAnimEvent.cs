/*
 * Plays the configured MasterAudio sound whenever an animation event calls PlaySound.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Fencing
{
	public class PlaySoundOnAnimEvent : MonoBehaviour
	{
		[SerializeField]
		private string _soundName;

		public void PlaySound()
		{
			MasterAudio.PlaySound(_soundName);
		}
	}
}
