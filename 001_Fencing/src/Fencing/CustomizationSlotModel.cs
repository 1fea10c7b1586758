/*
 * Customization slot for one body part. Reset lists the for-sale customization defs of that part
 * and the player's gender, selects and marks the one held in the part's saved state, and applies
 * it to the passed SportsmanCustomizationBase. Update reads the currently equipped item and colour
 * for the part from the customization module, reapplies them to the model, and moves the selection
 * when it has changed. Both methods need the dependencies injected in the constructor.
 */
using System;
using System.Linq;
using S;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using UnityDI;

namespace Fencing
{
    public class CustomizationSlotModel : CustomizationSlotBaseModel
    {
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private SharedLogicCore _sharedLogic;
        private CustomizationPart _part;
        private SportsmanCustomizationBase _customization;

        public CustomizationSlotModel(CustomizationPart part, SportsmanCustomizationBase customization)
        {
            ContainerHolder.Container.BuildUp(this);
            _part = part;
            _customization = customization;
        }

        public override void Reset()
        {
            base.Reset();

            var defs = _sharedLogic.Defs;
            var state = State;

            _viewModel = new CustomizationSlotContext(this)
                         {
                             Part = state.Part,
                             Icon = state.Part.ToString(),
                             HasBonus = true,
                             HasStats = true
                         };

            var saveState = state;
            // i increments only for defs that are added, so it stays equal to the entry's index in
            // Parts even when defs not for sale are skipped.
            var i = 0;
            foreach (var cl in defs.CustomizationDefs.Where(x => x.Part == saveState.Part && x.Gender == Gender))
            {
                if (!cl.IsForSale)
                    continue;

                var customizationPartModel = new CustomizationPartModel(cl);
                PartModels.Add(customizationPartModel);
                _viewModel.Parts.Add(customizationPartModel.ViewModel);
                if (state.Id == cl.Id)
                {
                    _viewModel.Parts.SelectItem(i);
                    _viewModel.Parts.SelectedItem.Equipped = true;
                    // The saved state's colour is applied along with the part, so the displayed
                    // model matches the selected entry.
                    _customization.SetCustomization(state.Part, state.Id, state.Color);
                }
                i++;
            }
            _viewModel.Parts.GetItem(0).IsSpotted = true;
        }

        public override void Update()
        {
            base.Update();

            var equippedItemId = _sharedLogic.Context.CustomizationModule.CustomizationByPart(Part);
            var customizationColor = _sharedLogic.Context.CustomizationModule.CustomizationColorByPart(Part);

            // Applied on every Update call, even when the selection has not changed.
            _customization.SetCustomization(Part, equippedItemId, customizationColor);

            var item = PartModels.Find(item1 => item1.ItemId == equippedItemId);
            if (item != null && _viewModel.Parts.SelectedItem != item.ViewModel)
            {
                _viewModel.Parts.SelectItem(_viewModel.Parts.IndexOf(item.ViewModel));
                _viewModel.Parts.SelectedItem.Equipped = true;
            }
        }

        /// <summary>
        /// Reads the cloned state list and takes the entry for this part; First throws if the
        /// module holds no state for it.
        /// </summary>
        private CustomizationPartState State { get { return _sharedLogic.Context.CustomizationModule.StateClone.First(x => x.Part == Part); } }
        /// <summary>
        /// Defs whose Gender differs from this value are left out of the slot in Reset.
        /// </summary>
        private PlayerChar Gender { get { return _sharedLogic.Context.Queries.Gender; } }
        public CustomizationPart Part { get { return _part; } }
    }
}
