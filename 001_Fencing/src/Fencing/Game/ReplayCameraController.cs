using DarkTonic.MasterAudio;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The container's singleton for the replay's camera. StopSoundsOnReplay silences what the
    /// replay plays again: the fighters' sounds, on the Character bus.
    /// </summary>
    public class ReplayCameraController : MonoBehaviour
    {
        public static void StopSoundsOnReplay()
        {
            MasterAudio.StopBus("Character");
        }
    }
}
