using DG.Tweening;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The tutorial's pointers at the screen: HighlightMessageBox makes a message box's panel pulse
    /// once so that the player sees that another hint has come.
    /// </summary>
    public static class TutorialScreen
    {
        private const float PulseScale = 1.05f;
        private const float PulseTime = 0.15f;

        public static void HighlightMessageBox(RectTransform panel)
        {
            var scale = panel.localScale;
            panel.DOScale(scale * PulseScale, PulseTime).SetLoops(2, LoopType.Yoyo).SetUpdate(true);
        }
    }
}
