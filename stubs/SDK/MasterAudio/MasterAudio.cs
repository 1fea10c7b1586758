// Stand-in for the Master Audio SDK (DarkTonic.MasterAudio): the sound manager the client plays its sounds through.
// No sound is played here; group volumes keep the values set so they read back. (The client's own
// ICustomEventReceiver is in 001_Fencing/src/DarkTonic.)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        static readonly Dictionary<string, float> _groupVolumes = new Dictionary<string, float>();

        public static MasterAudio Instance
        {
            get { return FindObjectOfType<MasterAudio>(); }
        }

        public static void PlaySound(string sType, float volumePercentage = 1f)
        {
        }

        public static void PlaySound3DAtVector3(string sType, Vector3 sourcePosition)
        {
        }

        public static void PlaySoundAndForget(string sType)
        {
        }

        // No sound plays, so it is finished at once.
        public static IEnumerator PlaySoundAndWaitUntilFinished(string sType)
        {
            yield break;
        }

        public static void StopAllOfSound(string sType)
        {
        }

        // A group that was never set plays at full volume.
        public static float GetGroupVolume(string sType)
        {
            float volume;
            return _groupVolumes.TryGetValue(sType, out volume) ? volume : 1f;
        }

        public static void SetGroupVolume(string sType, float volumeLevel)
        {
            _groupVolumes[sType] = volumeLevel;
        }

        // The fade ends at once: the volume is set and the callback called.
        public static void FadeSoundGroupToVolume(string sType, float newVolume, float fadeTime, Action completionCallback = null)
        {
            SetGroupVolume(sType, newVolume);
            completionCallback?.Invoke();
        }

        public static void MuteGroup(string sType)
        {
        }

        public static void UnmuteGroup(string sType)
        {
        }

        public static void SetBusVolumeByName(string busName, float newVolume)
        {
        }

        public static void FadeBusToVolume(string busName, float newVolume, float fadeTime)
        {
        }

        public static void MuteBus(string busName)
        {
        }

        public static void UnmuteBus(string busName)
        {
        }

        public static void PauseBus(string busName)
        {
        }

        public static void UnpauseBus(string busName)
        {
        }

        public static void StopBus(string busName)
        {
        }
    }

    // A custom event group of the sound manager; the client's ICustomEventReceiver lists them.
    public class AudioEventGroup
    {
    }
}
