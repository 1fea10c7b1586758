/*
 * Builds the opponent's SportsmanState for a campaign level from the definitions. It starts from
 * the default state and takes the character from the debug sportsman query. The country comes from
 * the level's city or from the player. It then applies the level's customization presets, sets
 * experience to the level's minimum rating, gives a localised name, and opens three actions from
 * the AI behaviour preset. The string overload looks up the level by id first, and each First
 * lookup throws if its id is not found.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using S;
using UnityEngine;


namespace Fencing
{
	public static class AiSportsmanStateGenerator
	{
		public static S.SportsmanState CreateByLevel(CampaignLevelDef levelDef, SharedLogicCore _sharedLogic, Definitions defs)
		{
			var playerQueries = _sharedLogic.Context.Queries.DebugSportsmanState;

			//AI fencer preset determines his behaviour in matcheS.
			var AiPreset = defs.AiSettingsDefs.First(x => x.Id == levelDef.AiBehaviourPreset);
			
			//Set basic AI fencer settings
			var ai = DefaultState.CreateDefaultState(defs, 0);

			ai.Banner = "fie";
			ai.Character = playerQueries.Character;
			// With no city on the level, Country and HomeCountry both take the player's country;
			// otherwise both take the city's CountryId. The assignments inside the conditional set
			// HomeCountry as a side effect.
			ai.Country = string.IsNullOrEmpty(levelDef.City) ?
				ai.HomeCountry = playerQueries.Country :
				ai.HomeCountry = ai.Country = defs.Cities.First(x => x.Id == levelDef.City).CountryId;

			var customization = defs.CustomizationPresetDefs
			.Where(x => x.Id == levelDef.OppCustomization)
			.ToArray();

			GetCustomization(ai, customization, defs);
			ai.Experience = levelDef.MinRating;
			
			ai.Name = AINames.Localize(levelDef.SportsmanName, levelDef, _sharedLogic.Context.PlayerIdentity.HomeCountry);

			GetActions(ai, AiPreset);

			// The level id is stored in FacebookId on the generated state.
			ai.FacebookId = levelDef.Id;
			return ai;
		}

		public static S.SportsmanState CreateByLevel(string levelId, SharedLogicCore _sharedLogic, Definitions defs)
		{
			return CreateByLevel(defs.LevelDefs.First(x => x.Id == levelId), _sharedLogic, defs);
		}

		/// <summary>
		/// For each matching preset, picks the man or woman part by the state's Character. A
		/// missing part logs an error and stops the loop, so parts added before it stay.
		/// EquippedWeapon ends up as the weapon of the last preset processed.
		/// </summary>
		static void GetCustomization(S.SportsmanState state, System.Collections.Generic.IEnumerable<CustomizationPresetDef> customization, Definitions defs)
		{
			foreach (var cust in customization)
			{
				var genderCustomization = state.Character == PlayerChar.Man ? cust.ManCustomizationId : cust.WomanCustomizationId;
				var def = defs.CustomizationDefs.FirstOrDefault(x => x.Id == genderCustomization);
				if (def == null)
				{
					Debug.LogError("Can't find customization with id = " + genderCustomization);
					return;
				}
				state.Customization.Add(
						new S.CustomizationPartState()
						{
							Color = cust.ColorId,
							Id = def.Id,
							Part = def.Part,
						});
				state.EquippedWeapon = cust.WeaponId;
			}
		}

		/// <summary>
		/// Adds the preset's attack, defence and special actions in that order, each already
		/// activated.
		/// </summary>
		static void GetActions(S.SportsmanState state, AISettingsDef preset)
		{
			state.OpenedActions.Add(
				new BattleActionState()
				{
					Type = preset.AttackAction,
					IsActivated = true
				});
			state.OpenedActions.Add(
				new BattleActionState()
				{
					Type = preset.DefenceAction,
					IsActivated = true
				});
			state.OpenedActions.Add(
				new BattleActionState()
				{
					Type = preset.SpecialAction,
					IsActivated = true
				});
		}
	}
}
