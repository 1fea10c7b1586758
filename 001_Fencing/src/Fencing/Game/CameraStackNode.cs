using UnityDI;
using UnityEngine;

/// <summary>
/// Puts its object's camera on the CameraStack when it starts, if _activateOnStart is set; the
/// camera comes off the stack with the object.
/// </summary>
public class CameraStackNode : MonoBehaviour
{
    public bool _activateOnStart;

    private CameraStack _stack;

    private void Start()
    {
        if (!_activateOnStart)
        {
            return;
        }
        _stack = ContainerHolder.Container.Resolve<CameraStack>();
        _stack.Push(GetComponent<Camera>());
    }

    private void OnDestroy()
    {
        if (_stack != null)
        {
            _stack.Remove(GetComponent<Camera>());
        }
    }
}
