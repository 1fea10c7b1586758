/*
 * Runs the bound command on pointer up, first passing itself to UICommandEventDispatcher.Execute.
 * Unlike the pointer-down binding, it checks no Selectable state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UiData
{
    [AddComponentMenu("NData/Pointer Up Binding")]
    [System.Serializable]
    public class UIPointerUpBinding : UICommandBinding, IPointerUpHandler
    {
        private void OnPointerAction()
        {
            if (_command == null)
            {
                return;
            }
            UICommandEventDispatcher.Execute(this);
            _command.DynamicInvoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnPointerAction();
        }
    }
}
