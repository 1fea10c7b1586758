/*
 * Runs the bound command on pointer down, first passing itself to
 * UICommandEventDispatcher.Execute. If the object has a Selectable that is not interactable,
 * presses are ignored. Without a Selectable, every press fires.
 */
using System;
using UiData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UiData
{
    [AddComponentMenu("NData/Pointer Down Binding")]
    [Serializable]
    public class UIPointerDownBinding : UICommandBinding, IPointerDownHandler
    {
        private Selectable _selectable;

        public override void Awake()
        {
            base.Awake();
            _selectable = GetComponent<Selectable>();
        }

        private void OnPointerAction()
        {
            if (_command == null)
            {
                return;
            }
            UICommandEventDispatcher.Execute(this);
            _command.DynamicInvoke();
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            if (_selectable != null && !_selectable.interactable)
            {
                return;
            }
            OnPointerAction();
        }
    }
}
