/*
 * Numeric ids for analytics metrics. Only four members have explicit values, and every other
 * member is one more than the member before it. Inserting or removing a member therefore shifts
 * every later id up to the next explicit value.
 */
namespace Fencing
{
    public enum MetricId
    {
        /// <summary>
        /// Zero, the default value of the enum, has no name.
        /// </summary>
        MetricTutorialGenderSelection = 555,

        /// <summary>
        /// The five members after this one take the values 557 to 561.
        /// </summary>
        TutorialFirstFight = 556,
        MetricTutorialFirstFightEnd,
        MetricOnGenderSelected,
        MetricTutorialSecondFight,


        MetricFirstActionUsed,
        MetricFirstBattleResultsPlayerPoints,
        /// <summary>
        /// Set explicitly to 563 after 561, so no member has the value 562; the following members
        /// continue from 564.
        /// </summary>
        MetricTutorialSecondFightEnd = 563,
        MetricPveEventStartedTier,
        MetricClubScreenMissionStartedID,
        MetricClubMissionFinished,
        MetricClubScreenMissionStartedLevel,
        MetricPVPFightStartedTournamentId,
        MetricPVPFightStartedStep,
        MetricPVPFightStartedRating,
        MetricNewQuest,
        MetricQuestCompletedIncrement,
        MetricQuestCompleted,
        MetricBuyMoneyIngame,
        MetricBuyMoneyReal,

        MetricSessionEnd,
        MetricCloseMainMenu,
        MetricClosePVE,
        MetricClosePVP,
        MetricCloseClub,

        MetricFightPhase,

        /// <summary>
        /// Set explicitly to 583 after MetricFightPhase at 581, so 582 has no name.
        /// </summary>
        MetricOnLogin = 583,

        MetricStyleSelected,
        MetricStyleUsed,
        MetricActionUsed,

        MetricOnRestart,
        MetricOnWinAI,
        MetricOnWinPlayerPoints,
        MetricOnWinOpponentPoints,
        MetricOnLooseAI,
        MetricOnLoosePlayerPoints,
        MetricOnLooseOpponentPoints,
        MetricOnBuyPVEEnergy,
        MetricOnBuyPVPEnergy,
        MetricOnBuyForIngame,
        MetricOnBuyForReal,

        MetricLockerUnlocked,

        MetricBuyPropForGame,
        MetricBuyPropForInapp,
        MetricBuyEnergyForGame,
        MetricBuyEnergyForInapp,
        MetricFirstBattleResultsOpponentPoints,
        MetricPveEventStartedEventType,
        MetricPveEventStartedEventId,
        MetricPveEventStartedStyleGroupId,
        MetricPveEventStartedStlyeId,
        MetricClubMissionFinishedResult,
        MetricRegistrationCompleted,
        MetricFirstFightCompleted,
        MetricSecondLevelReached,
        MetricChampionshipCompleted,
        MetricLevel10Reached,
        /// <summary>
        /// Last member, with the value 614; a member appended after it would get 615.
        /// </summary>
        MetricFirstPaymentCompleted
    }
}
