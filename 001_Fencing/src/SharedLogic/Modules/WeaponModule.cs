/*
 * Handles the equip-weapon command. It refuses weapon ids with no definition, and weapons whose
 * locker is locked or whose property isn't owned. Otherwise it stores the id and raises
 * OnChangeActiveWeapon.
 */
using System;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    public class WeaponModule : SharedLogicModule
    {
        public WeaponModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandChangeWeapon>(ChangeWeapon);
        }

        public event Action OnChangeActiveWeapon = () => { };

        public string ActiveWeapon
        {
            get { return State.EquippedWeapon; }
        }

        private void ChangeWeapon(CommandChangeWeapon command)
        {
            // A linear search over WeaponDefs, in which the first definition with that id wins.
            var def = Defs.WeaponDefs.FirstOrDefault(x => x.Id == command.WeaponId);
            if (def == null)
            {
                Refuse("CommandChangeWeapon", "unknown weapon " + command.WeaponId);
                return;
            }
            if (Context.LockerModule.IsLocked(def.LockerId) || !Context.PropertyModule.IsPropertyOwned(def.PropertyId))
            {
                Refuse("CommandChangeWeapon", "weapon " + command.WeaponId + " is not open");
                return;
            }
            // Equipping the weapon already worn is a silent no-op and raises no event.
            if (State.EquippedWeapon == def.Id)
            {
                return;
            }
            State.EquippedWeapon = def.Id;
            OnChangeActiveWeapon();
        }
    }
}
