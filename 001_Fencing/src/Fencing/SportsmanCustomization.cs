/*
 * Applies customization parts, colors and the weapon to a sportsman from the shared-logic
 * customization module. Module changes are applied as they arrive, and a model change reapplies
 * the whole saved state. When the current level defines PlrCustomization, UpdateView overrides the
 * saved look with that level's presets and weapon. After battle cleanup, ResetCustomization
 * restores the saved state and the active weapon.
 */
using System.Linq;
using UnityDI;
using UnityEngine;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;

namespace Fencing
{
    public class SportsmanCustomization : SportsmanCustomizationBase
    {
        [Dependency] private SharedLogicCore _sharedLogic;
        [Dependency] private CommandProcessor _commandProcessor;
        private PestelLib.SharedLogic.Modules.CustomizationModule _customizationModule;

        protected override void SafeStart()
        {
            // The module is assigned before base.SafeStart, because OnModelChanged logs an error
            // and does nothing while it is null.
            _customizationModule = _sharedLogic.Context.CustomizationModule;
            _customizationModule.OnCustomizationChanged += SetCustomization;
            GameBbMediator.OnBattleCleanedUp += ResetCustomization;
            base.SafeStart();
        }

        public override void UpdateView()
        {
            base.UpdateView();
            var levelDef = GameBbMediator.CurrentLevel.Def;
            if (string.IsNullOrEmpty(levelDef.PlrCustomization))
            {
                return;
            }

            // Several presets can share the level's id, each applying one part, and the
            // sportsman's gender picks the man or woman customization id. The query is lazy and is
            // enumerated again for the weapon below.
            var currentPresets = _defs.Defs.CustomizationPresetDefs.Where(x => x.Id == levelDef.PlrCustomization);

            foreach (var preset in currentPresets)
            {
                var genderCustomization = _sportsmanConstructor.Gender == S.PlayerChar.Man ? preset.ManCustomizationId : preset.WomanCustomizationId;
                var customizationDef = _defs.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == genderCustomization);
                if (customizationDef == null)
                {
                    Debug.LogError("Can't find customization with id = " + genderCustomization);
                    // A missing definition stops the whole update, so the weapon and
                    // OnUpdateCustomization are skipped too.
                    return;
                }
                SetCustomization(customizationDef.Part, customizationDef.Id, preset.ColorId);   
            }
            
            // Uses the first matching preset's weapon; First throws InvalidOperationException when
            // no preset has the level's id.
            GetComponentInChildren<WeaponChanger>().SetWeapon(currentPresets.First().WeaponId);

            OnUpdateCustomization();
        }

        protected override void OnModelChanged()
        {
            base.OnModelChanged();

            if (_customizationModule == null)
            {
                Debug.LogError("Customization module is null");
                return;
            }
            
            
            foreach (var state in _customizationModule.StateClone)
            {
                SetCustomization(state.Part, state.Id, state.Color);
            }
            
        }

        private void ResetCustomization()
        {
            // Only levels with a preset customization replaced the saved look, so only they need
            // it restored.
            if (!string.IsNullOrEmpty(GameBbMediator.CurrentLevel.Def.PlrCustomization))
            {
                foreach (var state in _customizationModule.StateClone)
                {
                    SetCustomization(state.Part, state.Id, state.Color);
                }
                GetComponentInChildren<WeaponChanger>().SetWeapon(_sharedLogic.Context.WeaponModule.ActiveWeapon);
            }
        }

        void OnDestroy()
        {
            _customizationModule.OnCustomizationChanged -= SetCustomization;
            if (GameBbMediator != null)
                GameBbMediator.OnBattleCleanedUp -= ResetCustomization;
        }
    }
}
