/*
 * Connects one weapon definition to shared logic and to its WeaponContext. The constructor injects
 * services, fills the context (including the locker and property child contexts) and subscribes to
 * the weapon module's active-weapon change and the property module's acquisition event. Equipped
 * is recomputed on every active-weapon change. Acquiring this weapon's property equips it by
 * sending the change command. Dispose must be called to remove both subscriptions.
 */
using System;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using PestelLib.SharedLogicClient;
using UnityDI;

namespace Fencing
{
    public class WeaponModel : IDisposable
    {
        [Dependency]
        readonly SharedLogicCore _sharedLogicCore;

        [Dependency]
        readonly CommandProcessor _commandProcessor;

        WeaponContext _viewModel;
        WeaponModule _weaponModule;
        WeaponDef _def;
        PropertyModule _propertyModule;

        public WeaponModel(WeaponDef weaponDef, DefinitionsComponent defs)
        {
            // Injection must come first, because _sharedLogicCore is read on the next line.
            ContainerHolder.Container.BuildUp(this);
            _weaponModule = _sharedLogicCore.Context.WeaponModule;
            _def = weaponDef;
            
            // Passing this makes the model reachable from the context through IModelReference.
            _viewModel = new WeaponContext(this)
            {
                Model = weaponDef.Model ,
                Name = weaponDef.Name,
                Locker = new LockerModel(weaponDef.LockerId).ViewModel,
                Property = new PropertyModel(weaponDef.PropertyId, weaponDef.Name).ViewModel,
                Equipped = _weaponModule.ActiveWeapon == weaponDef.Id
            };
            
            _weaponModule.OnChangeActiveWeapon += OnChangeActiveWeapon;
            _propertyModule = _sharedLogicCore.Context.PropertyModule;
            _propertyModule.OnGotProperty += OnBuyProperty;
        }

        void OnBuyProperty(string s)
        {
            // Only the property id tied to this weapon triggers equipping; other acquisitions are
            // ignored.
            if(s == _def.PropertyId)
                SetActive();
        }

        private void OnChangeActiveWeapon()
        {
            // Every model recomputes on each change, so the previously equipped entry turns false
            // as the new one turns true.
            _viewModel.Equipped = _weaponModule.ActiveWeapon == _def.Id;
        }

        public WeaponContext ViewModel {
            get { return _viewModel; }
        }

        [BindableMethod]
        public void SetActive()
        {
            // Equips through the command processor. Equipped changes only when the weapon module
            // raises OnChangeActiveWeapon, not here.
            _commandProcessor.ExecuteCommand(new S.CommandChangeWeapon()
            {
                WeaponId = _def.Id
            });
        }

        public void Dispose()
        {
            _weaponModule.OnChangeActiveWeapon -= OnChangeActiveWeapon;
            _propertyModule.OnGotProperty -= OnBuyProperty;
        }
    }
}
