/*
 * Runs the bound command when the injected SwipeInput reports a swipe that points roughly along
 * _swipeDirection and is long enough. Start injects dependencies and subscribes, OnSwipe filters
 * each event, and OnDestroy unsubscribes. Swipes are ignored while this object is inactive in the
 * hierarchy or while the Gui reports a visible dialog.
 */
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using PestelLib.UI;

namespace Fencing
{
    public class UISwipeInput : UICommandBinding
    {
        [Dependency]
        private Gui _gui;        

        [Dependency]
        private UiData.SwipeInput _swipeInput;

        [SerializeField]
        private Vector2 _swipeDirection = new Vector2(1, 0);

        [SerializeField]
        private float _directionCompareCoeff = 0.5f;

        [SerializeField]
        private float _minDistance = 10f;

        public override void Start()
        {
            base.Start();
            // BuildUp fills the [Dependency] fields, and the subscription below reads _swipeInput,
            // so it has to come after this call.
            ContainerHolder.Container.BuildUp(this);
            _swipeInput.OnSwipe += OnSwipe;
        }

        private void OnSwipe(SwipeData swipeData)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (_gui.AnyVisibleDialog)
            {
                return;
            }
            // With unit vectors the dot product is the cosine of the angle between them. For the
            // default (1,0) and 0.5, a direction of (0.8,0.6) scores 0.8 and passes, while
            // (0.4,0.9) scores 0.4 and is rejected.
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
    }
}
