/*
 * Declares the protobuf-net enum contracts used by the user profile and campaign data. There are
 * no methods and no shared state, only fixed number-to-name maps. In every member the ProtoEnum
 * Name matches the C# name and its Value matches the C# value. Protobuf writes only the number on
 * the wire, so renaming a member leaves the serialized bytes unchanged, while changing a Value
 * changes how stored or received data is read. Most enums number their members from 0 without
 * gaps. The exceptions are EventState, which starts at 1, QuestType, which skips 2 and 3, and
 * TutorialFlags and TutorialActionFlags, which are bit masks.
 */
using ProtoBuf;

namespace S {
    /// <summary>
    /// The lettered tiers run in alphabet order from 0, so each one's value is its letter's
    /// position counted from A as zero. For example, CampaignTierC is 2 and CampaignTierZ is 25.
    /// The lettered tiers are exactly values 0 to 25.
    /// </summary>
    [ProtoContract(Name = "CampaignTier")]
    public enum CampaignTier {
        [ProtoEnum(Name = "CampaignTierA", Value = 0)]
        CampaignTierA = 0,
        [ProtoEnum(Name = "CampaignTierB", Value = 1)]
        CampaignTierB = 1,
        [ProtoEnum(Name = "CampaignTierC", Value = 2)]
        CampaignTierC = 2,
        [ProtoEnum(Name = "CampaignTierD", Value = 3)]
        CampaignTierD = 3,
        [ProtoEnum(Name = "CampaignTierE", Value = 4)]
        CampaignTierE = 4,
        [ProtoEnum(Name = "CampaignTierF", Value = 5)]
        CampaignTierF = 5,
        [ProtoEnum(Name = "CampaignTierG", Value = 6)]
        CampaignTierG = 6,
        [ProtoEnum(Name = "CampaignTierH", Value = 7)]
        CampaignTierH = 7,
        [ProtoEnum(Name = "CampaignTierI", Value = 8)]
        CampaignTierI = 8,
        [ProtoEnum(Name = "CampaignTierJ", Value = 9)]
        CampaignTierJ = 9,
        [ProtoEnum(Name = "CampaignTierK", Value = 10)]
        CampaignTierK = 10,
        [ProtoEnum(Name = "CampaignTierL", Value = 11)]
        CampaignTierL = 11,
        [ProtoEnum(Name = "CampaignTierM", Value = 12)]
        CampaignTierM = 12,
        [ProtoEnum(Name = "CampaignTierN", Value = 13)]
        CampaignTierN = 13,
        [ProtoEnum(Name = "CampaignTierO", Value = 14)]
        CampaignTierO = 14,
        [ProtoEnum(Name = "CampaignTierP", Value = 15)]
        CampaignTierP = 15,
        [ProtoEnum(Name = "CampaignTierQ", Value = 16)]
        CampaignTierQ = 16,
        [ProtoEnum(Name = "CampaignTierR", Value = 17)]
        CampaignTierR = 17,
        [ProtoEnum(Name = "CampaignTierS", Value = 18)]
        CampaignTierS = 18,
        [ProtoEnum(Name = "CampaignTierT", Value = 19)]
        CampaignTierT = 19,
        [ProtoEnum(Name = "CampaignTierU", Value = 20)]
        CampaignTierU = 20,
        [ProtoEnum(Name = "CampaignTierV", Value = 21)]
        CampaignTierV = 21,
        [ProtoEnum(Name = "CampaignTierW", Value = 22)]
        CampaignTierW = 22,
        [ProtoEnum(Name = "CampaignTierX", Value = 23)]
        CampaignTierX = 23,
        [ProtoEnum(Name = "CampaignTierY", Value = 24)]
        CampaignTierY = 24,
        [ProtoEnum(Name = "CampaignTierZ", Value = 25)]
        CampaignTierZ = 25,
        /// <summary>
        /// The count continues past Z without a gap. MP takes 26 and Hidden takes 27, and neither
        /// has a letter.
        /// </summary>
        [ProtoEnum(Name = "CampaignTierMP", Value = 26)]
        CampaignTierMP = 26,
        [ProtoEnum(Name = "CampaignTierHidden", Value = 27)]
        CampaignTierHidden = 27,
        /// <summary>
        /// The MK tiers follow Hidden as 28, 29 and 30, in the same enum as the campaign tiers. Any
        /// code that treats values above 25 as non-lettered therefore includes these as well.
        /// </summary>
        [ProtoEnum(Name = "MKTierA", Value = 28)]
        MKTierA = 28,
        [ProtoEnum(Name = "MKTierB", Value = 29)]
        MKTierB = 29,
        [ProtoEnum(Name = "MKTierC", Value = 30)]
        MKTierC = 30
    }
    /// <summary>
    /// Empty takes 0, which is the C# default for any field of this type. A field that has never
    /// been assigned therefore reads as Empty.
    /// </summary>
    [ProtoContract(Name = "MessageEventFormatVariableType")]
    public enum MessageEventFormatVariableType {
        [ProtoEnum(Name = "Empty", Value = 0)]
        Empty = 0,
        [ProtoEnum(Name = "Gender", Value = 1)]
        Gender = 1,
        [ProtoEnum(Name = "OpponentName", Value = 2)]
        OpponentName = 2,
        [ProtoEnum(Name = "BossName", Value = 3)]
        BossName = 3
    }
    /// <summary>
    /// Values run from 0 to 50 without a gap, which gives 51 members. Both "value &lt; 51" and a
    /// 51-slot array indexed by value cover every member.
    /// </summary>
    [ProtoContract(Name = "CampaignEventType")]
    public enum CampaignEventType {
        [ProtoEnum(Name = "CampaignEventTypeRegular", Value = 0)]
        CampaignEventTypeRegular = 0,
        [ProtoEnum(Name = "CampaignEventTypeSabre", Value = 1)]
        CampaignEventTypeSabre = 1,
        [ProtoEnum(Name = "CampaignEventTypeOneTouch", Value = 2)]
        CampaignEventTypeOneTouch = 2,
        [ProtoEnum(Name = "CampaignEventTypeNonStop", Value = 3)]
        CampaignEventTypeNonStop = 3,
        [ProtoEnum(Name = "CampaignEventTypeInfiniteHits", Value = 4)]
        CampaignEventTypeInfiniteHits = 4,
        [ProtoEnum(Name = "CampaignEventTypeSlideTap", Value = 5)]
        CampaignEventTypeSlideTap = 5,
        [ProtoEnum(Name = "CampaignEventTypeDebug", Value = 6)]
        CampaignEventTypeDebug = 6,
        [ProtoEnum(Name = "CampaignEventTypeTutorialDoublet", Value = 7)]
        CampaignEventTypeTutorialDoublet = 7,
        [ProtoEnum(Name = "CampaignEventTypeTutorialFeint", Value = 8)]
        CampaignEventTypeTutorialFeint = 8,
        [ProtoEnum(Name = "CampaignEventTypeTutorialVolt", Value = 9)]
        CampaignEventTypeTutorialVolt = 9,
        [ProtoEnum(Name = "CampaignEventTypeTutorialBeat", Value = 10)]
        CampaignEventTypeTutorialBeat = 10,
        [ProtoEnum(Name = "CampaignEventTypeTutorialRiposte", Value = 11)]
        CampaignEventTypeTutorialRiposte = 11,
        [ProtoEnum(Name = "CampaignEventTypeTutorialCounterTemp", Value = 12)]
        CampaignEventTypeTutorialCounterTemp = 12,
        [ProtoEnum(Name = "CampaignEventTypeCup", Value = 13)]
        CampaignEventTypeCup = 13,
        [ProtoEnum(Name = "CampaignEventTypeTutorialFirstBattle", Value = 14)]
        CampaignEventTypeTutorialFirstBattle = 14,
        [ProtoEnum(Name = "CampaignEventTypeTutorialBasics", Value = 15)]
        CampaignEventTypeTutorialBasics = 15,
        [ProtoEnum(Name = "CampaignEventTypeTryCustomization", Value = 16)]
        CampaignEventTypeTryCustomization = 16,
        [ProtoEnum(Name = "CampaignEventTypeTutorialJab", Value = 17)]
        CampaignEventTypeTutorialJab = 17,
        [ProtoEnum(Name = "CampaignEventTypeTutorialLunge", Value = 18)]
        CampaignEventTypeTutorialLunge = 18,
        [ProtoEnum(Name = "CampaignEventTypeTutorialParry", Value = 19)]
        CampaignEventTypeTutorialParry = 19,
        [ProtoEnum(Name = "CampaignEventTypeTutorialFocus", Value = 20)]
        CampaignEventTypeTutorialFocus = 20,
        [ProtoEnum(Name = "CampaignEventTypeMultiStage", Value = 21)]
        CampaignEventTypeMultiStage = 21,
        [ProtoEnum(Name = "CampaignEventTypeTutorialIntro", Value = 22)]
        CampaignEventTypeTutorialIntro = 22,
        /// <summary>
        /// From this member on, the names drop the CampaignEventType prefix. The numbering still
        /// continues from 22 without a break, and the contract names copy the C# names exactly, so
        /// both naming styles appear in the schema.
        /// </summary>
        [ProtoEnum(Name = "Boss", Value = 23)]
        Boss = 23,
        [ProtoEnum(Name = "Volt", Value = 24)]
        Volt = 24,
        [ProtoEnum(Name = "Score", Value = 25)]
        Score = 25,
        [ProtoEnum(Name = "Tutorial", Value = 26)]
        Tutorial = 26,
        [ProtoEnum(Name = "KarateArcher", Value = 27)]
        KarateArcher = 27,
        [ProtoEnum(Name = "PveBattleWithSlowmo", Value = 28)]
        PveBattleWithSlowmo = 28,
        [ProtoEnum(Name = "PveBattleWithNoWeaponLossAppeal", Value = 29)]
        PveBattleWithNoWeaponLossAppeal = 29,
        [ProtoEnum(Name = "PveBattleWithHitCounterAppeal", Value = 30)]
        PveBattleWithHitCounterAppeal = 30,
        [ProtoEnum(Name = "PveBattleWithReusableWeapon", Value = 31)]
        PveBattleWithReusableWeapon = 31,
        [ProtoEnum(Name = "GirlsTraining", Value = 32)]
        GirlsTraining = 32,
        [ProtoEnum(Name = "Ranking", Value = 33)]
        Ranking = 33,
        [ProtoEnum(Name = "WeeklyTournament", Value = 34)]
        WeeklyTournament = 34,
        [ProtoEnum(Name = "Rating", Value = 35)]
        Rating = 35,
        [ProtoEnum(Name = "RatingBattle", Value = 36)]
        RatingBattle = 36,
        [ProtoEnum(Name = "ClanTournament", Value = 37)]
        ClanTournament = 37,
        [ProtoEnum(Name = "WorldChampionship", Value = 38)]
        WorldChampionship = 38,
        [ProtoEnum(Name = "TestPvp", Value = 39)]
        TestPvp = 39,
        [ProtoEnum(Name = "Tutorial2", Value = 40)]
        Tutorial2 = 40,
        [ProtoEnum(Name = "RatingTutorial", Value = 41)]
        RatingTutorial = 41,
        [ProtoEnum(Name = "TutorialGirls", Value = 42)]
        TutorialGirls = 42,
        [ProtoEnum(Name = "BarMatch", Value = 43)]
        BarMatch = 43,
        [ProtoEnum(Name = "BossBattle", Value = 44)]
        BossBattle = 44,
        [ProtoEnum(Name = "TutorialRank", Value = 45)]
        TutorialRank = 45,
        [ProtoEnum(Name = "GirlsTournamentTutorial", Value = 46)]
        GirlsTournamentTutorial = 46,
        [ProtoEnum(Name = "TutorialSabre", Value = 47)]
        TutorialSabre = 47,
        [ProtoEnum(Name = "TutorialCrash", Value = 48)]
        TutorialCrash = 48,
        [ProtoEnum(Name = "TutorialClanTournament", Value = 49)]
        TutorialClanTournament = 49,
        [ProtoEnum(Name = "TutorialWorldChampionship", Value = 50)]
        TutorialWorldChampionship = 50
    }
    /// <summary>
    /// Values 0 to 4 carry the CampaignSection prefix, and Tournament at 5 does not. All six are
    /// contiguous.
    /// </summary>
    [ProtoContract(Name = "CampaignSection")]
    public enum CampaignSection {
        [ProtoEnum(Name = "CampaignSectionEvents", Value = 0)]
        CampaignSectionEvents = 0,
        [ProtoEnum(Name = "CampaignSectionLadder", Value = 1)]
        CampaignSectionLadder = 1,
        [ProtoEnum(Name = "CampaignSectionTutorial", Value = 2)]
        CampaignSectionTutorial = 2,
        [ProtoEnum(Name = "CampaignSectionPVP", Value = 3)]
        CampaignSectionPVP = 3,
        [ProtoEnum(Name = "CampaignSectionMkTower", Value = 4)]
        CampaignSectionMkTower = 4,
        [ProtoEnum(Name = "Tournament", Value = 5)]
        Tournament = 5
    }
    /// <summary>
    /// Regular and Sabre use 0 and 1, the same numbers as the first two CampaignEventType members.
    /// The two enums are still separate types, so moving a value between them needs an explicit
    /// cast, which copies the number as is.
    /// </summary>
    [ProtoContract(Name = "CampaignUIType")]
    public enum CampaignUIType {
        [ProtoEnum(Name = "CampaignUITypeRegular", Value = 0)]
        CampaignUITypeRegular = 0,
        [ProtoEnum(Name = "CampaignUITypeSabre", Value = 1)]
        CampaignUITypeSabre = 1
    }
    /// <summary>
    /// Numbering starts at 1, so the C# default of 0 matches none of Locked, Opened or Passed.
    /// </summary>
    [ProtoContract(Name = "EventState")]
    public enum EventState {
        [ProtoEnum(Name = "Locked", Value = 1)]
        Locked = 1,
        [ProtoEnum(Name = "Opened", Value = 2)]
        Opened = 2,
        [ProtoEnum(Name = "Passed", Value = 3)]
        Passed = 3
    }
    /// <summary>
    /// PerkNone holds 0, so an unassigned PerkType field reads as no perk. The members are
    /// contiguous from 0 to 18, 19 in all, and the last two drop the Perk prefix.
    /// </summary>
    [ProtoContract(Name = "PerkType")]
    public enum PerkType {
        [ProtoEnum(Name = "PerkNone", Value = 0)]
        PerkNone = 0,
        [ProtoEnum(Name = "PerkFocusBonus", Value = 1)]
        PerkFocusBonus = 1,
        [ProtoEnum(Name = "PerkExtraEnergy", Value = 2)]
        PerkExtraEnergy = 2,
        [ProtoEnum(Name = "PerkStyleBoost", Value = 3)]
        PerkStyleBoost = 3,
        [ProtoEnum(Name = "PerkPvpQuestCooldownBoost", Value = 4)]
        PerkPvpQuestCooldownBoost = 4,
        [ProtoEnum(Name = "PerkRefreshEvents", Value = 5)]
        PerkRefreshEvents = 5,
        [ProtoEnum(Name = "PerkBoostFocusAfterBlock", Value = 6)]
        PerkBoostFocusAfterBlock = 6,
        [ProtoEnum(Name = "PerkTrainerCloth", Value = 7)]
        PerkTrainerCloth = 7,
        [ProtoEnum(Name = "PerkClubMissionsSpeed", Value = 8)]
        PerkClubMissionsSpeed = 8,
        [ProtoEnum(Name = "PerkFocusDoubleSpeed", Value = 9)]
        PerkFocusDoubleSpeed = 9,
        [ProtoEnum(Name = "PerkMoneyForEveryHit", Value = 10)]
        PerkMoneyForEveryHit = 10,
        [ProtoEnum(Name = "PerkDoubleFlawlessVictory", Value = 11)]
        PerkDoubleFlawlessVictory = 11,
        [ProtoEnum(Name = "PerkAdditionalExpFromPvpQuests", Value = 12)]
        PerkAdditionalExpFromPvpQuests = 12,
        [ProtoEnum(Name = "PerkMoneyForPvpFight", Value = 13)]
        PerkMoneyForPvpFight = 13,
        [ProtoEnum(Name = "PerkFacebookFriendsGiveMoreChances", Value = 14)]
        PerkFacebookFriendsGiveMoreChances = 14,
        [ProtoEnum(Name = "PerkBoostRatingInPvp", Value = 15)]
        PerkBoostRatingInPvp = 15,
        [ProtoEnum(Name = "PerkWeaponTrail", Value = 16)]
        PerkWeaponTrail = 16,
        [ProtoEnum(Name = "GreatBanner", Value = 17)]
        GreatBanner = 17,
        [ProtoEnum(Name = "VictoryGuaranteed", Value = 18)]
        VictoryGuaranteed = 18
    }
    /// <summary>
    /// There are three currency kinds, numbered 0 to 2. MoneyTypeIngame, at 0, is the C# default.
    /// </summary>
    [ProtoContract(Name = "MoneyType")]
    public enum MoneyType {
        [ProtoEnum(Name = "MoneyTypeIngame", Value = 0)]
        MoneyTypeIngame = 0,
        [ProtoEnum(Name = "MoneyTypeReal", Value = 1)]
        MoneyTypeReal = 1,
        [ProtoEnum(Name = "MoneyTower", Value = 2)]
        MoneyTower = 2
    }
    /// <summary>
    /// There are four energy kinds, numbered 0 to 3. EnergyTypeStandard, at 0, is the C# default.
    /// </summary>
    [ProtoContract(Name = "EnergyType")]
    public enum EnergyType {
        [ProtoEnum(Name = "EnergyTypeStandard", Value = 0)]
        EnergyTypeStandard = 0,
        [ProtoEnum(Name = "EnergyTypePVP", Value = 1)]
        EnergyTypePVP = 1,
        [ProtoEnum(Name = "EnergyTypeMK", Value = 2)]
        EnergyTypeMK = 2,
        [ProtoEnum(Name = "EnergyTypeAdvertisement", Value = 3)]
        EnergyTypeAdvertisement = 3
    }
    /// <summary>
    /// Every member is a distinct single bit, from 2^0 = 1 up to 2^27 = 134217728, which gives 28
    /// members. They combine with | and are tested with &amp;. For example, MainMenuTutor |
    /// CustomizationTutor is 1 + 16 = 17, and 17 &amp; 16 is nonzero while 17 &amp; 2 is zero. All
    /// 28 bits together make 268435455, which is below int.MaxValue, so the mask fits a signed int
    /// and leaves bits 28 to 30 unused.
    /// </summary>
    [ProtoContract(Name = "TutorialFlags")]
    public enum TutorialFlags {
        [ProtoEnum(Name = "MainMenuTutor", Value = 1)]
        MainMenuTutor = 1,
        [ProtoEnum(Name = "PvEScreenTutor", Value = 2)]
        PvEScreenTutor = 2,
        [ProtoEnum(Name = "PvPScreenTutor", Value = 4)]
        PvPScreenTutor = 4,
        [ProtoEnum(Name = "PvPOpponentsTutor", Value = 8)]
        PvPOpponentsTutor = 8,
        [ProtoEnum(Name = "CustomizationTutor", Value = 16)]
        CustomizationTutor = 16,
        [ProtoEnum(Name = "StylesGroupsTutor", Value = 32)]
        StylesGroupsTutor = 32,
        [ProtoEnum(Name = "FightDescription", Value = 64)]
        FightDescription = 64,
        [ProtoEnum(Name = "FirstFight", Value = 128)]
        FirstFight = 128,
        [ProtoEnum(Name = "FirstSabre", Value = 256)]
        FirstSabre = 256,
        [ProtoEnum(Name = "FirstOneTouch", Value = 512)]
        FirstOneTouch = 512,
        [ProtoEnum(Name = "FirstNonStop", Value = 1024)]
        FirstNonStop = 1024,
        [ProtoEnum(Name = "FirstInfiniteHits", Value = 2048)]
        FirstInfiniteHits = 2048,
        [ProtoEnum(Name = "FirstSlideTap", Value = 4096)]
        FirstSlideTap = 4096,
        [ProtoEnum(Name = "FirstCup", Value = 8192)]
        FirstCup = 8192,
        [ProtoEnum(Name = "FirstTryCustomization", Value = 16384)]
        FirstTryCustomization = 16384,
        [ProtoEnum(Name = "FacebookLoginOffered", Value = 32768)]
        FacebookLoginOffered = 32768,
        [ProtoEnum(Name = "ClubScreenTutor", Value = 65536)]
        ClubScreenTutor = 65536,
        [ProtoEnum(Name = "FocusTutor", Value = 131072)]
        FocusTutor = 131072,
        [ProtoEnum(Name = "EnergyTutor", Value = 262144)]
        EnergyTutor = 262144,
        [ProtoEnum(Name = "FacebookClubScreen", Value = 524288)]
        FacebookClubScreen = 524288,
        [ProtoEnum(Name = "FacebookPvpScreen", Value = 1048576)]
        FacebookPvpScreen = 1048576,
        [ProtoEnum(Name = "IntroSequenceShow", Value = 2097152)]
        IntroSequenceShow = 2097152,
        [ProtoEnum(Name = "AchievementsTutor", Value = 4194304)]
        AchievementsTutor = 4194304,
        [ProtoEnum(Name = "ProfileTutor", Value = 8388608)]
        ProfileTutor = 8388608,
        [ProtoEnum(Name = "LisenceInfo", Value = 16777216)]
        LisenceInfo = 16777216,
        [ProtoEnum(Name = "LeaderboardsTutor", Value = 33554432)]
        LeaderboardsTutor = 33554432,
        /// <summary>
        /// This is bit 26, value 67108864, and it is one single bit like every other member.
        /// Testing it with &amp; says nothing about any other flag.
        /// </summary>
        [ProtoEnum(Name = "IntroPassed_SeenMaxLeagueTutorial", Value = 67108864)]
        IntroPassed_SeenMaxLeagueTutorial = 67108864,
        [ProtoEnum(Name = "SwipeUp", Value = 134217728)]
        SwipeUp = 134217728
    }
    /// <summary>
    /// Values 2 and 3 are unused, so the members are 0, 1 and 4 to 38, which is 37 in all. A table
    /// indexed by value needs 39 slots, not 37. A loop from 0 to the member count would also stop
    /// before the highest values and would pass through two numbers with no name.
    /// </summary>
    [ProtoContract(Name = "QuestType")]
    public enum QuestType {
        [ProtoEnum(Name = "WinCounter", Value = 0)]
        WinCounter = 0,
        [ProtoEnum(Name = "WinCounterFriends", Value = 1)]
        WinCounterFriends = 1,
        [ProtoEnum(Name = "WinWithoutDefend", Value = 4)]
        WinWithoutDefend = 4,
        [ProtoEnum(Name = "WinFlawless", Value = 5)]
        WinFlawless = 5,
        [ProtoEnum(Name = "BattleActionUse", Value = 6)]
        BattleActionUse = 6,
        [ProtoEnum(Name = "BattleActionWinUse", Value = 7)]
        BattleActionWinUse = 7,
        [ProtoEnum(Name = "WinStreak", Value = 8)]
        WinStreak = 8,
        [ProtoEnum(Name = "CompleteTutorial", Value = 9)]
        CompleteTutorial = 9,
        [ProtoEnum(Name = "WinWithStyleGroupType", Value = 10)]
        WinWithStyleGroupType = 10,
        [ProtoEnum(Name = "UseParry", Value = 11)]
        UseParry = 11,
        [ProtoEnum(Name = "ReachLevel", Value = 12)]
        ReachLevel = 12,
        [ProtoEnum(Name = "FacebookFriendBattle", Value = 13)]
        FacebookFriendBattle = 13,
        [ProtoEnum(Name = "CollectSet", Value = 14)]
        CollectSet = 14,
        [ProtoEnum(Name = "UpgradeStyle", Value = 15)]
        UpgradeStyle = 15,
        [ProtoEnum(Name = "SuperFastAttack", Value = 16)]
        SuperFastAttack = 16,
        [ProtoEnum(Name = "QuestFinishEvent", Value = 17)]
        QuestFinishEvent = 17,
        [ProtoEnum(Name = "QuestFinishMultistep", Value = 18)]
        QuestFinishMultistep = 18,
        [ProtoEnum(Name = "QuestPvpWin", Value = 19)]
        QuestPvpWin = 19,
        [ProtoEnum(Name = "QuestPvpFinishTournament", Value = 20)]
        QuestPvpFinishTournament = 20,
        [ProtoEnum(Name = "QuestFinishPvpQuests", Value = 21)]
        QuestFinishPvpQuests = 21,
        [ProtoEnum(Name = "QuestFinishClubMission", Value = 22)]
        QuestFinishClubMission = 22,
        [ProtoEnum(Name = "QuestInviteInClub", Value = 23)]
        QuestInviteInClub = 23,
        [ProtoEnum(Name = "QuestManyFriends", Value = 24)]
        QuestManyFriends = 24,
        [ProtoEnum(Name = "QuestCollectWeapons", Value = 25)]
        QuestCollectWeapons = 25,
        [ProtoEnum(Name = "QuestCollectBanners", Value = 26)]
        QuestCollectBanners = 26,
        [ProtoEnum(Name = "QuestCollectPirateSet", Value = 27)]
        QuestCollectPirateSet = 27,
        [ProtoEnum(Name = "QuestBuyColor", Value = 28)]
        QuestBuyColor = 28,
        [ProtoEnum(Name = "QuestOpenAllActions", Value = 29)]
        QuestOpenAllActions = 29,
        [ProtoEnum(Name = "QuestUseManyStyles", Value = 30)]
        QuestUseManyStyles = 30,
        [ProtoEnum(Name = "QuestFirstAttack", Value = 31)]
        QuestFirstAttack = 31,
        [ProtoEnum(Name = "QuestNonStopAttack", Value = 32)]
        QuestNonStopAttack = 32,
        [ProtoEnum(Name = "QuestManyPointsInTimed", Value = 33)]
        QuestManyPointsInTimed = 33,
        [ProtoEnum(Name = "QuestBlockAttack", Value = 34)]
        QuestBlockAttack = 34,
        [ProtoEnum(Name = "QuestUseFocus", Value = 35)]
        QuestUseFocus = 35,
        /// <summary>
        /// The last three members, 36 to 38, have no Quest prefix. They still continue the count
        /// directly from QuestUseFocus at 35.
        /// </summary>
        [ProtoEnum(Name = "ReachCity", Value = 36)]
        ReachCity = 36,
        [ProtoEnum(Name = "ReachEvent", Value = 37)]
        ReachEvent = 37,
        [ProtoEnum(Name = "BeatSpecificOpponent", Value = 38)]
        BeatSpecificOpponent = 38
    }
    /// <summary>
    /// There are six unlock conditions, numbered 0 to 5 without gaps. StyleLockGameStarted, at 0,
    /// is the C# default.
    /// </summary>
    [ProtoContract(Name = "StyleLockType")]
    public enum StyleLockType {
        [ProtoEnum(Name = "StyleLockGameStarted", Value = 0)]
        StyleLockGameStarted = 0,
        [ProtoEnum(Name = "StyleLockTutorialCompleted", Value = 1)]
        StyleLockTutorialCompleted = 1,
        [ProtoEnum(Name = "StyleLockWinsWithOtherStyle", Value = 2)]
        StyleLockWinsWithOtherStyle = 2,
        [ProtoEnum(Name = "StyleLockWinInPVP", Value = 3)]
        StyleLockWinInPVP = 3,
        [ProtoEnum(Name = "StyleLockWinInPVE", Value = 4)]
        StyleLockWinInPVE = 4,
        [ProtoEnum(Name = "StyleLockWinTournament", Value = 5)]
        StyleLockWinTournament = 5
    }
    /// <summary>
    /// There are four quest classes, numbered 0 to 3. PvpQuest, at 0, is the C# default.
    /// </summary>
    [ProtoContract(Name = "QuestClass")]
    public enum QuestClass {
        [ProtoEnum(Name = "PvpQuest", Value = 0)]
        PvpQuest = 0,
        [ProtoEnum(Name = "StyleGroupQuest", Value = 1)]
        StyleGroupQuest = 1,
        [ProtoEnum(Name = "Achievement", Value = 2)]
        Achievement = 2,
        [ProtoEnum(Name = "ChangeWeapon", Value = 3)]
        ChangeWeapon = 3
    }
    /// <summary>
    /// Draw takes 0, the C# default, so a result field that was never set reads as a draw rather
    /// than as GameResultNone, which is 3. Win is 1, Loose is 2 and Player2Lose is 4.
    /// </summary>
    [ProtoContract(Name = "EloRatingGameResult")]
    public enum EloRatingGameResult {
        [ProtoEnum(Name = "GameResultDraw", Value = 0)]
        GameResultDraw = 0,
        [ProtoEnum(Name = "GameResultWin", Value = 1)]
        GameResultWin = 1,
        [ProtoEnum(Name = "GameResultLoose", Value = 2)]
        GameResultLoose = 2,
        [ProtoEnum(Name = "GameResultNone", Value = 3)]
        GameResultNone = 3,
        [ProtoEnum(Name = "Player2Lose", Value = 4)]
        Player2Lose = 4
    }
    /// <summary>
    /// There are four notification timings, numbered 0 to 3. Default, at 0, is also the C# default.
    /// </summary>
    [ProtoContract(Name = "NotificationMessageType")]
    public enum NotificationMessageType {
        [ProtoEnum(Name = "Default", Value = 0)]
        Default = 0,
        [ProtoEnum(Name = "AfterBattle", Value = 1)]
        AfterBattle = 1,
        [ProtoEnum(Name = "PreBattle", Value = 2)]
        PreBattle = 2,
        [ProtoEnum(Name = "PreRound", Value = 3)]
        PreRound = 3
    }
    /// <summary>
    /// This is a separate bit mask from TutorialFlags, with seven single bits from 1 to 64. All
    /// seven together make 127. The same numbers mean different things in the two types: 1 is
    /// FeintTutoral here but MainMenuTutor in TutorialFlags. A value therefore has to stay with its
    /// own type, because an integer cast between them would not report the mismatch.
    /// </summary>
    [ProtoContract(Name = "TutorialActionFlags")]
    public enum TutorialActionFlags {
        [ProtoEnum(Name = "FeintTutoral", Value = 1)]
        FeintTutoral = 1,
        [ProtoEnum(Name = "DoubletTutoral", Value = 2)]
        DoubletTutoral = 2,
        [ProtoEnum(Name = "BeatTutoral", Value = 4)]
        BeatTutoral = 4,
        [ProtoEnum(Name = "RemiseTutoral", Value = 8)]
        RemiseTutoral = 8,
        [ProtoEnum(Name = "CounterTempTutoral", Value = 16)]
        CounterTempTutoral = 16,
        [ProtoEnum(Name = "VoltTutoral", Value = 32)]
        VoltTutoral = 32,
        [ProtoEnum(Name = "CounterCompleted", Value = 64)]
        CounterCompleted = 64
    }
    /// <summary>
    /// There are four sender kinds, numbered 0 to 3. Trainer, at 0, is the C# default.
    /// </summary>
    [ProtoContract(Name = "MessageEventSenderType")]
    public enum MessageEventSenderType {
        [ProtoEnum(Name = "Trainer", Value = 0)]
        Trainer = 0,
        [ProtoEnum(Name = "Manager", Value = 1)]
        Manager = 1,
        [ProtoEnum(Name = "Fencer", Value = 2)]
        Fencer = 2,
        [ProtoEnum(Name = "Letter", Value = 3)]
        Letter = 3
    }
    /// <summary>
    /// There are six trigger kinds, numbered 0 to 5 without gaps. UnlockedEvent, at 0, is the C#
    /// default, so an unassigned trigger reads as UnlockedEvent.
    /// </summary>
    [ProtoContract(Name = "MessageEventTriggerType")]
    public enum MessageEventTriggerType {
        [ProtoEnum(Name = "UnlockedEvent", Value = 0)]
        UnlockedEvent = 0,
        [ProtoEnum(Name = "StartedCampaignEvent", Value = 1)]
        StartedCampaignEvent = 1,
        [ProtoEnum(Name = "WonCampaignEvent", Value = 2)]
        WonCampaignEvent = 2,
        [ProtoEnum(Name = "LostCampaignEvent", Value = 3)]
        LostCampaignEvent = 3,
        [ProtoEnum(Name = "FirstRoundInEvent", Value = 4)]
        FirstRoundInEvent = 4,
        [ProtoEnum(Name = "CustomEvent", Value = 5)]
        CustomEvent = 5
    }
    /// <summary>
    /// The only member is 0, which is also the C# default. Every value this type can hold by name
    /// is therefore PointsDisplayTypeRegular.
    /// </summary>
    [ProtoContract(Name = "PointsDisplayType")]
    public enum PointsDisplayType {
        [ProtoEnum(Name = "PointsDisplayTypeRegular", Value = 0)]
        PointsDisplayTypeRegular = 0
    }
    /// <summary>
    /// There are six members, numbered 0 to 5. NotDefined sits at 3, not at 0, so the C# default of
    /// 0 reads as Man.
    /// </summary>
    [ProtoContract(Name = "PlayerChar")]
    public enum PlayerChar {
        [ProtoEnum(Name = "Man", Value = 0)]
        Man = 0,
        [ProtoEnum(Name = "Woman", Value = 1)]
        Woman = 1,
        [ProtoEnum(Name = "Shemale", Value = 2)]
        Shemale = 2,
        [ProtoEnum(Name = "NotDefined", Value = 3)]
        NotDefined = 3,
        [ProtoEnum(Name = "All", Value = 4)]
        All = 4,
        [ProtoEnum(Name = "FacebookFriend", Value = 5)]
        FacebookFriend = 5
    }
    /// <summary>
    /// There are two outcomes: TowerFinished is 0, which is also the C# default, and TowerFailed is
    /// 1.
    /// </summary>
    [ProtoContract(Name = "TowerMessage")]
    public enum TowerMessage {
        [ProtoEnum(Name = "TowerFinished", Value = 0)]
        TowerFinished = 0,
        [ProtoEnum(Name = "TowerFailed", Value = 1)]
        TowerFailed = 1
    }
    /// <summary>
    /// FrameNotActive is 0, so a frame state that was never assigned reads as not active. Damage is
    /// 1 and Block is 2.
    /// </summary>
    [ProtoContract(Name = "MoveFrameState")]
    public enum MoveFrameState {
        [ProtoEnum(Name = "FrameNotActive", Value = 0)]
        FrameNotActive = 0,
        [ProtoEnum(Name = "FrameDamage", Value = 1)]
        FrameDamage = 1,
        [ProtoEnum(Name = "FrameBlock", Value = 2)]
        FrameBlock = 2
    }
}
