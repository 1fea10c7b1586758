using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The blade of a weapon model: from the weapon's origin along its forward axis for the blade's
    /// length. While the owner's damager checks it, it tests the blade against the opponent's hit
    /// boxes and keeps the first touch until Reset. A blade that may change shape (bend) is also
    /// tested along the path its tip moved since the last check.
    /// </summary>
    public class Saber : MonoBehaviour
    {
        [SerializeField]
        private float _length = 0.9f;

        private Vector3 _lastTip;
        private bool _hasLastTip;

        public bool IsShapeChangingAllowed { get; set; }

        public bool IsIntersection { get; private set; }

        public Vector3 IntersectionPoint { get; private set; }

        public RaycastHit HitInfo { get; private set; }

        public Vector3 StartPoint
        {
            get { return transform.position; }
        }

        public Vector3 EndPoint
        {
            get { return transform.position + transform.forward * _length; }
        }

        public Vector3 ColliderForward
        {
            get { return transform.forward; }
        }

        public void Reset()
        {
            IsIntersection = false;
            _hasLastTip = false;
        }

        public void CheckIntersection(float timestamp)
        {
            if (IsIntersection)
            {
                return;
            }

            var owner = GetComponentInParent<Sportsman>();
            if (owner == null || owner.Opponent == null)
            {
                return;
            }

            var hitBoxes = owner.Opponent.BodyConstructor.HitBoxes;
            var touched = Test(hitBoxes, StartPoint, EndPoint);
            if (!touched && IsShapeChangingAllowed && _hasLastTip)
            {
                Test(hitBoxes, _lastTip, EndPoint);
            }
            _lastTip = EndPoint;
            _hasLastTip = true;
        }

        private bool Test(Collider[] hitBoxes, Vector3 from, Vector3 to)
        {
            var length = Vector3.Distance(from, to);
            if (length <= 0f)
            {
                return false;
            }

            var ray = new Ray(from, to - from);
            for (var i = 0; i < hitBoxes.Length; i++)
            {
                RaycastHit hit;
                if (hitBoxes[i] != null && hitBoxes[i].enabled && hitBoxes[i].Raycast(ray, out hit, length))
                {
                    IsIntersection = true;
                    IntersectionPoint = hit.point;
                    HitInfo = hit;
                    return true;
                }
            }
            return false;
        }
    }
}
