/*
 * Runs the bound command when the sibling InputField finishes editing, unless the edit was
 * canceled, then reports it through UICommandEventDispatcher.
 */
using UiData;
using UnityEngine;
using UnityEngine.UI;

public class UIInputFieldSubmitBinding : UICommandBinding
{
    private InputField inputField;

    public override void Awake()
    {
        base.Awake();

        inputField = GetComponent<InputField>();

        if (inputField == null)
        {
            Debug.LogError(name + ": UIInputFieldSubmit requires InputField component");
            return;
        }

        inputField.onEndEdit.AddListener(OnClick);
    }

    private void OnDestroy()
    {
        if (inputField != null) inputField.onEndEdit.RemoveListener(OnClick);
    }

    private void OnClick(string result)
    {
        // _command stays null when Bind found no context or command.
        if (_command == null || inputField.wasCanceled)
        {
            return;
        }

        _command.DynamicInvoke();

        UICommandEventDispatcher.Execute(this);
    }
}
