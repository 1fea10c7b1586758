using System;
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
#if PROTOBUF
[ProtoBuf.ProtoContract]
#endif
    [Serializable]
    [AddComponentMenu("NData/Boolean color Binding")]
    public class UIColorBoolBinding : UIBinding
    {
        private enum Mode
        {
            UseBothColors,
            DefaultOnTrue,
            DefaultOnFalse
        }

#if PROTOBUF
[ProtoBuf.ProtoMember(1)]

#endif
        [SerializeField]
        private Color _falseColor;

        [SerializeField]
        private Color _trueColor;

        [SerializeField]
        private Mode mode;

        private Graphic _widget;
        private Color _defaultColor;
        private Property<bool> _boolProperty;

        public override void Awake()
        {
            base.Awake();
            _widget = GetComponent<Graphic>();
            _defaultColor = _widget.color;
        }

        protected override void Bind()
        {
            var context = GetContext(Path);

            if (context == null)
            {
                Debug.LogWarning("UIColorBinding.UpdateBinding - context is null");
                return;
            }

            _boolProperty = context.FindProperty<bool>(Path, this);

            if (_boolProperty != null)
            {
                _boolProperty.OnChange += OnChange;
            }

            OnChange();
        }

        protected override void Unbind()
        {
            if (_boolProperty != null)
            {
                _boolProperty.OnChange -= OnChange;
                _boolProperty = null;
            }
        }


        protected override void OnChange()
        {
            if (_widget == null || _boolProperty == null)
            {
                return;
            }

            var state = _boolProperty.GetValue();

            switch (mode)
            {
                case Mode.UseBothColors:
                    _widget.color = state ? _trueColor : _falseColor;
                    break;
                case Mode.DefaultOnTrue:
                    _widget.color = state ? _defaultColor : _falseColor;
                    break;
                case Mode.DefaultOnFalse:
                    _widget.color = state ? _trueColor : _defaultColor;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
