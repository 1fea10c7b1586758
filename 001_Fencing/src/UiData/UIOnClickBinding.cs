/*
 * Runs the bound command each time the Button on this object is clicked. Awake adds the listener;
 * when no Button is present it logs an error and stays inert. OnDestroy removes the listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
    [AddComponentMenu("NData/OnClick Binding")]
    [Serializable]
    public class UIOnClickBinding : UICommandBinding
    {
        private Button button;

        public override void Awake()
        {
            base.Awake();
            button = GetComponent<Button>();
            if (button == null)
            {
                Debug.LogError(name + ": UIOnClickBinding requires Button component");
                return;
            }
            button.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            // The button is null when Awake found no Button, so there is nothing to remove.
            if (button != null)
            {
                button.onClick.RemoveListener(OnClick);
            }
        }

        private void OnClick()
        {
            if (_command == null)
            {
                return;
            }

            _command.DynamicInvoke();
        }
    }
}
