/*
 * The definitions JSON is deserialized into this object. Each list property maps to a JSON field
 * and starts as an empty list, so a field missing from the data leaves an empty list rather than
 * null. The ById dictionaries stay null until PopulateOptimizedCollections runs, and
 * DefinitionsComponent.Load calls it right after deserializing. Until that call, reading a lookup
 * such as QuestsById gives null.
 */
using System.Collections.Generic;
using System.Linq;

namespace PestelLib.SharedLogic.Defs
{
    /// <summary>
    /// The game's definitions: every list is read from the definitions data file; the *ById
    /// dictionaries are filled from the lists by PopulateOptimizedCollections.
    /// </summary>
    public class Definitions
    {
        /// <summary>
        /// The setters are public, so a whole list can be replaced at any time, and the lookups
        /// built from it keep pointing at the old entries.
        /// </summary>
        public List<CampaignTierDef> LevelTiers { get; set; } = new List<CampaignTierDef>();
        public List<CampaignLevelDef> LevelDefs { get; set; } = new List<CampaignLevelDef>();
        public List<CountryDef> Countries { get; set; } = new List<CountryDef>();
        public List<CityDef> Cities { get; set; } = new List<CityDef>();
        public List<OpponentNameDef> OpponentNames { get; set; } = new List<OpponentNameDef>();
        public List<RevenueDef> Revenues { get; set; } = new List<RevenueDef>();
        public List<QuestDef> Quests { get; set; } = new List<QuestDef>();
        public List<StyleGroupDef> StyleGroups { get; set; } = new List<StyleGroupDef>();
        public List<StyleDef> Styles { get; set; } = new List<StyleDef>();
        public List<BattleActionDef> ActionDefs { get; set; } = new List<BattleActionDef>();
        public List<WeaponDef> WeaponDefs { get; set; } = new List<WeaponDef>();
        public List<CustomizationDef> CustomizationDefs { get; set; } = new List<CustomizationDef>();
        public List<CustomizationColorDef> CustomizationColors { get; set; } = new List<CustomizationColorDef>();
        public List<CustomizationPresetDef> CustomizationPresetDefs { get; set; } = new List<CustomizationPresetDef>();
        public List<BannerDef> Banners { get; set; } = new List<BannerDef>();
        public List<LockerDef> LockerDefs { get; set; } = new List<LockerDef>();
        public List<PropertyDef> PropertyDefs { get; set; } = new List<PropertyDef>();
        public List<EnergyDef> Energy { get; set; } = new List<EnergyDef>();
        public List<DailyRewardDef> DailyRewards { get; set; } = new List<DailyRewardDef>();
        public List<ClubMission> ClubMission { get; set; } = new List<ClubMission>();
        public List<ClubMissionSlot> ClubMissionSlots { get; set; } = new List<ClubMissionSlot>();
        public List<TournamentDef> Tournaments { get; set; } = new List<TournamentDef>();
        public List<TournamentStepDef> TournamentSteps { get; set; } = new List<TournamentStepDef>();
        public List<MessageEventDef> MessageEvents { get; set; } = new List<MessageEventDef>();
        public List<BankCardsDef> BankCards { get; set; } = new List<BankCardsDef>();
        public List<AISettingsDef> AiSettingsDefs { get; set; } = new List<AISettingsDef>();
        public List<AIBehaviorDef> AiBehaviors { get; set; } = new List<AIBehaviorDef>();
        public List<MenuButtonDef> MenuButtons { get; set; } = new List<MenuButtonDef>();
        public List<LocaleDef> Locales { get; set; } = new List<LocaleDef>();

        /// <summary>
        /// Only these seven lists get a lookup. Code here finds entries in the other lists with
        /// Where or FirstOrDefault, scanning the list each time.
        /// </summary>
        public Dictionary<string, CampaignLevelDef> LevelDefsById { get; private set; }
        public Dictionary<string, QuestDef> QuestsById { get; private set; }
        public Dictionary<string, MessageEventDef> MessageEventsById { get; private set; }
        public Dictionary<string, MenuButtonDef> MenuButtonDefsById { get; private set; }
        public Dictionary<string, StyleGroupDef> StyleGroupsById { get; private set; }
        public Dictionary<string, BannerDef> BannersById { get; private set; }
        public Dictionary<string, LockerDef> LockerDefsById { get; private set; }

        /// <summary>Fills the *ById lookups from the lists; call again after changing a list.</summary>
        public void PopulateOptimizedCollections()
        {
            // ToDictionary throws on a repeated Id or a null Id, so one bad entry in any of these
            // seven lists stops the call. Dictionaries assigned before the failing one are already
            // rebuilt; later ones keep their previous value, null on first load. Keys compare
            // case-sensitively, so "a" and "A" are separate entries.
            LevelDefsById = LevelDefs.ToDictionary(x => x.Id);
            QuestsById = Quests.ToDictionary(x => x.Id);
            MessageEventsById = MessageEvents.ToDictionary(x => x.Id);
            MenuButtonDefsById = MenuButtons.ToDictionary(x => x.Id);
            StyleGroupsById = StyleGroups.ToDictionary(x => x.Id);
            BannersById = Banners.ToDictionary(x => x.Id);
            // Each call builds new dictionaries rather than updating the old ones, so a reference
            // taken before the call keeps the old contents.
            LockerDefsById = LockerDefs.ToDictionary(x => x.Id);
        }
    }
}
