using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The fight camera. Given a follow target it keeps the offset it had from the target when
    /// told to follow it, easing after it each frame; ResetFollowTarget leaves it where it is.
    /// </summary>
    public class DynamicCamera : MonoBehaviour
    {
        [SerializeField]
        private float _followSharpness = 5f;

        private Transform _target;
        private Vector3 _offset;

        public void SetFollowTarget(Transform target)
        {
            _target = target;
            _offset = transform.position - target.position;
        }

        public void ResetFollowTarget()
        {
            _target = null;
        }

        private void LateUpdate()
        {
            if (_target != null)
            {
                transform.position = Vector3.Lerp(transform.position, _target.position + _offset, _followSharpness * Time.deltaTime);
            }
        }
    }
}
