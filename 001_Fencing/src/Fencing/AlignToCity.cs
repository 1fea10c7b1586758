/*
 * Keeps a UI element aligned to one slot of whichever city the city grid shows, and picks the slot
 * again on each city change and on re-enable.
 */
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class AlignToCity : AlignToWorldObject
    {
        [SerializeField]
        private int _index;
        
        [Dependency]
        private CityGrid _cityGrid;

        protected override void SafeStart()
        {
            base.SafeStart();
            // Dependencies are injected only here, so _cityGrid stays null until start and the
            // OnEnable and OnDestroy guards do nothing before that.
            ContainerHolder.Container.BuildUp(this);
            _cityGrid.OnChangeCity += OnChangeCity;
            OnChangeCity(_cityGrid.CurrentCity);
        }

        private void OnDestroy()
        {
            if (_cityGrid != null)
            {
                _cityGrid.OnChangeCity -= OnChangeCity;
            }
        }

        private void OnEnable()
        {
            if (_cityGrid != null)
            {
                OnChangeCity(_cityGrid.CurrentCity);
            }
        }

        private void OnChangeCity(Transform transform)
        {
            if (transform == null)
                return;
            
            var slots = transform.GetComponent<CityGridSlots>();

            if (slots != null)
            {
                // The index wraps over the slots: with _index 5 and three slots, slot 2 is used.
                // At least one slot is required.
                Target = slots.Slots[_index % slots.Slots.Count];
            }
            else
            {
                Target = null;
            }
        }

        protected override Camera Camera => _cityGrid.CamAnim.GetComponent<Camera>();
    }
}
