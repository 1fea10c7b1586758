/*
 * Builds the banner slot of the customization UI and keeps it in sync. Reset creates the slot
 * context and one CustomizationBannerModel per banner def, skipping country flags other than the
 * player's country, and marks the banner that the shared logic reports as equipped. Update later
 * moves the selection to whichever banner is equipped now. Both methods rely on the constructor
 * having injected the dependencies.
 */
using S;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityDI;

namespace Fencing
{
    public class CustomizationBannerSlotModel : CustomizationSlotBaseModel
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private DefinitionsComponent _definitionsComponent;

        public CustomizationBannerSlotModel()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public override void Reset()
        {
            base.Reset();

            _viewModel = new CustomizationSlotContext(this) { Icon = "banner", HasPerks = true };
            _viewModel.Part = CustomizationPart.CustomizationPartBanner;

            var countryTab = _sharedLogicCore.Context.Queries.Country;
            var equippedBannerId = _sharedLogicCore.Context.Queries.Banner;

            // index counts only banners that are actually added, so it matches positions in Parts:
            // with defs [foreign flag, own flag, plain banner] the own flag is 0 and the plain
            // banner is 1.
            var index = 0;
            foreach (var bannerDef in _definitionsComponent.Defs.Banners)
            {
                if (bannerDef.IsCountryFlag && bannerDef.Id != countryTab)
                    continue;

                var partModel = new CustomizationBannerModel(bannerDef);
                ViewModel.Parts.Add(partModel.ViewModel);
                PartModels.Add(partModel);

                if (bannerDef.Id == equippedBannerId)
                {
                    ViewModel.Parts.SelectItem(index);
                    partModel.ViewModel.Equipped = true;
                }

                index++;
            }

            // The first listed banner is always flagged as spotted, whatever the player's identity
            // data says.
            _viewModel.Parts.GetItem(0).IsSpotted = true;
        }

        public override void Update()
        {
            base.Update();

            var equippedBannerId = _sharedLogicCore.Context.Queries.Banner;

            // The selection only moves when the equipped banner is in the list and not already
            // selected, so repeated Update calls leave the view untouched.
            var item = PartModels.Find(item1 => item1.ItemId == equippedBannerId);
            if (item != null && _viewModel.Parts.SelectedItem != item.ViewModel)
            {
                _viewModel.Parts.SelectItem(_viewModel.Parts.IndexOf(item.ViewModel));
                _viewModel.Parts.SelectedItem.Equipped = true;
            }
        }
    }
}
