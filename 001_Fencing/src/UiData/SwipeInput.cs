using System;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// One swipe: where the press began (screen position), the unit direction from there to the
    /// release, and the distance in pixels.
    /// </summary>
    public class SwipeData
    {
        public SwipeData(Vector2 startPos, Vector2 direction, float dist)
        {
            StartPos = startPos;
            Direction = direction;
            Dist = dist;
        }

        public Vector2 StartPos { get; private set; }

        public Vector2 Direction { get; private set; }

        public float Dist { get; private set; }
    }

    /// <summary>
    /// Reports every press and release of the pointer (mouse, or a touch that drives it) as a
    /// swipe; listeners judge direction and distance themselves.
    /// </summary>
    public class SwipeInput : MonoBehaviour
    {
        public event Action<SwipeData> OnSwipe;

        private bool _pressed;

        private Vector2 _startPos;

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _pressed = true;
                _startPos = Input.mousePosition;
            }
            else if (_pressed && Input.GetMouseButtonUp(0))
            {
                _pressed = false;
                var delta = (Vector2)Input.mousePosition - _startPos;
                if (OnSwipe != null)
                {
                    OnSwipe(new SwipeData(_startPos, delta.normalized, delta.magnitude));
                }
            }
        }

        /// <summary>
        /// Forgets a press in progress, so its release makes no swipe.
        /// </summary>
        public void Reset()
        {
            _pressed = false;
        }
    }
}
