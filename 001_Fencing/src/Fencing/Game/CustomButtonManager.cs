using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The container's singleton for the custom buttons (TaskInitDependencyInjection registers it);
    /// the client's code asks nothing of it.
    /// </summary>
    public class CustomButtonManager : MonoBehaviour
    {
    }
}
