/*
 * Customization entry for a weapon, which adds model id, crit and evasion chance, set bonus and
 * icon to the shared view model, and whose SetActive switches the active weapon with
 * CommandChangeWeapon.
 */
using S;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.SharedLogic.Modules;

namespace Fencing
{
    public class CustomizationWeaponModel : CustomizationItemBaseModel
    {
        public CustomizationWeaponModel(CustomizationItem def) : base(def)
        {
            // The def must actually be a WeaponDef; the cast throws InvalidCastException
            // otherwise.
            var wpnDef = (WeaponDef)def;
            ViewModel.ModelId = wpnDef.Model;
            ViewModel.WeaponCritChanceBonus = wpnDef.CritChance;
            ViewModel.WeaponEvasionChanceBonus = wpnDef.EvasionChance;
            // Scaled by 100 as for parts, so 0.1 becomes 10.
            ViewModel.RevenueSetBonus = wpnDef.RevenueSetBonus * 100;
            ViewModel.Icon = wpnDef.Icon;
            ViewModel.IsWeapon = true;
        }

        public override void SetActive()
        {
            base.SetActive();
            var changeAppearanceCommand = new CommandChangeWeapon { WeaponId = _item.Id };
            _commandProcessor.ExecuteCommand(changeAppearanceCommand);
        }
    }
}
