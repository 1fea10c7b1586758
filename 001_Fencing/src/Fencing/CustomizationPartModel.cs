/*
 * Customization entry for a wearable part. On construction it builds a colour entry for each
 * matching colour def, fills the bonus and set-revenue fields, and preselects a colour. SetActive
 * equips the part with the selected colour through CommandChangeCustomization. Buying the part's
 * property also commits the selected colour with CommandSetColor.
 */
using System;
using System.Linq;
using S;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;

namespace Fencing
{
    public class CustomizationPartModel : CustomizationItemBaseModel
    {
        CustomizationDef _custDef;
        public CustomizationPartModel(CustomizationDef def) : base(def)
        {
            _custDef = def;
            // Colours are matched by ItemId to this part's id. A part with none leaves Colors
            // empty, and SetActive then sends an empty colour.
            var colors = _sharedLogicCore.Defs.CustomizationColors.Where(x => x.ItemId == def.Id);
            foreach (var cl in colors)
            {
                var colModel = new CustomizationColorModel(def, cl);
                ViewModel.Colors.Add(colModel.ViewModel);
            }

            // First throws if no revenue def has the part's RevenueId, so every part def needs a
            // valid one.
            var setRevenueDef = _sharedLogicCore.Defs.Revenues.First(x => x.Id == def.RevenueId );
            ViewModel.FocusRecoverySpeedBonus = def.FocusRecoverySpeedBonus;
            ViewModel.FocusAmountBonus = def.FocusAmountBonus;
            // Stored scaled by 100, so a def value of 0.15 is shown as 15.
            ViewModel.RevenueSetBonus = def.RevenueSetBonus * 100;
            ViewModel.GroupId = def.GroupId;
            ViewModel.Icon = def.Icon;
            ViewModel.SetRevenue = new RevenueModel(setRevenueDef).ViewModel;
            ViewModel.SetRevenueAvailable = _sharedLogicCore.Context.CustomizationModule.IsRevenueAvailable(_custDef);
            ViewModel.IsWeapon = false;

            SelectColor(def);
        }

        protected override void OnBuyProperty(string s)
        {
            // The base call runs SetActive first, so the part is equipped with the selected colour
            // before that colour's own property is set below.
            base.OnBuyProperty(s);
            if (string.IsNullOrEmpty(s))
                return;

            if(s==_item.PropertyId && ViewModel.Colors.SelectedItem != null)
            {
                _commandProcessor.ExecuteCommand(new CommandSetColor
                {
                    ColorPropertyId = ViewModel.Colors.SelectedItem.Property.Id
                });
                ViewModel.Colors.SelectedItem.Property.Owned = true;
            }
        }

        /// <summary>
        /// Prefers the colour currently equipped for this part when the part itself is equipped.
        /// Otherwise, or when that colour is not in the list, it falls back to the first colour,
        /// and it selects nothing if there are none.
        /// </summary>
        void SelectColor(CustomizationDef def)
        {
            var customizationId = _sharedLogicCore.Context.CustomizationModule.CustomizationByPart(def.Part);
            if (customizationId != null && customizationId == def.Id)
            {
                var color = _sharedLogicCore.Context.CustomizationModule.CustomizationColorByPart(def.Part);
                for (var index = 0; index < ViewModel.Colors.Count; index++)
                {
                    var item = ViewModel.Colors.GetItem(index);
                    if (item.Id == color)
                    {
                        ViewModel.Colors.SelectItem(index);
                        return;
                    }
                }
            }
            if(ViewModel.Colors.Count>0)
                ViewModel.Colors.SelectItem(0);
        }

        [BindableMethod]
        public override void SetActive()
        {
            base.SetActive();

            var customizationColor = String.Empty;
            if (ViewModel.Colors.SelectedItem != null)
                customizationColor = ViewModel.Colors.SelectedItem.Id;

            var changeAppearanceCommand = new CommandChangeCustomization { Id = _custDef.Id, Part = _custDef.Part, Color = customizationColor }; 
            _commandProcessor.ExecuteCommand(changeAppearanceCommand);
        }
    }
}
