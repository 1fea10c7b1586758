using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Keeps a screen element over a world object: each frame the element moves to the point where
    /// the camera sees the target. The camera is OverrideCamera when one is given, else the main
    /// camera; subclasses may name their own.
    /// </summary>
    public class AlignToWorldObject : InitableMonoBehaviour
    {
        public Transform Target { get; set; }

        public Camera OverrideCamera { get; set; }

        protected virtual Camera Camera
        {
            get { return OverrideCamera != null ? OverrideCamera : Camera.main; }
        }

        public void SetTarget(Transform target)
        {
            Target = target;
        }

        public override void SafeUpdate()
        {
            var camera = Camera;
            if (Target != null && camera != null)
            {
                transform.position = camera.WorldToScreenPoint(Target.position);
            }
        }
    }
}
