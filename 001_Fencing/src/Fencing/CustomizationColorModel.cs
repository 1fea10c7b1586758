/*
 * A selectable colour of one customization part, whose SetActive either commits the colour through
 * a command or only previews it on the injected "Player" customization.
 */
using S;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using UnityDI;

namespace Fencing
{
    public class CustomizationColorModel : CustomizationItemBaseModel
    {
        [Dependency("Player")] private SportsmanCustomizationBase _customization;
        private CustomizationDef _parentDef;

        public CustomizationColorModel(CustomizationDef parentDef, CustomizationColorDef def) : base(def)
        {
            ContainerHolder.Container.BuildUp(this);
            ViewModel.Color = def.Color;
            _parentDef = parentDef;
        }

        public override void SetActive()
        {
            base.SetActive();

            // The colour is committed only when its parent part is the one currently equipped for
            // that part slot and the colour's property is owned. Otherwise it is only applied to
            // the displayed model through SetCustomization, and no command is sent.
            var bIsEquipped = (_sharedLogicCore.Context.CustomizationModule.CustomizationByPart(_parentDef.Part) == _parentDef.Id);
            if (bIsEquipped && _sharedLogicCore.Context.PropertyModule.IsPropertyOwned(_item.PropertyId))
            {
                var changeAppearanceCommand = new CommandChangeCustomization { Id = _parentDef.Id, Part = _parentDef.Part, Color = _item.Id };
                _commandProcessor.ExecuteCommand(changeAppearanceCommand);
            }
            else
            {
                _customization.SetCustomization(_parentDef.Part, _parentDef.Id, _item.Id);
            }
        }
    }
}
