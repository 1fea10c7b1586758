/*
 * Bridges game events to an analytics reporter: subclasses implement the abstract reporting
 * methods, and this base wires many of them to game modules. Start first has the DI container fill
 * the injected fields. It then reads each module from the shared logic context and subscribes
 * handlers to its events. OnDestroy removes the same handlers. Some events are adapted before they
 * reach a reporting method: screen events are split into open and close calls, a club mission
 * completion is looked up for its result, and a battle restart is reported with a count of one.
 * Methods that Start does not subscribe run only when other code calls them.
 */
using UnityEngine;
using DG.Tweening;
using UnityDI;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Modules;
using FacebookIntegration;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using PestelLib.Utils;
using UnityEngine.Networking;
using PestelLib.SharedLogicBase;

namespace Fencing
{
	public abstract class FencingStatsBase : MonoBehaviour, IFencingStats
	{
		/// <summary>
		/// These [Dependency] fields stay null until BuildUp runs at the top of Start, and both
		/// Start and OnDestroy dereference them.
		/// </summary>
		[Dependency] private Gui _gui;
		[Dependency] private SharedLogicCore _sharedLogicCore;
		[Dependency] private FacebookLogin _facebookLogin;
		/// <summary>
		/// Protected so subclasses can reach the mediator; Start hooks its RestartBattle event.
		/// </summary>
		[Dependency] protected GameBBMediator _gameBbMediator;
		
		/// <summary>
		/// Cached in Start so OnDestroy detaches from the same instances it attached to;
		/// CampaignModule is not cached and is read again from the context in both places.
		/// </summary>
		private TutorialModule _tutorialModule;
		private StyleModule _styleModule;
		private LockerModule _lockerModule;
		private CustomizationModule _customizationModule;
		private MoneyModule _moneyModule;
		private ClubModule _clubModule;
		private PropertyModule _propertyModule;
		private QuestModule _questModule;
		/// <summary>
		/// Two separate energy pools. Both report purchases through OnBuyEnergy, but only _energy
		/// also reports in-app energy purchases.
		/// </summary>
		private Energy _energy;
		private Energy _pvpEnergy;

		/// <summary>
		/// Virtual so subclasses can add setup. An override must call base.Start, or nothing is
		/// injected and no handler is subscribed.
		/// </summary>
		protected virtual void Start ()
		{
			// Must come first, because every [Dependency] field used below is null until the
			// container fills it.
			ContainerHolder.Container.BuildUp (this);
			
			_gui.OnScreenEvent += OnScreenEvent;

			_tutorialModule = _sharedLogicCore.Context.TutorialModule;
			_tutorialModule.OnActionLearned += OnTutorialActionFlagSet;
			_tutorialModule.OnTutorialFlagSet += OnTutorialFlagSet;

			_styleModule = _sharedLogicCore.Context.StyleModule;
			// The style event carries no data, so the OnStyleChanged adapter reads the current
			// group and style back from the module.
			_styleModule.OnStyleChanged += OnStyleChanged;

			_lockerModule = _sharedLogicCore.Context.LockerModule;
			_lockerModule.OnLockerUnlocked += OnLockerUnlocked;

			_customizationModule = _sharedLogicCore.Context.CustomizationModule;
			_customizationModule.OnCustomizationChanged += OnCustomizationEquipped;

			_moneyModule = _sharedLogicCore.Context.MoneyModule;
			_moneyModule.OnBuyMoneyPackage += OnBuyMoney;
			_moneyModule.OnSpentInapp += OnSpentInapp;

			_clubModule = _sharedLogicCore.Context.ClubModule;
			// Mission starts go straight to the reporting method, while completions pass through
			// OnMissionCompleted to fetch the result.
			_clubModule.OnMissionStarted += OnClubScreenMissionStarted;
			_clubModule.OnMissionCompleted += OnMissionCompleted;

			// Facebook events come from the injected login service, not from the shared logic
			// context.
			_facebookLogin.OnLogin += FacebookLogin;
			_facebookLogin.OnLogout += FacebookLogout;

			_propertyModule = _sharedLogicCore.Context.PropertyModule;
			_propertyModule.OnGotProperty += OnGotProperty;
			_propertyModule.OnBuyProperty += OnBuyProperty;

			_questModule = _sharedLogicCore.Context.QuestModule;
			_questModule.OnQuestCompleted += OnQuestCompleted;
			_questModule.OnQuestCompletedIncrement += OnQuestCompletedIncrement;
			_questModule.OnNewQuest += OnNewQuest;

			_energy = _sharedLogicCore.Context.Energy;
			_energy.OnBuyEnergy += OnBuyEnergy;
			_energy.OnBuyEnergyWithInapp += OnBuyEnergyWithInapp;

			_pvpEnergy = _sharedLogicCore.Context.PVPEnergy;
			// The PvP pool shares OnBuyEnergy with the regular pool and gets no in-app handler.
			_pvpEnergy.OnBuyEnergy += OnBuyEnergy;

			_gameBbMediator.RestartBattle += OnRestartBattle;
			// CampaignModule is read from the context here rather than cached, and OnDestroy reads
			// it again to remove these two handlers.
			_sharedLogicCore.Context.CampaignModule.OnUnlockCampaignEvent += UnlockCampaignEvent;
			_sharedLogicCore.Context.CampaignModule.OnLockerUnlocked += UnlockEquipment;
		}

		/// <summary>
		/// The restart event carries no count, so each restart is reported as OnRestart(1).
		/// </summary>
		private void OnRestartBattle () {
			OnRestart(1);
		}
		
		/// <summary>
		/// The completion event only carries the mission id, so the club module is asked for that
		/// mission's result before it is reported as the win flag.
		/// </summary>
		protected void OnMissionCompleted(string missionId)
		{
			OnClubMissionFinished(missionId, _clubModule.GetResult(missionId));
		}

		/// <summary>
		/// Reports the module's current style group and style at the time the event fires.
		/// </summary>
		protected void OnStyleChanged()
		{
			OnStyleSelected(_styleModule.CurrentStyleGroup, _styleModule.CurrentStyle);
		}

		/// <summary>
		/// Removes exactly the handlers added in Start, so the event sources stop calling into a
		/// destroyed component. It relies on Start having run, because the cached module fields are
		/// assigned only there.
		/// </summary>
		protected void OnDestroy()
		{
			_gui.OnScreenEvent -= OnScreenEvent;

			_tutorialModule.OnActionLearned -= OnTutorialActionFlagSet;
			_tutorialModule.OnTutorialFlagSet -= OnTutorialFlagSet;

			_styleModule.OnStyleChanged -= OnStyleChanged;
			_lockerModule.OnLockerUnlocked -= OnLockerUnlocked;

			_customizationModule.OnCustomizationChanged -= OnCustomizationEquipped;

			_moneyModule.OnBuyMoneyPackage -= OnBuyMoney;
			_moneyModule.OnSpentInapp -= OnSpentInapp;

			_clubModule.OnMissionStarted -= OnClubScreenMissionStarted;
			_clubModule.OnMissionCompleted -= OnMissionCompleted;

			_facebookLogin.OnLogin -= FacebookLogin;
			_facebookLogin.OnLogout -= FacebookLogout;

			_propertyModule.OnGotProperty -= OnGotProperty;
			_propertyModule.OnBuyProperty -= OnBuyProperty;

			_questModule.OnQuestCompleted -= OnQuestCompleted;
			_questModule.OnQuestCompletedIncrement -= OnQuestCompletedIncrement;
			_questModule.OnNewQuest -= OnNewQuest;

			_energy.OnBuyEnergy -= OnBuyEnergy;
			_energy.OnBuyEnergyWithInapp -= OnBuyEnergyWithInapp;
			_pvpEnergy.OnBuyEnergy -= OnBuyEnergy;

			_gameBbMediator.RestartBattle -= OnRestartBattle;
			_sharedLogicCore.Context.CampaignModule.OnUnlockCampaignEvent -= UnlockCampaignEvent;
			_sharedLogicCore.Context.CampaignModule.OnLockerUnlocked -= UnlockEquipment;
		}

		/// <summary>
		/// The handlers from here to OnQuestCompleted are subscribed in Start to the energy,
		/// property, money and quest module events.
		/// </summary>
		public abstract void OnBuyEnergyWithInapp(S.EnergyType energyType);

		public abstract void OnBuyProperty(string propId, bool spentInapp);

		public abstract void OnSpentInapp(S.MoneyType moneyType, int i);
		
		public abstract void OnNewQuest(string s);

		public abstract void OnQuestCompletedIncrement(string s, int i);

		public abstract void OnQuestCompleted(QuestDef questDef);

		#region Tutorial stats

		/// <summary>
		/// Start does not subscribe these tutorial step reports; they fire only when called
		/// directly.
		/// </summary>
		public abstract void OnGenderSelectionScreenLoaded();

		public abstract void OnGenderSelectionScreenClosed();

		public abstract void OnGenderSelected(S.PlayerChar gender);

		public abstract void OnFirstTutorialFightLoaded();

		public abstract void OnFirstTutorialFightFinished();

		public abstract void OnSecondTutorialFightLoaded();

		public abstract void OnSecondTutorialFightFinished();

		public abstract void OnTutorialFinished();

		#endregion

		/// <summary>
		/// Nothing in this class calls the menu and fight phase begin and end pairs.
		/// </summary>
		public abstract void MenuPhaseBegin();

		public abstract void MenuPhaseEnd();

		public abstract void FightPhaseBegin();

		public abstract void FightPhaseEnd();

		public abstract void OnScreenOpened(string screenType);

		/// <summary>
		/// Routes GUI screen events, using the screen GameObject's name as the screen type. Open
		/// reports an opening; Close and OpenClose both report a closing; any other event value is
		/// ignored.
		/// </summary>
		protected void OnScreenEvent(GameObject go, ScreenEvent screenEvent)
		{
			switch (screenEvent)
			{
			case ScreenEvent.Open:
				OnScreenOpened(go.name);
				break;
			case ScreenEvent.Close:
			case ScreenEvent.OpenClose:
				OnScreenClosed(go.name);
				break;
			}
		}

		public abstract void OnScreenClosed(string screenType);

		public abstract void OnActionUsed(S.BattleActionType battleActionType);

		public abstract void OnFirstActionUsed(S.BattleActionType battleActionType);

		public abstract void OnWin(int playerPoints, int opponentPoints, string aiPreset);

		public abstract void OnLoose(int playerPoints, int opponentPoints, string aiPreset);

		/// <summary>
		/// OnRestartBattle passes 1 here for each battle restart.
		/// </summary>
		public abstract void OnRestart(int retryCount);

		/// <summary>
		/// The tutorial module's flag-set event and action-learned event land in this method and
		/// the next one.
		/// </summary>
		public abstract void OnTutorialFlagSet(S.TutorialFlags step);

		public abstract void OnTutorialActionFlagSet(S.TutorialActionFlags flag);

		public abstract void SetUserId(string userId);

		/// <summary>
		/// Called by OnStyleChanged with the style module's current values.
		/// </summary>
		public abstract void OnStyleSelected(string styleGroup, string styleId);

		public abstract void OnLockerUnlocked(string lockerId);

		public abstract void OnCustomizationEquipped(S.CustomizationPart part, string customizationId, string customizationName);
		
		public abstract void OnPveEventStarted(string eventId, S.CampaignTier tier, S.CampaignEventType eventType, string styleGroupId, string styleId);

		public abstract void OnBuyMoney(S.MoneyType moneyType, int amount);

		public abstract void OnClubScreenMissionStarted(string missionId, int friendsCount, int friendsLevelSum);

		/// <summary>
		/// Called by OnMissionCompleted with the club module's result for the mission.
		/// </summary>
		public abstract void OnClubMissionFinished(string missionId, bool win);

		public abstract void OnPVPInvite();

		public abstract void OnPVPFightStarted(string tournamentId, int step, int rating);

		/// <summary>
		/// This method and FacebookLogout are hooked to the login service's OnLogin and OnLogout
		/// events.
		/// </summary>
		public abstract void FacebookLogin();

		public abstract void FacebookLogout();

		public abstract void OnGotProperty(string propertyId);

		/// <summary>
		/// Shared handler for both the regular and the PvP energy pools.
		/// </summary>
		public abstract void OnBuyEnergy(S.EnergyType energyType);

		public abstract void FirstBattleResults(int playerPoint, int opponentPoints);

		public abstract void OnActionUsedTower(S.BattleActionType battleActionType);

		public abstract void FirstBossFightWin(int tryCount);  

		public abstract void SecondBossFightWin(int tryCount);

		public abstract void TierBFight(); 

		public abstract void BlueEagleHelm();

		public abstract void BlueEagleJacket();

		public abstract void FirstBossFight(CampaignLevelDef leveldef);

		public abstract void FocusTutorCompleted();

		public abstract void OnBuyProduct(UnityEngine.Purchasing.Product product);

		public abstract void OnTutorialPhaseBegin();

		public abstract void OnTutorialPhaseEnd();

		public abstract void OnBeginTierA();

		public abstract void OnEndTierA();

		public abstract void OnBeginTierB();

		public abstract void OnEndTierB();

		public abstract void TotalFightTier(int count, int win, int lose, S.CampaignTier tier);

		public abstract void OnLogPayment(string productName, string productId, int quantity, double price, string currency, string transactionId);

		#region New Idle Report Stats

		/// <summary>
		/// In this region only UnlockCampaignEvent and UnlockEquipment are subscribed in Start,
		/// both to CampaignModule events.
		/// </summary>
		public abstract void StartIntroTutorial();

		public abstract void FirstTutorialPhases(string idMessage);

		public abstract void TutorialBasicShowMessage(S.CampaignEventType eventType, string idText, bool isType, int currentRepeats);

		public abstract void TutorialSecondMessage();
		
		public abstract void EnterRegistartionScreen();
		
		public abstract void ShowInputNameField();

		public abstract void HideInputNameField();

		public abstract void FirstMessageCampaign();

		public abstract void CampaignEventNotWin(string idEvent, RoundLogicBase roundLogic, bool isCampaign, S.EventState eventState);

		public abstract void StartFightCampaignEvent(string idEvent, S.EventState eventState, bool isCampaign);

		public abstract void UnlockCampaignEvent(string levelDef);
  
		public abstract void FlightToTier(string tier);  

		public abstract void UnlockEquipment(string lockerId);
  
		#endregion
	}
}
