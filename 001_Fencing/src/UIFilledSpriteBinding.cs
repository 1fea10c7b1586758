using Fencing;
using UiData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#if PROTOBUF
[ProtoBuf.ProtoContract]
#endif
public class UIFilledSpriteBinding : UiPollingCustomBoundsNumericBinding
{
    private Image _target;

    public override void Awake()
    {
        base.Awake();

        _target = GetComponent<Image>();

        if (_target.type != Image.Type.Filled)
        {
            UnityEngine.Debug.LogError("UIFilledSpriteBinding must be used with filled sprites");
        }
    }

    protected override double GetValue()
    {
        if (_target == null)
        {
            return 0;
        }

        return _target.fillAmount;
    }

    protected override void SetValue(double val)
    {
        if (_target == null)
        {
            return;
        }

        _target.fillAmount = (float)val;
    }
}
