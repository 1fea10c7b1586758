using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fencing
{
    /// <summary>
    /// The tier picker of the campaign screen: a slider with one stop per tier. It follows the
    /// selected tier (UpdateSelection); when the player lets go of it, OnBecameInactive reports the
    /// tier it rests on.
    /// </summary>
    public class PianoControl : MonoBehaviour, IPointerUpHandler
    {
        [SerializeField]
        private Slider _slider;

        private CampaignMMXContext _context;

        public event Action<int> OnBecameInactive = x => { };

        public void Init(CampaignMMXContext context)
        {
            _context = context;
        }

        public void SetEnabled(bool isEnabled)
        {
            _slider.interactable = isEnabled;
        }

        public void UpdateSelection()
        {
            _slider.minValue = 0;
            _slider.maxValue = Mathf.Max(_context.Tiers.Count - 1, 0);
            _slider.value = _context.SelectedTierIndex;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (_slider.interactable)
            {
                OnBecameInactive(Mathf.RoundToInt(_slider.value));
            }
        }
    }
}
