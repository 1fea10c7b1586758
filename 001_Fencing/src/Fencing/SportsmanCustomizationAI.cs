/*
 * Dresses an AI sportsman in the current campaign level's opponent preset: each preset def whose
 * id matches the level's OppCustomization sets one part and its color, the first matching preset
 * also chooses the weapon, and OnUpdateCustomization is raised last.
 */
using System.Linq;
using PestelLib.SharedLogic.Defs;
using UnityEngine;

namespace Fencing
{
    public class SportsmanCustomizationAI : SportsmanCustomizationBase
    {
        public override void UpdateView()
        {
            base.UpdateView();

            CampaignLevelDef levelDef = GameBbMediator.CurrentLevel.Def;

            var custPreset = _defs.Defs.CustomizationPresetDefs.Where(x => x.Id == levelDef.OppCustomization);
            foreach (CustomizationPresetDef custom in custPreset)
            {
                // Only Man takes the man id; any other gender, NotDefined included, takes the
                // woman id.
                string genderCustomization = _sportsmanConstructor.Gender == S.PlayerChar.Man
                    ? custom.ManCustomizationId
                    : custom.WomanCustomizationId;
                
                CustomizationDef def = _defs.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == genderCustomization);

                if (def == null)
                {
                    Debug.LogError("Can't find customization with id = " + genderCustomization);
                    // Returning here also skips the weapon and the OnUpdateCustomization call.
                    return;
                }

                SetCustomization(def.Part, def.Id, custom.ColorId);
            }

            GetComponentInChildren<WeaponChanger>().SetWeapon(custPreset.First().WeaponId);

            OnUpdateCustomization();
        }

    }
}
