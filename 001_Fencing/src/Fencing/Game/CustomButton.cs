using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Fencing
{
    /// <summary>
    /// A button that reports both edges of a touch: OnPress when the pointer goes down on it,
    /// OnRelease when that pointer comes up. While the component is disabled it reports nothing.
    /// </summary>
    public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private bool _pressed;

        public UnityEvent OnPress { get; } = new UnityEvent();

        public UnityEvent OnRelease { get; } = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!enabled)
            {
                return;
            }
            _pressed = true;
            OnPress.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!_pressed)
            {
                return;
            }
            _pressed = false;
            OnRelease.Invoke();
        }

        private void OnDisable()
        {
            _pressed = false;
        }
    }
}
