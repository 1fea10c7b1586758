/*
 * Declares the record types that the definitions JSON fills; they are plain get and set bags with
 * almost no logic, so what a field means is decided by the code that reads it. A field absent from
 * the data keeps its C# default: null for strings, 0 or false for numbers and flags, the zero
 * value for enums, and an empty collection for the few lists and arrays initialised here. Readers
 * therefore treat null and empty strings alike, as DefaultState does with string.IsNullOrEmpty on
 * LockerId and UnlockedBy.
 */
using System.Collections.Generic;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Defs
{
    /// <summary>A campaign tier: a country's set of levels, opened when its blocker level is won.</summary>
    public class CampaignTierDef
    {
        /// <summary>
        /// Tier ties a tier to its levels: CampaignLevelDef.Tier holds the same enum, and
        /// IsMultiStaged compares on it.
        /// </summary>
        public CampaignTier Tier { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string CountryId { get; set; }
        /// <summary>
        /// BlockerId is stored as given; nothing in this type checks that it names an existing
        /// level.
        /// </summary>
        public string BlockerId { get; set; }
        public bool Hidden { get; set; }
        public int WinStyleExp { get; set; }
        public int LooseStyleExp { get; set; }
    }

    /// <summary>
    /// Id keys LevelDefsById, so level Ids must be unique or PopulateOptimizedCollections throws.
    /// DefaultState makes one CampaignLevelState for each of these.
    /// </summary>
    public class CampaignLevelDef
    {
        public string Id { get; set; }
        public CampaignTier Tier { get; set; }
        public CampaignSection CampaignSection { get; set; }
        public CampaignEventType EventType { get; set; }
        public string Name { get; set; }
        public string NameMan { get; set; }
        public string NameWoman { get; set; }
        public string EventName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        /// <summary>Place on the tier's map, from 1; 0 for levels not shown there (stages, tutorials, PvP, tower).</summary>
        public int Level { get; set; }
        public string UnityScene { get; set; }
        public string City { get; set; }
        public string SportsmanName { get; set; }
        public int SportsmanExperience { get; set; }
        public string AiBehaviourPreset { get; set; }
        public string OppCustomization { get; set; }
        /// <summary>The opponent's banner; empty: the banner of the opponent's country.</summary>
        public string OppBanner { get; set; }
        public string PlrCustomization { get; set; }
        public int MinRating { get; set; }
        public int EnergyCost { get; set; }
        public int Skill { get; set; }
        public int LadderStep { get; set; }
        public int Stage { get; set; }
        /// <summary>Revenue for a won fight; the item shown as the level's prize.</summary>
        public string RevenueId { get; set; }
        public int WinIngame { get; set; }
        public int WinExp { get; set; }
        public int LooseIngame { get; set; }
        public int LooseExp { get; set; }
        /// <summary>The level whose first win opens this one (empty: open from the start).</summary>
        public string UnlockedBy { get; set; }
        public bool RestartAvailable { get; set; }

        /// <summary>
        /// IsEvent and IsTutorial are worked out from CampaignSection on every read, so they always
        /// agree with it, and a level is at most one of the two.
        /// </summary>
        public bool IsEvent
        {
            get { return CampaignSection == CampaignSection.CampaignSectionEvents; }
        }

        public bool IsTutorial
        {
            get { return CampaignSection == CampaignSection.CampaignSectionTutorial; }
        }

        /// <summary>A level with stages: other levels of its tier and ladder step have a stage above 0.</summary>
        public bool IsMultiStaged(Definitions defs)
        {
            // Scans all levels on every call, and the level counts itself: a level with Stage 2
            // returns true even when it is alone at its step. For example, A (tier T, step 3,
            // stage 0) and B (T, 3, stage 1) both return true. C (T, 4, stage 0), with no other
            // level at step 4, returns false.
            return defs.LevelDefs.Any(x => x.Tier == Tier && x.LadderStep == LadderStep && x.Stage != 0);
        }
    }

    public class CountryDef
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string GeoLocator { get; set; }
        public string CampaignBackgroundId { get; set; }
    }

    public class CityDef
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string CountryId { get; set; }
    }

    public class OpponentNameDef
    {
        public string ManName { get; set; }
        public string WomanName { get; set; }
        public string CountryId { get; set; }
    }

    /// <summary>What a reward gives: money, experience, tournament rating, a locker or a property.</summary>
    public class RevenueDef
    {
        public string Id { get; set; }
        public int Ingame { get; set; }
        public int Real { get; set; }
        public int Exp { get; set; }
        public int PRating { get; set; }
        /// <summary>
        /// RevenueModel copies the description, icon and amount fields into its RevenueContext; Id,
        /// LockerId and PropertyId are not copied there.
        /// </summary>
        public string LockerId { get; set; }
        public string PropertyId { get; set; }
        public string Icon { get; set; }
        public string Description { get; set; }
    }

    public class QuestDef
    {
        public string Id { get; set; }
        /// <summary>
        /// QuestsById keys on Id, so Ids must be unique across every quest class together.
        /// </summary>
        public QuestClass QuestClass { get; set; }
        public QuestType QuestType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public int Amount { get; set; }
        public int AmountOffset { get; set; }
        public int RequiredLevel { get; set; }
        public int AchievementLevel { get; set; }
        public string RevenueId { get; set; }
        public string GooglePlayId { get; set; }
    }

    public class StyleGroupDef
    {
        /// <summary>
        /// Keys StyleGroupsById, so group Ids must be unique.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public string LockerId { get; set; }
        public string QuestId { get; set; }
    }

    public class StyleDef
    {
        public string Id { get; set; }
        public string GroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A style with no LockerId is open from the start, and DefaultState takes the first such
        /// style as the starting one. When a locker opens, UnlockNotificationFactory announces each
        /// style whose LockerId matches it.
        /// </summary>
        public string LockerId { get; set; }
        public string PropertyId { get; set; }
        /// <summary>Style experience of the group at which this style starts and is mastered.</summary>
        public int MinExp { get; set; }
        public int MaxExp { get; set; }
        /// <summary>
        /// Attack, Fient and Defend are the three actions a new profile opens for its starting
        /// style; Fient is spelled as it stands.
        /// </summary>
        public BattleActionType Attack { get; set; }
        public BattleActionType Fient { get; set; }
        public BattleActionType Defend { get; set; }
        /// <summary>
        /// Starts as an empty array, so a style given no Actions in the data has length 0 rather
        /// than null.
        /// </summary>
        public BattleActionType[] Actions { get; set; } = new BattleActionType[0];
    }

    public class BattleActionDef
    {
        public BattleActionType Type { get; set; }
        public BattleActionSlot Slot { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Mastered { get; set; }
        public string PropertyId { get; set; }
        public BattleActionSubset Subset { get; set; }
        /// <summary>Seconds the action rests after use (0: none); PlayerAttack rescales it by the sabre state.</summary>
        public float Cooldown { get; set; }
        /// <summary>Focus the action needs (BalanceService.IsFocusEnough).</summary>
        public float ConcentrationCost { get; set; }
        /// <summary>The action a Feint-slot input turns into during a parry's counter window.</summary>
        public BattleActionType CounterAttackAction { get; set; }
        public bool AllowChangeSaberShape { get; set; }
    }

    /// <summary>What the customization screens show of any item: weapon, part, colour or banner.</summary>
    public class CustomizationItem
    {
        /// <summary>
        /// Weapons, parts, colours and banners inherit these fields. That lets code filter any of
        /// them by LockerId in the same way, as UnlockNotificationFactory does for weapons, parts
        /// and banners.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public string LockerId { get; set; }
        public string PropertyId { get; set; }
        public bool SelectionBlocked { get; set; }
        public bool Colorable { get; set; }
    }

    public class WeaponDef : CustomizationItem
    {
        public string Model { get; set; }
        public int Order { get; set; }
        public float CritChance { get; set; }
        public float EvasionChance { get; set; }
        /// <summary>Share of extra revenue the weapon brings, e.g. 0.2.</summary>
        public float RevenueSetBonus { get; set; }
    }

    public class CustomizationDef : CustomizationItem
    {
        public CustomizationPart Part { get; set; }
        /// <summary>
        /// Gender decides whose outfit a part belongs to. DefaultState adds only the Default parts
        /// for Man, and unlock notifications list only parts of the player's current gender.
        /// </summary>
        public PlayerChar Gender { get; set; }
        public bool Default { get; set; }
        public bool IsForSale { get; set; }
        public int GroupId { get; set; }
        public string Texture { get; set; }
        public string RevenueId { get; set; }
        /// <summary>Share of extra revenue the full set brings, e.g. 0.15.</summary>
        public float RevenueSetBonus { get; set; }
        public float FocusAmountBonus { get; set; }
        public float FocusRecoverySpeedBonus { get; set; }
        public float FocusUnitsGainFullSet { get; set; }
    }

    public class CustomizationColorDef : CustomizationItem
    {
        public string ItemId { get; set; }
        public string Color { get; set; }
    }

    public class CustomizationPresetDef
    {
        public string Id { get; set; }
        public string ManCustomizationId { get; set; }
        public string WomanCustomizationId { get; set; }
        public string ColorId { get; set; }
        public string WeaponId { get; set; }
    }

    public class BannerDef : CustomizationItem
    {
        /// <summary>
        /// Banner Ids key BannersById, and DefaultState equips the first banner that has no
        /// LockerId.
        /// </summary>
        public PerkType PerkType { get; set; }
        public float PerkCoeff { get; set; }
        public string PerkName { get; set; }
        public string PerkDesc { get; set; }
        public bool IsCountryFlag { get; set; }
    }

    public class LockerDef
    {
        /// <summary>
        /// Id keys LockerDefsById. When a locker opens, this Id is compared with the LockerId of
        /// styles, banners, menu buttons, weapons and parts.
        /// </summary>
        public string Id { get; set; }
        public string Message { get; set; }
        public int Level { get; set; }
    }

    public class PropertyDef
    {
        public string Id { get; set; }
        public int PriceIngame { get; set; }
        public int PriceReal { get; set; }
        public int PriceTower { get; set; }
    }

    /// <summary>An energy pool: EnergyTag is the S.EnergyType name it belongs to.</summary>
    public class EnergyDef
    {
        /// <summary>
        /// Compared with EnergyType.ToString(), so the tag must match the enum member's name
        /// exactly, case included; MaxAmount is also the amount a new profile starts with.
        /// </summary>
        public string EnergyTag { get; set; }
        public int MaxAmount { get; set; }
        /// <summary>Seconds for one unit to come back.</summary>
        public int RefillSeconds { get; set; }
        /// <summary>Real money for a full refill.</summary>
        public int RefillCost { get; set; }
    }

    public class DailyRewardDef
    {
        public int Day { get; set; }
        public string RevenueId { get; set; }
    }

    public class ClubMission
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int SlotId { get; set; }
        /// <summary>Seconds from start to result.</summary>
        public int Duration { get; set; }
        public double Difficulty { get; set; }
        /// <summary>Friends needed for the full chance.</summary>
        public int FriendsCount { get; set; }
        /// <summary>
        /// Starts empty, so a mission given no revenues in the data has a list with zero entries.
        /// </summary>
        public List<ClubMissionRevenue> Revenues { get; set; } = new List<ClubMissionRevenue>();
    }

    public class ClubMissionRevenue
    {
        public string RevenueId { get; set; }
    }

    public class ClubMissionSlot
    {
        public int Id { get; set; }
        public string LockerId { get; set; }
        public string Color { get; set; }
    }

    public class TournamentDef
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>Hours a tournament lasts before the next one starts.</summary>
        public int DurationHours { get; set; }
    }

    public class TournamentStepDef
    {
        public string Id { get; set; }
        public string TournamentId { get; set; }
        public int Step { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public int MinRating { get; set; }
        public int MaxRating { get; set; }
        public string RevenueId { get; set; }
    }

    public class MessageEventDef
    {
        /// <summary>
        /// Keys MessageEventsById, so Ids must be unique.
        /// </summary>
        public string Id { get; set; }
        public string CampaignTriggerId { get; set; }
        public MessageEventTriggerType TriggerType { get; set; }
        public bool IsRepeatable { get; set; }
        public string CaptionId { get; set; }
        public string DescriptionId { get; set; }
        public MessageEventFormatVariableType FormatVariableZero { get; set; }
        public MessageEventFormatVariableType FormatVariableOne { get; set; }
        public MessageEventSenderType SenderType { get; set; }
        public string SenderPresetId { get; set; }
        public string ScreenPresetId { get; set; }
    }

    /// <summary>A bank pack: Id is the store product id.</summary>
    public class BankCardsDef
    {
        public string Id { get; set; }
        /// <summary>
        /// Price is a string, kept as the data gives it; nothing here parses it.
        /// </summary>
        public string Price { get; set; }
        public int Ingame { get; set; }
        public int Real { get; set; }
    }

    /// <summary>An AI fencer preset: its three actions and its behaviours by skill level.</summary>
    public class AISettingsDef
    {
        public string Id { get; set; }
        public BattleActionType AttackAction { get; set; }
        public BattleActionType DefenceAction { get; set; }
        public BattleActionType SpecialAction { get; set; }
        /// <summary>
        /// Starts empty rather than null, like the other collections initialised in this file.
        /// </summary>
        public List<string> Behaviors { get; set; } = new List<string>();
    }

    public class AIBehaviorDef
    {
        public string Id { get; set; }
        public bool IsCanMove { get; set; }
        public bool IsTutorial { get; set; }
        public float MaxDefenceDistance { get; set; }
        public string BannerId { get; set; }
        public string CountryId { get; set; }

        /// <summary>
        /// Copies field by field onto an existing object, overwriting its Id as well. A property
        /// added to this class is not copied until it is added here too. Passing null throws
        /// NullReferenceException at the first assignment.
        /// </summary>
        public void CopyTo(AIBehaviorDef other)
        {
            other.Id = Id;
            other.IsCanMove = IsCanMove;
            other.IsTutorial = IsTutorial;
            other.MaxDefenceDistance = MaxDefenceDistance;
            other.BannerId = BannerId;
            other.CountryId = CountryId;
        }
    }

    public class MenuButtonDef
    {
        /// <summary>
        /// Keys MenuButtonDefsById, so Ids must be unique. UnlockMenuNotification is given this Id
        /// when the button's locker opens.
        /// </summary>
        public string Id { get; set; }
        public string Icon { get; set; }
        public string Description { get; set; }
        public string LockerId { get; set; }
    }

    public class LocaleDef
    {
        public string Id { get; set; }
        public string Locale { get; set; }
        public string Name { get; set; }
    }
}
