/*
 * Shows or hides this GameObject from a bound boolean through UIUtils.SetVisible, then calls
 * CheckListItem. Visible reports activeSelf.
 */
using System;
using UnityEngine;

namespace UiData
{    
    [AddComponentMenu("NData/Visibility Binding")]
    [Serializable]
    public class UIVisibilityBinding : UIBooleanBinding
    {
        public bool Visible
        {
            get { return gameObject.activeSelf; }
        }

        protected override void ApplyNewValue(bool newValue)
        {
            // Unity's overloaded null check is true once the object is destroyed, so a late value
            // only logs a warning.
            if (gameObject == null)
            {
                Debug.LogWarning("Object destroyed!");
                return;
            }
            UIUtils.SetVisible(gameObject, newValue);

            CheckListItem();
        }
    }
}
