using DarkTonic.MasterAudio;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The player's sound settings, kept in PlayerPrefs: the sound and music volumes (0 to 1) and
    /// whether hits make a sound. Music is the volume of the menu music group; the arena applies
    /// Sound to its buses itself.
    /// </summary>
    public class UIVolumeControl : MonoBehaviour
    {
        private const string SoundKey = "SoundVolume";
        private const string MusicKey = "MusicVolume";
        private const string HitSoundKey = "HitSound";
        private const string MusicGroup = "MainMenuAmbient";

        private void Awake()
        {
            MasterAudio.SetGroupVolume(MusicGroup, Music);
        }

        public float Sound
        {
            get { return PlayerPrefs.GetFloat(SoundKey, 1f); }
            set
            {
                PlayerPrefs.SetFloat(SoundKey, value);
                PlayerPrefs.Save();
            }
        }

        public float Music
        {
            get { return PlayerPrefs.GetFloat(MusicKey, 1f); }
            set
            {
                PlayerPrefs.SetFloat(MusicKey, value);
                PlayerPrefs.Save();
                MasterAudio.SetGroupVolume(MusicGroup, value);
            }
        }

        public bool HitSound
        {
            get { return PlayerPrefs.GetInt(HitSoundKey, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(HitSoundKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }
    }
}
