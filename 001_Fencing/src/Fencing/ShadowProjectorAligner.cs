/*
 * Moves the injected shadow Projector under this object at start. The projector keeps its previous
 * local position and rotation unless overrides were stored first. The overrides are applied only
 * in SafeStart, so they must be set before it runs.
 */
using UnityEngine;
using UnityDI;

namespace Fencing
{
    public class ShadowProjectorAligner : InitableMonoBehaviour
    {
        [Dependency] private Projector _shadowProjector;

        private Vector3?  _overridePosition;
        private Quaternion?  _overrideRotation;

        protected override void SafeStart()
        {
            base.SafeStart();

            // These are read before SetParent, which by default keeps the world pose and so
            // changes the local values. Reassigning them afterwards puts the old local offsets
            // relative to this object.
            var defLocalPosition = _shadowProjector.transform.localPosition;
            var defLocalRotation = _shadowProjector.transform.localRotation;

            _shadowProjector.transform.SetParent(transform);
            _shadowProjector.transform.localPosition = _overridePosition.HasValue ? _overridePosition.Value : defLocalPosition;
            _shadowProjector.transform.localRotation = _overrideRotation.HasValue ? _overrideRotation.Value : defLocalRotation;
        }

        public void OverrideLocalPosition(Vector3 pos)
        {
            _overridePosition = pos;
        }

        public void OverrideLocalRotation(Quaternion rot)
        {
            _overrideRotation = rot;
        }
    }
}
