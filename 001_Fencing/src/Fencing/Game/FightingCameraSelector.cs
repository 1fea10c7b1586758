using System.Linq;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The arena's fight cameras (found by its tag): the camera in use is the first of them that is
    /// switched on; OutroCamera is the arena's camera for the end of the fight.
    /// </summary>
    public class FightingCameraSelector : MonoBehaviour
    {
        [SerializeField]
        private Camera[] _cameras;

        [SerializeField]
        private OutroCamera _outroCamera;

        public Camera UsedCamera
        {
            get { return _cameras.FirstOrDefault(x => x.gameObject.activeInHierarchy && x.enabled); }
        }

        public OutroCamera OutroCamera
        {
            get { return _outroCamera; }
        }
    }
}
