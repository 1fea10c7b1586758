using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The PvP tournament's standing, shown when a tournament fight is over.
    /// Its content is the screen's prefab; the client's code only shows it.
    /// </summary>
    public class PvpTournamentScreen : MonoBehaviour
    {
    }
}
