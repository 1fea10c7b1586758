using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Marks where a fighter stands when a round starts.
    /// </summary>
    public class ArenaStartPos : MonoBehaviour
    {
        [SerializeField]
        private ArenaStartPosSportsman _sportsman;

        public ArenaStartPosSportsman Sportsman
        {
            get { return _sportsman; }
        }

        public Transform Transform
        {
            get { return transform; }
        }
    }
}
