using DarkTonic.MasterAudio;
using PestelLib.Replay;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The container's singleton for the replay's camera. While a replay plays it shows the
    /// ReplayScreen, which lets the player skip it. StopSoundsOnReplay silences what the
    /// replay plays again: the fighters' sounds, on the Character bus.
    /// </summary>
    public class ReplayCameraController : MonoBehaviour
    {
        [Dependency]
        private ReplayManager _replayManager;

        [Dependency]
        private Gui _gui;

        private bool _isReplaying;

        public static void StopSoundsOnReplay()
        {
            MasterAudio.StopBus("Character");
        }

        private void Update()
        {
            if (_replayManager.IsPlaying != _isReplaying)
            {
                _isReplaying = _replayManager.IsPlaying;
                if (_isReplaying)
                {
                    _gui.Show<ReplayScreen>(GuiScreenType.Mode);
                }
                else
                {
                    _gui.Hide<ReplayScreen>();
                }
            }
        }
    }
}
