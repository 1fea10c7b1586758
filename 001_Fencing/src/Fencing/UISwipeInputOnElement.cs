/*
 * Runs the bound command only for a swipe that began on this UI element and points roughly along
 * _swipeDirection. OnPointerDown records where the press landed. OnSwipe is subscribed to the
 * injected SwipeInput in Start; it drops any swipe whose StartPos differs from that point, then
 * applies the same direction and distance test as UISwipeInput. OnDestroy removes the
 * subscription.
 */
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fencing
{
    public class UISwipeInputOnElement : UICommandBinding, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
    {
        [Dependency]
        private SwipeInput _swipeInput;

        private Vector2 _pointerDownPos;

        [SerializeField]
        private Vector2 _swipeDirection = new Vector2(1, 0);

        [SerializeField]
        private float _directionCompareCoeff = 0.5f;

        [SerializeField]
        private float _minDistance = 10f;

        public override void Start()
        {
            base.Start();
            ContainerHolder.Container.BuildUp(this);
            _swipeInput.OnSwipe += OnSwipe;
        }

        private void OnSwipe(SwipeData swipeData)
        {
            // A swipe that began elsewhere leaves an older recorded press position, so its
            // StartPos does not match and it is dropped.
            if (Vector2.Distance(swipeData.StartPos, _pointerDownPos) > float.Epsilon)
            {
                return;
            }

            if (Vector2.Dot(swipeData.Direction, _swipeDirection) > _directionCompareCoeff && swipeData.Dist > _minDistance)
            {
                if (_command == null)
                {
                    return;
                }

                _command.DynamicInvoke();
            }
        }

        private void OnDestroy()
        {
            // The field is null if the object is destroyed before Start has injected it.
            if (_swipeInput != null)
            {
                _swipeInput.OnSwipe -= OnSwipe;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _pointerDownPos = eventData.position;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
