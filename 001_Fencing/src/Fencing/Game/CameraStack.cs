using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cameras that show the game, one over the other: the last one pushed (by its
/// CameraStackNode) is the top camera, the one that renders; those under it are switched off
/// until it is taken off.
/// </summary>
public class CameraStack : MonoBehaviour
{
    private readonly List<Camera> _cameras = new List<Camera>();

    public Camera TopCamera
    {
        get { return _cameras.Count > 0 ? _cameras[_cameras.Count - 1] : null; }
    }

    public void Push(Camera camera)
    {
        _cameras.Remove(camera);
        if (TopCamera != null)
        {
            TopCamera.enabled = false;
        }
        _cameras.Add(camera);
        camera.enabled = true;
    }

    public void Remove(Camera camera)
    {
        _cameras.Remove(camera);
        if (TopCamera != null)
        {
            TopCamera.enabled = true;
        }
    }
}
