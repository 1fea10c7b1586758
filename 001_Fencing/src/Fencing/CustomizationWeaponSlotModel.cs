/*
 * Weapon slot of the customization UI. Reset creates the slot context and one
 * CustomizationWeaponModel per weapon def, marking the weapon module's active weapon as selected
 * and equipped. Update moves the selection when the active weapon changes. Dependencies come from
 * the container in the constructor.
 */
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityDI;
using S;

namespace Fencing
{
    public class CustomizationWeaponSlotModel : CustomizationSlotBaseModel
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private Definitions _definitionsComponent;

        public CustomizationWeaponSlotModel()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public override void Reset()
        {
            base.Reset();

            _viewModel = new CustomizationSlotContext(this)
            {
                Icon = "weapon",
                Part = CustomizationPart.CustomizationPartWeapon,
                HasStats = true
            };

            var equippedWeaponId = _sharedLogicCore.Context.WeaponModule.ActiveWeapon;
            
            // Every weapon def is added without filtering, so the loop index i equals the entry's
            // position in Parts and can be passed to SelectItem directly.
            for (int i = 0; i < _definitionsComponent.WeaponDefs.Count; i++)
            {
                var wpnDef = _definitionsComponent.WeaponDefs[i];
                var wpnItem = new CustomizationWeaponModel(wpnDef);
                PartModels.Add(wpnItem);
                _viewModel.Parts.Add(wpnItem.ViewModel);
                if (wpnDef.Id == equippedWeaponId)
                {
                    _viewModel.Parts.SelectItem(i);
                    _viewModel.Parts.SelectedItem.Equipped = true;
                }
            }
            _viewModel.Parts.GetItem(0).IsSpotted = true;
        }

        public override void Update()
        {
            base.Update();

            var equippedWeaponId = _sharedLogicCore.Context.WeaponModule.ActiveWeapon;

            // The selection changes only for an active weapon that is found in the list and not
            // yet selected; an id with no matching def leaves it as it is.
            var item = PartModels.Find(item1 => item1.ItemId == equippedWeaponId);
            if (item != null && _viewModel.Parts.SelectedItem != item.ViewModel)
            {
                _viewModel.Parts.SelectItem(_viewModel.Parts.IndexOf(item.ViewModel));
                _viewModel.Parts.SelectedItem.Equipped = true;
            }
        }
    }
}
