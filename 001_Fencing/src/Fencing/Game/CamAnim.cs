using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The slow floating of a menu camera around its place. Scale sets how much it floats: 0 keeps
    /// the camera still, 1 floats it by the full amplitude.
    /// </summary>
    public class CamAnim : MonoBehaviour
    {
        [SerializeField]
        private Vector3 _amplitude = new Vector3(0.05f, 0.03f, 0f);

        [SerializeField]
        private float _period = 6f;

        private Vector3 _restPosition;

        public float Scale { get; set; }

        private void Awake()
        {
            _restPosition = transform.localPosition;
        }

        private void LateUpdate()
        {
            var phase = (float)System.Math.Sin(Time.time * 2f * Mathf.PI / _period);
            transform.localPosition = _restPosition + _amplitude * (phase * Scale);
        }
    }
}
