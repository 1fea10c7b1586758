/*
 * Colors a Graphic from the current value of a string property, found through the binding context
 * at Path, by looking that value up in a serialized string-to-color table. Bind subscribes to the
 * property's changes and applies a color once at once; Unbind detaches the handler.
 */
using UiData;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Graphic))]
public class UIColorToStringBinding : UIBinding {
    [SerializeField]
    private ColorToString[] _map;

    private Graphic _image;
    private Property<string> prop;

    protected override void Bind()
    {
        base.Bind();

        _image = GetComponent<Graphic>();

        var context = GetContext(Path);
        if (context != null)
        {
            prop = context.FindProperty<string>(Path, this);
            if (prop != null)
            {
                prop.OnChange += OnChange;
            }
            // Applies the color right after binding; with no property found, OnChange returns
            // before touching the graphic.
            OnChange();
        }
    }

    protected override void Unbind()
    {
        base.Unbind();

        if (prop != null)
        {
            prop.OnChange -= OnChange;
            prop = null;
        }
    }

    protected override void OnChange()
    {
        base.OnChange();
        
        if (prop == null) return;

        // The first matching entry wins. If no entry matches, the color stays unchanged and a
        // warning is logged.
        for (int i = 0; i < _map.Length; i++)
        {
            if (_map[i].String == prop.GetValue())
            {
                _image.color = _map[i].Color;
                return;
            }
        }
      
        Debug.LogWarning("Color for string " + prop.GetValue() + " not found");
    }

    [System.Serializable]
    public class ColorToString
    {
        public string String;
        public Color Color;
    }
}
