/*
 * Wraps a banner definition as a customization item whose view model shows the banner's perk name
 * and description. Activating it sends a set-banner command and passes TryUpdateLockers as that
 * command's callback, which then reacts according to the banner's perk type.
 */
using PestelLib.UI;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using S;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class CustomizationBannerModel : CustomizationItemBaseModel
    {
        private BannerDef _def;
        
        public CustomizationBannerModel(BannerDef def) : base(def)
        {
            _def = def;

            ViewModel.PerkName = def.PerkName;
            ViewModel.PerkDescription = def.PerkDesc;
            ViewModel.HasPerk = true;
            // The perk description is shown only when the perk coefficient is not approximately
            // zero, so a coefficient of 0.0001 still hides it.
            ViewModel.IsDescShown =  !Mathf.Approximately(def.PerkCoeff, 0);
        }
        
        [BindableMethod]
        public override void SetActive()
        {
            base.SetActive();
            
           _commandProcessor.ExecuteCommand(new CommandSetBanner {BannerId = _def.Id}, TryUpdateLockers);
        }

        /// <summary>
        /// GreatBanner perks refresh locker states on every customization slot, and PerkExtraEnergy
        /// perks send a command that resets the energy-spent timestamp; other perk types do nothing
        /// here.
        /// </summary>
        private void TryUpdateLockers()
        {
            if (_def.PerkType == PerkType.GreatBanner)
            {
                ContainerHolder.Container.Resolve<Gui>().Get<CustomizationScreen>().UpdateLockers();
            }

            if (_def.PerkType == PerkType.PerkExtraEnergy)
            {
                _commandProcessor.ExecuteCommand(new CommandResetEnergySpentTimestamp());
            }
        }
    }
}
