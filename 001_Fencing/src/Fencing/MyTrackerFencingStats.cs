/*
 * Reports the game's analytics to myTracker and implements every reporting method of the stats
 * base. Start runs the base setup first, then creates and configures the tracker, registers an
 * attribution listener, sets the custom user id and calls Init last, so parameters are in place
 * before initialisation. Most overrides send one named event, with its values turned into strings
 * in a dictionary. Some filter by game state before sending, build the event name from an id, or
 * set a tracker parameter instead of sending an event.
 */
using System;
using System.Collections.Generic;
using Mycom.Tracker.Unity;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class MyTrackerFencingStats : FencingStatsBase
	{
		/// <summary>
		/// SDK key passed to MyTracker.Create in Start.
		/// </summary>
		private const string TrackerId = "<MYTRACKER_SDK_KEY>";
		
		/// <summary>
		/// An injected field separate from the base class's private one. It is used here for the
		/// user id, the quest style lookup and win statistics.
		/// </summary>
		[Dependency] private SharedLogicCore _sharedLogicCore;
		
		protected override void Start ()
		{
			// Runs first, so the base injection and event subscriptions are done before the
			// tracker is set up and _sharedLogicCore is read below.
			base.Start ();
			
			// Create must come before the params object is read, and all configuration comes
			// before Init.
			MyTracker.Create(TrackerId);         
			MyTrackerParams myTackerParams = MyTracker.MyTrackerParams;
			MyTracker.IsDebugMode = false;
			// Each attribution callback is forwarded as a Deeplink event carrying the deep link
			// string.
			MyTracker.SetAttributionListener((attribution) => {
				MyTracker.TrackEvent("Deeplink", new Dictionary<string, string> {
					{"Deeplink", attribution.Deeplink}
				});
			});
			var userId = _sharedLogicCore.Context.Queries.UserId;
			// Only a positive id is set; with 0 the custom user id stays unset until SetUserId is
			// called.
			if (userId > 0)
			{
				myTackerParams.CustomUserId = _sharedLogicCore.Context.Queries.UserId.ToString();
			}
			MyTracker.Init();
		}

		public override void OnBuyEnergyWithInapp(S.EnergyType energyType)
		{
			Mycom.Tracker.Unity.MyTracker.TrackEvent("BuyEnergyWithInapp",
				new Dictionary<string, string>{
					{"energyType",energyType.ToString() }
				});
		}

		public override void OnSpentInapp(S.MoneyType moneyType, int i)
		{
			Mycom.Tracker.Unity.MyTracker.TrackEvent("SpentInapp", new Dictionary<string, string> { {"moneyType", moneyType.ToString() }, {"amount", i.ToString() } });
		}

		public override void OnBuyProperty(string propId, bool spentInapp)
		{
			Mycom.Tracker.Unity.MyTracker.TrackEvent("BuyProp", 
				new Dictionary<string, string> { 
					{ "propertyId", propId },
					{ "spentInapp", spentInapp.ToString() }
				});
		}

		#region Tutorial stats

		public override void OnGenderSelectionScreenLoaded()
		{
			MyTracker.TrackEvent("TutorialGenderSelection");
		}

		public override void OnGenderSelectionScreenClosed()
		{
			MyTracker.TrackEvent("TutorialGenderSelection");
		}

		public override void OnGenderSelected(S.PlayerChar gender)
		{
			// Sets a tracker parameter rather than sending an event. Man maps to Male, and every
			// other value maps to Female.
			MyTracker.MyTrackerParams.Gender = gender == S.PlayerChar.Man ? GenderEnum.Male : GenderEnum.Female;
		}

		public override void OnFirstTutorialFightLoaded()
		{
			MyTracker.TrackEvent("TutorialFirstFight");
		}

		public override void OnFirstTutorialFightFinished()
		{
			MyTracker.TrackEvent("TutorialFirstFight");
		}

		public override void OnSecondTutorialFightLoaded()
		{
			MyTracker.TrackEvent("TutorialSecondFight");
		}

		public override void OnSecondTutorialFightFinished()
		{
			MyTracker.TrackEvent("TutorialSecondFight");
		}

		public override void OnTutorialFinished()
		{
			MyTracker.TrackEvent("FinishTutorial");
		}

		#endregion

		public override void MenuPhaseBegin()
		{
				MyTracker.TrackEvent("MenuPhase");
		}

		public override void MenuPhaseEnd()
		{
				MyTracker.TrackEvent("MenuPhase");
		}

		public override void FightPhaseBegin()
		{
				MyTracker.TrackEvent("FightPhase");
		}

		public override void FightPhaseEnd()
		{
				MyTracker.TrackEvent("FightPhase");
		}

		/// <summary>
		/// The screen type is the GameObject name passed by the base's OnScreenEvent.
		/// </summary>
		public override void OnScreenOpened(string screenType)
		{
			MyTracker.TrackEvent("Screen", new Dictionary<string, string> {{"screen", screenType}});
		}

		public override void OnScreenClosed(string screenType)
		{
			MyTracker.TrackEvent("Screen");
		}

		public override void OnActionUsed(S.BattleActionType battleActionType)
		{
			MyTracker.TrackEvent("ActionUsed", new Dictionary<string, string> { {"action", battleActionType.ToString()} });
		}

		public override void OnFirstActionUsed(S.BattleActionType battleActionType)
		{
			MyTracker.TrackEvent("FirstActionUsed", new Dictionary<string, string> { {"action", battleActionType.ToString()} });
		}

		public override void OnWin(int playerPoints, int opponentPoints, string aiPreset)
		{
			MyTracker.TrackEvent("Win", new Dictionary<string, string>
			{
				{"playerPoints", playerPoints.ToString()},
				{"opponentPoints", opponentPoints.ToString()},
				{"ai", aiPreset}
			});
		}

		public override void OnLoose(int playerPoints, int opponentPoints, string aiPreset)
		{
			MyTracker.TrackEvent("Loose", new Dictionary<string, string>
			{
				{"playerPoints", playerPoints.ToString()},
				{"opponentPoints", opponentPoints.ToString()},
				{"ai", aiPreset}
			});
		}

		public override void OnRestart(int retryCount)
		{
			MyTracker.TrackEvent("OnRestart", new Dictionary<string, string> { {"retryCount", retryCount.ToString()}});
		}
		
		public override void OnTutorialFlagSet(S.TutorialFlags step)
		{
			MyTracker.TrackEvent("TutorialFlagSet", new Dictionary<string, string> { {"flag", step.ToString()} });
		}

		public override void OnTutorialActionFlagSet(S.TutorialActionFlags flag)
		{
			MyTracker.TrackEvent("TutorialActionFlagSet", new Dictionary<string, string> { {"flag", flag.ToString()} });
		}

		/// <summary>
		/// Replaces any custom user id set in Start.
		/// </summary>
		public override void SetUserId(string userId)
		{
			MyTracker.MyTrackerParams.CustomUserId = userId;
		}

		public override void OnStyleSelected(string styleGroup, string styleId)
		{
			MyTracker.TrackEvent("StyleSelected", new Dictionary<string, string> { {"styleGroup", styleGroup}, {"styleId", styleId} });
		}

		public override void OnLockerUnlocked(string lockerId)
		{
			MyTracker.TrackEvent("LockerUnlocked", new Dictionary<string, string> { { "lockerId", lockerId } });
		}

		public override void OnCustomizationEquipped(S.CustomizationPart part, string customizationId, string customizationName)
		{
			MyTracker.TrackEvent("CustomizationEquipped", new Dictionary<string, string> { { "part", part.ToString() }, { "id", customizationId }, { "name", customizationName } });
		}

		public override void OnPveEventStarted(string eventId, S.CampaignTier tier, S.CampaignEventType eventType, string styleGroupId, string styleId)
		{
			// Sends two events: a general one keyed only by event type, then a detailed one. The
			// detailed one lowercases eventId, so a null id throws after the first event has
			// already been sent.
			MyTracker.TrackEvent("OnPveEvent", new Dictionary<string, string> { { "eventType", eventType.ToString() } });
			MyTracker.TrackEvent("OnPveEventStarted", new Dictionary<string, string>
			{
				{ "tier", tier.ToString() },
				{ "eventType", eventType.ToString() },
				{ "eventId", eventId.ToLower() },
				{ "styleGroupId", styleGroupId },
				{ "stlyeId", styleId }
			});
		}

		public override void OnBuyMoney(S.MoneyType moneyType, int amount)
		{
			MyTracker.TrackEvent("OnBuyMoney", new Dictionary<string, string>
			{
				{ "money", moneyType.ToString() },
				{ "amount", amount.ToString() },
			});
		}

		public override void OnClubScreenMissionStarted(string missionId, int friendsCount, int friendsLevelSum)
		{
			MyTracker.TrackEvent("ClubMissionStarted", new Dictionary<string, string>
			{
				{ "id", missionId },
				{ "friendsCount",  friendsCount.ToString() },
				{ "friendsLevelSum",  friendsLevelSum.ToString() },
			});
		}

		public override void OnClubMissionFinished(string missionId, bool win)
		{
			MyTracker.TrackEvent("ClubMissionFinished", new Dictionary<string, string>
			{
				{ "id", missionId },
				{ "win",  win.ToString() },
			});
		}

		public override void OnPVPInvite()
		{
			MyTracker.TrackEvent("PVPInvite");
		}

		public override void OnPVPFightStarted(string tournamentId, int step, int rating)
		{
			MyTracker.TrackEvent("PVPFightStarted", new Dictionary<string, string>
			{
					{"tournamentId", tournamentId},
					{"step", step.ToString()},
					{"rating", rating.ToString()}
			});
		}

		public override void FacebookLogin()
		{
			MyTracker.TrackEvent("FacebookLogin");
		}

		public override void FacebookLogout()
		{
			MyTracker.TrackEvent("FacebookLogout");
		}

		public override void OnGotProperty(string propertyId)
		{
			MyTracker.TrackEvent("GotProperty", new Dictionary<string, string>
			{
					{"id", propertyId}
			});
		}
		
		public override void OnNewQuest(string s)
		{
			MyTracker.TrackEvent("NewQuest", new Dictionary<string, string>
			{
					{"id", s}
			});
		}

		public override void OnQuestCompletedIncrement(string s, int i)
		{
			MyTracker.TrackEvent("QuestCompletedIncrement", new Dictionary<string, string>
			{
					{"id", s},
					{"count", i.ToString()},
			});
		}

		public override void OnQuestCompleted(QuestDef questDef)
		{
			MyTracker.TrackEvent("QuestCompleted", new Dictionary<string, string>
			{
					{"if", questDef.Id}
			});
			// When FencingStats.IsUnlockStyle returns a non-null id for this quest and the style
			// group defs, a second event is sent whose name is UnlockStyle_ plus that id, for
			// example UnlockStyle_abc for the id abc.
			var id = Fencing.FencingStats.IsUnlockStyle(questDef, _sharedLogicCore.Defs.StyleGroups);
			if (id != null)
			{
				MyTracker.TrackEvent("UnlockStyle_" + id);
			}
		}

		public override void OnBuyEnergy(S.EnergyType energyType)
		{
			MyTracker.TrackEvent("OnBuyEnergy", new Dictionary<string, string>
			{
					{"energyType", energyType.ToString()}
			});
		}

		public override void FirstBattleResults(int playerPoints, int opponentPoints)
		{
			MyTracker.TrackEvent("FirstBattleResults", new Dictionary<string, string>
			{
					{"playerPoints", playerPoints.ToString()},
					{"opponentPoints", opponentPoints.ToString()}
			});
		}

		public override void OnActionUsedTower(S.BattleActionType battleActionType)
		{
			MyTracker.TrackEvent("ActionUsedTower", new Dictionary<string, string> { { "action", battleActionType.ToString() } });
		}

		public override void FirstBossFightWin(int tryCount)
		{
			// Event names here and in the boss and equipment methods below are CustomEvent member
			// names turned into strings.
			MyTracker.TrackEvent(CustomEvent.FirstBossFightWin.ToString(), new Dictionary<string, string> { { "tryFirstBossWin", tryCount.ToString() } });
		}

		public override void SecondBossFightWin(int tryCount)
		{
			MyTracker.TrackEvent(CustomEvent.SecondBossFight.ToString(), new Dictionary<string, string> { { "trySecondBossWin", tryCount.ToString() } });
		}

		public override void TierBFight()
		{
			var str = string.Format("{0}_{1}",CustomEvent.TierBFight,_sharedLogicCore.Context.WinStatisticsModule.PVEWins);
		}

		public override void BlueEagleHelm()
		{
			MyTracker.TrackEvent(CustomEvent.BlueEagleHelm.ToString());
		}

		public override void BlueEagleJacket()
		{
			MyTracker.TrackEvent(CustomEvent.BlueEagleJacket.ToString());
		}

		public override void FirstBossFight(CampaignLevelDef leveldef)
		{
			// Only a level in the ladder section and tier A is reported; any other level sends
			// nothing.
			if (leveldef.CampaignSection == S.CampaignSection.CampaignSectionLadder && leveldef.Tier == S.CampaignTier.CampaignTierA)
			{
				MyTracker.TrackEvent(CustomEvent.FirstBossFight.ToString());
			}
		}

		public override void FocusTutorCompleted()
		{
			MyTracker.TrackEvent(CustomEvent.FocusTutorCompleted.ToString());
		}

		public override void OnTutorialPhaseBegin()
		{
			MyTracker.TrackEvent("TutorialPhase");
		}

		public override void OnTutorialPhaseEnd()
		{
			MyTracker.TrackEvent("TutorialPhase");
		}

		public override void OnBuyProduct (UnityEngine.Purchasing.Product product)
		{
			// A failure in purchase tracking is logged and swallowed, so it does not propagate to
			// the caller handling the purchase.
			try
			{
				Mycom.Tracker.Unity.MyTracker.TrackPurchaseEvent(product);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		public override void OnBeginTierA()
		{
			MyTracker.TrackEvent("TierALength");
		}

		public override void OnEndTierA()
		{
			MyTracker.TrackEvent("TierALength");
		}

		public override void OnBeginTierB()
		{
			MyTracker.TrackEvent("TierBLenght");
		}

		public override void OnEndTierB()
		{
			MyTracker.TrackEvent("TierBLenght");
		}

		public override void TotalFightTier(int count, int win, int lose, S.CampaignTier tier)
		{
			MyTracker.TrackEvent("TotalFightTier", new Dictionary<string, string>
			{
					{"currentTier", tier.ToString()},
					{"totalFight", count.ToString()},
					{"winFightCount", win.ToString()},
					{"loseFightCount", lose.ToString()},
			});
		}

		public override void OnLogPayment(string productName, string productId, int quantity, double price, string currency, string transactionId)
		{
			// The payment is sent as a custom event with fl.-prefixed keys. price.ToString uses
			// the current culture, so 4.99 can appear as 4,99 on some devices.
			MyTracker.TrackEvent("Flurry.purchase", new Dictionary<string, string>
			{
					{"fl.ProductName", productName},
					{"fl.ProductID", productId},
					{"fl.Quantity", quantity.ToString()},
					{"fl.Price", price.ToString()},
					{"fl.Currency", currency},
					{"fl.TransactionIdentifier", transactionId},
			});
		}

		public override void StartIntroTutorial()
		{
			MyTracker.TrackEvent("StartIntroTutorial");
		}

		public override void FirstTutorialPhases(string idMessage)
		{
			// The message id itself becomes the event name.
			MyTracker.TrackEvent(idMessage);
		}

		public override void TutorialBasicShowMessage(S.CampaignEventType eventType, string idText, bool isType, int currentRepeats)
		{
			// All four conditions must hold: the basics tutorial event type, this exact text id,
			// isType true, and currentRepeats 0. A repeat with currentRepeats 1 sends nothing.
			if (eventType == S.CampaignEventType.CampaignEventTypeTutorialBasics && 
				idText == "tutorial_fight_basics_attack_obj" &&
			    isType &&
			    currentRepeats == 0)
			{
				MyTracker.TrackEvent("TutorialBasicShowMessage");
			}
		}

		public override void TutorialSecondMessage()
		{
			MyTracker.TrackEvent("TutorialSecondMessage");
		}

		public override void EnterRegistartionScreen()
		{
			MyTracker.TrackEvent("EnterRegistartionScreen");
		}

		public override void ShowInputNameField()
		{
			MyTracker.TrackEvent("ShowInputNameField");
		}
		
		public override void HideInputNameField()
		{
			MyTracker.TrackEvent("HideInputNameField");
		}

		public override void FirstMessageCampaign()
		{
			MyTracker.TrackEvent("FirstMessageCampaign");
		}

		public override void CampaignEventNotWin(string idEvent, RoundLogicBase roundLogic, bool isCampaign, S.EventState eventState)
		{
			// True when the round's result code is Player2Lose or GameResultLoose.
			var isWin = roundLogic.GetResultCode() == S.EloRatingGameResult.Player2Lose || roundLogic.GetResultCode() == S.EloRatingGameResult.GameResultLoose;

			// Sends only for a campaign event in the Opened state. The name is the event id plus
			// _EventNotWin, so the id e1 gives e1_EventNotWin.
			if (isWin && isCampaign && eventState == S.EventState.Opened)
			{
				MyTracker.TrackEvent(idEvent+"_EventNotWin");
			} 
		}

		public override void StartFightCampaignEvent(string idEvent, S.EventState eventState, bool isCampaign)
		{
			// Uses the same filter as CampaignEventNotWin without the result check: Opened state
			// and campaign only, with the name built as id plus _EventStartFight.
			if (eventState == S.EventState.Opened && isCampaign)
			{
				MyTracker.TrackEvent(idEvent + "_EventStartFight");
			}
		}

		public override void UnlockCampaignEvent(string levelDef)
		{
			// The value from the campaign module's unlock event is used directly as the event
			// name.
			MyTracker.TrackEvent(levelDef);
		}

		public override void FlightToTier(string tier)
		{
			// For example, the tier A gives the event FlightTo_A.
			MyTracker.TrackEvent("FlightTo_"+tier);
		}

		public override void UnlockEquipment(string lockerId)
		{
			// For example, the locker id abc gives the event UnlockEquipment_abc.
			MyTracker.TrackEvent("UnlockEquipment_" + lockerId);
		}
	}
}
