using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The arena's track preset, found by its tag (TaskInitDependencyInjection registers it); the
    /// client's code asks nothing of it.
    /// </summary>
    public class ArenaTrackPreset : MonoBehaviour
    {
    }
}
