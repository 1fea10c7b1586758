/*
 * Runs the bound command when the FencingToggle on this object is switched on; switching it off
 * does nothing. Awake subscribes to onValueChanged, or logs an error when there is no
 * FencingToggle. OnDestroy removes the listener.
 */
using System;
using Fencing;
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
    [AddComponentMenu("NData/OnValueChanged Binding")]
    [Serializable]
    public class UIOnValueChangedBinding : UICommandBinding
    {
        private FencingToggle _toggle;

        public override void Awake()
        {
            base.Awake();
            _toggle = GetComponent<FencingToggle>();
            if (_toggle == null)
            {
                Debug.LogError(name + ": UIOnValueChangedBinding requires FencingToggle component");
                return;
            }
            _toggle.onValueChanged.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            if (_toggle != null)
            {
                _toggle.onValueChanged.RemoveListener(OnClick);
            }
        }

        private void OnClick(bool active)
        {
            // active is the toggle's new state, so only a change to on fires the command.
            if (_command == null || !active)
            {
                return;
            }

            _command.DynamicInvoke();
        }
    }
}
