/*
 * Analytics sink that the game calls at tutorial steps, menu and fight phases, screen changes,
 * fight results, purchases, quests and campaign progress. Every member returns void, so a caller
 * gets nothing back from a report. Several members come in pairs, such as MenuPhaseBegin and
 * MenuPhaseEnd, FightPhaseBegin and FightPhaseEnd, OnScreenOpened and OnScreenClosed, and the tier
 * begin and end calls.
 */
using UnityEngine;
using S;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;

namespace Fencing
{
    public interface IFencingStats
    {
        /// <summary>
        /// Gender selection screen: load and close markers, then the chosen PlayerChar.
        /// </summary>
        void OnGenderSelectionScreenLoaded();
        void OnGenderSelectionScreenClosed();
        void OnGenderSelected(PlayerChar gender);

        void OnFirstTutorialFightLoaded();
        void OnFirstTutorialFightFinished();

        void OnSecondTutorialFightLoaded();
        void OnSecondTutorialFightFinished();

        void OnTutorialFinished();

        void MenuPhaseBegin();
        void MenuPhaseEnd();
        void FightPhaseBegin();
        void FightPhaseEnd();

        void OnScreenOpened(string screenType);
        void OnScreenClosed(string screenType);

        /// <summary>
        /// These are two separate calls, and the interface does not make OnFirstActionUsed imply
        /// OnActionUsed, so a caller reporting a first use decides whether to send both.
        /// </summary>
        void OnActionUsed(BattleActionType battleActionType);
        void OnFirstActionUsed(BattleActionType battleActionType);

        /// <summary>
        /// Both sides' scores and the AI preset string; OnRestart takes the retry count instead.
        /// </summary>
        void OnWin(int playerPoints, int opponentPoints, string aiPreset);
        void OnLoose(int playerPoints, int opponentPoints, string aiPreset);
        void OnRestart(int retryCount);

        void OnTutorialFlagSet(S.TutorialFlags step);
        void OnTutorialActionFlagSet(S.TutorialActionFlags flag);

        void SetUserId(string userId);

        void OnStyleSelected(string styleGroup, string styleId);
        void OnLockerUnlocked(string lockerId);

        void OnCustomizationEquipped(CustomizationPart part, string customizationId, string customizationName);

        void OnPveEventStarted(string eventId, CampaignTier tier, CampaignEventType eventType,
            string styleGroup, string styleId);

        /// <summary>
        /// Money purchases carry a type and an amount; in-app spending is reported separately,
        /// through OnSpentInapp, the spentInapp flag of OnBuyProperty, and OnBuyEnergyWithInapp.
        /// </summary>
        void OnBuyMoney(MoneyType moneyType, int amount);
        void OnClubScreenMissionStarted(string missionId, int friendsCount, int friendsLevelSum);
        void OnClubMissionFinished(string missionId, bool win);

        void OnPVPInvite();
        void OnPVPFightStarted(string tournamentId, int step, int rating);

        void FacebookLogin();
        void FacebookLogout();
        void OnGotProperty(string propertyId);
        void OnNewQuest(string s);
        void OnQuestCompletedIncrement(string s, int i);
        void OnQuestCompleted(QuestDef questDef);

        void OnBuyEnergy(EnergyType energyType);
        void FirstBattleResults(int playerPoint, int opponentPoints);
        void OnSpentInapp(MoneyType moneyType, int i);
        void OnBuyProperty(string propId, bool spentInapp);
        void OnBuyEnergyWithInapp(EnergyType energyType);
        void OnActionUsedTower(BattleActionType battleActionType);

        void FirstBossFightWin(int tryCount);
        void SecondBossFightWin(int tryCount);
        void TierBFight();
        void BlueEagleHelm();
        void BlueEagleJacket();

        void FirstBossFight(CampaignLevelDef leveldef);
        void FocusTutorCompleted();
        /// <summary>
        /// Purchases reach this interface in two forms: a Unity IAP Product here, or the separate
        /// fields of OnLogPayment, with the price as a double.
        /// </summary>
        void OnBuyProduct(UnityEngine.Purchasing.Product product);

        void OnTutorialPhaseBegin();
        void OnTutorialPhaseEnd();
        void OnBeginTierA();
        void OnEndTierA();
        void OnBeginTierB();
        void OnEndTierB();

        /// <summary>
        /// Fight totals for one campaign tier: the count, wins and losses, exactly as the caller
        /// supplies them.
        /// </summary>
        void TotalFightTier(int count, int win, int lose, S.CampaignTier tier);

        void OnLogPayment(string productName, string productId, int quantity, double price, string currency, string transactionId);
        void StartIntroTutorial();
        void FirstTutorialPhases(string idMessage);
        void TutorialBasicShowMessage(CampaignEventType eventType, string idText, bool isType, int currentRepeats);
        void TutorialSecondMessage();
        void EnterRegistartionScreen();
        void ShowInputNameField();
        void HideInputNameField();
        void FirstMessageCampaign();
        /// <summary>
        /// Receives the RoundLogicBase itself rather than scores, along with the event state and a
        /// campaign flag.
        /// </summary>
        void CampaignEventNotWin(string idEvent, RoundLogicBase roundLogic, bool isCampaign, S.EventState eventState);
        void StartFightCampaignEvent(string idEvent, S.EventState eventState, bool isCampaign);

        /// <summary>
        /// The campaign event, tier and equipment are passed as plain strings.
        /// </summary>
        void UnlockCampaignEvent(string levelDef);
        void FlightToTier(string tier);
        void UnlockEquipment(string lockerId);
    }
}
