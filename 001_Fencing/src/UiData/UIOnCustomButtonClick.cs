/*
 * Runs the bound command when the CustomButton on this object raises OnPress. Awake subscribes, or
 * logs an error and does nothing more when there is no CustomButton. OnDestroy unsubscribes.
 */
using Fencing;
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
    public class UIOnCustomButtonClick : UICommandBinding
    {
        private CustomButton button;

        public override void Awake()
        {
            base.Awake();
            button = GetComponent<global::Fencing.CustomButton>();
            if (button == null)
            {
                Debug.LogError(name + ": UIOnClickBinding requires Button component");
                return;
            }
            button.OnPress.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            // The button is null when Awake found no CustomButton, so no listener was added.
            if (button != null)
            {
                button.OnPress.RemoveListener(OnClick);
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
