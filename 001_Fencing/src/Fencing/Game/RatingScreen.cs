using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The dialog that asks the player to rate the game.
    /// Its content is the screen's prefab; the client's code only shows it.
    /// </summary>
    public class RatingScreen : MonoBehaviour
    {
    }
}
