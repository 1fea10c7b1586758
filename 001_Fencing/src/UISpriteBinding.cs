/*
 * Shows, on the attached Image, the sprite whose name matches a bound string property. Bind
 * resolves the property at Path, subscribes to its changes and applies the current value at once;
 * Unbind unsubscribes. OnChange takes the first non-null entry in _sprites whose name equals the
 * value exactly.
 */
using System;
using UiData;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("NData/Sprite Binding")]
[Serializable]
[RequireComponent(typeof(Image))]
public class UISpriteBinding : UiData.UIBinding
{
    [SerializeField]
    private Sprite[] _sprites;

    private Image _image;
    private Property<string> _spriteNameProperty;

    protected override void Bind()
    {
        base.Bind();
        _image = GetComponent<Image>();

        var context = GetContext(Path);
        if (context != null)
        {
            _spriteNameProperty = context.FindProperty<string>(Path, this);
            if (_spriteNameProperty != null)
            {
                _spriteNameProperty.OnChange += OnChange;
            }


            // Applies the current value immediately instead of waiting for the first change.
            OnChange();
        }
    }

    protected override void Unbind()
    {
        base.Unbind();
        if (_spriteNameProperty != null)
        {
            _spriteNameProperty.OnChange -= OnChange;
            _spriteNameProperty = null;
        }
    }

    protected override void OnChange()
    {
        base.OnChange();
        // A null or empty name, or a name that matches no sprite, leaves the Image's current
        // sprite in place.
        if (_spriteNameProperty == null || string.IsNullOrEmpty(_spriteNameProperty.GetValue()))
        {
            return;
        }

        for (int i = 0; i < _sprites.Length; i++)
        {
            if (_sprites[i] == null)
            {
                continue;
            }
            if (_sprites[i].name == _spriteNameProperty.GetValue())
            {
                _image.sprite = _sprites[i];
                break;
            }
        }

    }
}
