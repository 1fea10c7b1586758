using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Fencing
{
    /// <summary>
    /// A toggle of a FencingToggleGroup: a click asks the group to switch it on (the group decides
    /// which others go off); without a group a click flips it. onValueChanged reports every change.
    /// </summary>
    public class FencingToggle : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private FencingToggleGroup _group;

        private bool _isOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        private void OnEnable()
        {
            if (_group != null)
            {
                _group.RegisterToggle(this);
            }
        }

        private void OnDisable()
        {
            if (_group != null)
            {
                _group.UnregisterToggle(this);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_group != null)
            {
                _group.NotifyToggleOn(this);
            }
            else
            {
                isOn = !isOn;
            }
        }
    }
}
