using Fencing;
using UiData;
using UnityEngine;
using UnityEngine.EventSystems;

#if PROTOBUF
[ProtoBuf.ProtoContract]
#endif
public class UICustomButtonInteractableBinding : UIBooleanBinding
{
    private CustomButton _selectable;

    public override void Awake()
    {
        base.Awake();
        _selectable = GetComponent<CustomButton>();
    }

    protected override void ApplyNewValue(bool newValue)
    {
        if (_selectable != null)
        {
            _selectable.enabled = newValue;
        }
    }
}
