/*
 * Shared base for a customization slot. It holds the slot context that derived Reset methods
 * create and the list of item models behind its entries, and provides stepping, locker refresh and
 * disposal over them. Next and Prev stop at the ends of the list instead of wrapping.
 */
using System;
using System.Collections.Generic;

namespace Fencing
{
    public class CustomizationSlotBaseModel : IDisposable
    {
        protected CustomizationSlotContext _viewModel;
        public List<CustomizationItemBaseModel> PartModels = new List<CustomizationItemBaseModel>();

        public CustomizationSlotBaseModel()
        {
        }

        public virtual void Reset()
        {
        }
        public virtual void Update()
        {
        }

        /// <summary>
        /// Null until a derived Reset assigns it, so Next and Prev must not be called before Reset.
        /// </summary>
        public CustomizationSlotContext ViewModel { get { return _viewModel; } }

        [BindableMethod]
        public void Next()
        {
            if (_viewModel.Parts.LastItemSelected)
                return;

            _viewModel.Parts.SelectItem(_viewModel.Parts.SelectedIndex + 1);
        }

        [BindableMethod]
        public void Prev()
        {
            if (_viewModel.Parts.FirstItemSelected)
                return;

            _viewModel.Parts.SelectItem(_viewModel.Parts.SelectedIndex - 1);
        }

        public void UpdateLockers()
        {
            foreach (var image in PartModels)
                image.UpdateLocker();
        }

        /// <summary>
        /// Disposes each item model so it drops its property-event subscription, then empties the
        /// list.
        /// </summary>
        public void Dispose()
        {
            foreach (var customizationItemBaseModel in PartModels)
            {
                customizationItemBaseModel.Dispose();
            }
            PartModels.Clear();
        }
    }
}
