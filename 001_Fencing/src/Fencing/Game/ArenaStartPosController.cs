using System.Collections.Generic;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The arena's start positions (found by its tag): the ArenaStartPos markers under it that are
    /// active, one for the player and one for the opponent.
    /// </summary>
    public class ArenaStartPosController : MonoBehaviour
    {
        public Dictionary<ArenaStartPosSportsman, ArenaStartPos> GetActiveStartPoses()
        {
            var poses = new Dictionary<ArenaStartPosSportsman, ArenaStartPos>();
            foreach (var pos in GetComponentsInChildren<ArenaStartPos>())
            {
                poses[pos.Sportsman] = pos;
            }
            return poses;
        }

        public Transform GetPlayerStartPos()
        {
            return GetActiveStartPoses()[ArenaStartPosSportsman.Player].Transform;
        }

        public Transform GetOpponentStartPos()
        {
            return GetActiveStartPoses()[ArenaStartPosSportsman.Opponent].Transform;
        }
    }
}
