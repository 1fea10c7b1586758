using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UiData
{
    #if PROTOBUF
	[ProtoBuf.ProtoContract]
	#endif
    public class UIInteractableBinding : UIBooleanBinding
    {
        private Selectable _selectable;
        private CanvasGroup _canvasGroup;

        public override void Awake()
        {
            base.Awake();
            _selectable = GetComponent<Selectable>();
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        protected override void ApplyNewValue(bool newValue)
        {
            if (_selectable != null)
            {
                _selectable.interactable = newValue;
            }

            if (_canvasGroup != null)
            {
                _canvasGroup.interactable = newValue;
            }
        }
    }
}
