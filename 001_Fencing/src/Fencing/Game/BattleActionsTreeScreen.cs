using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The tree of the battle actions, opened from the repertoire.
    /// Its content is the screen's prefab; the client's code only shows it.
    /// </summary>
    public class BattleActionsTreeScreen : MonoBehaviour
    {
    }
}
