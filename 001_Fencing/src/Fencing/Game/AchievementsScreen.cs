using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The list of the player's achievements, a tab of the profile.
    /// Its content is the screen's prefab; the client's code only shows it.
    /// </summary>
    public class AchievementsScreen : MonoBehaviour
    {
    }
}
