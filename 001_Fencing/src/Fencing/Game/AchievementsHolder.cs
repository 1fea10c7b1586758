using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Reports achievement progress (in percent, 100 completes it) to the platform's achievements,
    /// when the player is signed in to them.
    /// </summary>
    public class AchievementsHolder : MonoBehaviour
    {
        public void ReportProgress(string achievementId, int progress)
        {
            if (!Social.localUser.authenticated)
            {
                return;
            }
            Social.ReportProgress(achievementId, progress, success => { });
        }
    }
}
