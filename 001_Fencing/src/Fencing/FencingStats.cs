/*
 * Forwards gameplay, tutorial, purchase and screen events to up to three sinks: the injected
 * _myTrackerFencingStats, Analytics.Flurry.Instance events with string parameters, and numeric
 * metrics through _mrgs.AddMetric. For those metrics, string ids are turned into ints with
 * Crc32.Compute. Start creates the four StatTimer fields and sends a retention-day metric kept in
 * PlayerPrefs. Paired Loaded/Finished, Begin/End and Opened/Closed handlers share those timers and
 * Flurry timed events, so an end call closes what its start call opened. A few handlers set
 * shared-logic statistic flags through _commandProcessor so their "first" metrics go out once.
 * Static helpers map tutorial, level, equipment and quest data to event names, returning null when
 * no event applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityEngine;
using S;
using UnityDI;
using PestelLib.ServerClientUtils;
using PestelLib.ServerShared;
using PestelLib.SharedLogicBase;


namespace Fencing
{
	public class FencingStats : FencingStatsBase
	{
		/// <summary>
		/// These dependencies are filled by the container through the Dependency attribute, not by
		/// the empty constructor. Start and most handlers read them, so they must be injected
		/// before Start or any handler runs.
		/// </summary>
		[Dependency]
		private SharedTime _sharedTime;
		[Dependency]
		private MRGS _mrgs;
		[Dependency]
		private SharedLogicCore _sharedLogicCore;
		[Dependency]
		private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;
		[Dependency]
		private MyTrackerFencingStats _myTrackerFencingStats;

		/// <summary>
		/// Each timer is replaced by a new StatTimer in its Loaded, Begin or Opened handler, which
		/// restarts the clock. The matching end handler then reads it through TimeSinceStart. Start
		/// creates all four, so an end call that arrives without a start still has a timer to read.
		/// </summary>
		StatTimer _firstTutorialTimer;
		StatTimer _secondTutorialTimer;
		StatTimer _fightTimer;
		/// <summary>
		/// One timer is shared by every screen, so OnScreenClosed measures from the latest
		/// OnScreenOpened, whichever screen that call was for.
		/// </summary>
		StatTimer _screenTimer;

		public FencingStats ()
		{

		}

		protected override void Start ()
		{
			base.Start ();

			_firstTutorialTimer = new StatTimer ();
			_secondTutorialTimer = new StatTimer ();
			_fightTimer = new StatTimer ();
			_screenTimer = new StatTimer ();

			// Tags the Flurry session with the shared-logic user id. SetUserId can later replace
			// it with another string.
			Analytics.Flurry.Instance.LogUserID (_sharedLogicCore.Context.Queries.UserId.ToString ());

			// The -1 default means no key yet. On that first Start, the current shared time is
			// stored as Unix seconds cast to int, and every later retention day counts from it.
			int registrationTimestamp = PlayerPrefs.GetInt ("RegistrationTimestamp", -1);
			if (registrationTimestamp == -1) { // first login
				registrationTimestamp = (int)TimeUtils.ConvertToUnixTimestamp (_sharedTime.Now);
				PlayerPrefs.SetInt ("RegistrationTimestamp", registrationTimestamp);
			}

			DateTime registrationTime = TimeUtils.ConvertFromUnixTimestamp (registrationTimestamp);
			TimeSpan diff = _sharedTime.Now - registrationTime;

			// Rounds to the nearest whole day. For example, 30 hours after registration gives
			// TotalDays 1.25 and retentionDay 1, while 40 hours gives about 1.67 and day 2.
			int retentionDay = Mathf.RoundToInt ((float)diff.TotalDays);

			// Stored RetentionDay also starts at -1, so the first Start (retentionDay 0) sends day
			// 0.
			int actualRetentionDay = PlayerPrefs.GetInt ("RetentionDay", -1);

			// After that, a metric goes out only when the day number grows. Several launches on
			// the same day, or a clock set backwards, send nothing and leave the stored day
			// unchanged.
			if (retentionDay > actualRetentionDay) {
				PlayerPrefs.SetInt ("RetentionDay", retentionDay);
				_mrgs.AddMetric ((int)MetricsList.MRGS_RETENTION_DATE, retentionDay);
				Debug.LogWarning ("Send OnLogin: " + retentionDay);
			}
		}

		/// <summary>
		/// Maps a tutorial message id to the name of its CustomEvent; for example,
		/// "tutorial_basics_block" gives "TutorialBasicBlock". Any other id gives null, which
		/// FirstTutorialPhases uses to skip logging.
		/// </summary>
		public static string IsTutorialPhase (string id)
		{
			switch (id) {
			case "tutorial_intro":
				return CustomEvent.TutorialFirstMessage.ToString ();
			case "tutorial_basics_attack":
				return CustomEvent.TutorialBasicAttack.ToString ();
			case "tutorial_basics_block":
				return CustomEvent.TutorialBasicBlock.ToString ();
			case "tutorial_fight_basics_special":
				return CustomEvent.TutorialBasicSpecial.ToString ();
			case "tutorial_first_battle":
				return CustomEvent.TutorialFirstFight.ToString ();
			default:
				return null;
			}
		}

		/// <summary>
		/// Builds a "tier.level" label from 1-based positions. The tier number is the index of the
		/// matching CampaignTierDef plus one. The level number is the index of levelDef among only
		/// that tier's level defs, in list order. Example: tiers [A, B, C], tier B, B levels [b1,
		/// b2, b3] and levelDef "b3" give "2.3".
		/// </summary>
		public static string IsUnlockEvent (string levelDef, List<CampaignTierDef> tierDefs, List<CampaignLevelDef> levelDefs, CampaignTier tier)
		{
			int numberTire = 0;
			int numberLevel = 0;

			numberTire = tierDefs.FindIndex (x => x.Tier == tier) + 1;
			List<CampaignLevelDef> findLevel = levelDefs.FindAll (x => x.Tier == tier);
			numberLevel = findLevel.FindIndex (x => x.Id == levelDef) + 1;
			// A tier or level that is not found makes FindIndex return -1, so its number becomes 0
			// and the result is null rather than a label such as "0.2".
			if (numberTire <= 0 || numberLevel <= 0) {
				return null;
			}
			return numberTire + "." + numberLevel;
		}

		/// <summary>
		/// True when lockerId appears as LockerId on at least one customization, weapon or banner
		/// def. All three lists are searched even after an earlier list matched.
		/// </summary>
		public static bool IsUnlockEquipment (string lockerId, List<CustomizationDef> customizations, List<WeaponDef> weapons, List<BannerDef> banners)
		{
			bool custom = customizations.Exists (x => x.LockerId == lockerId) == true;
			bool weaponsExist = weapons.Exists (x => x.LockerId == lockerId) == true;
			bool bannerExist = banners.Exists (x => x.LockerId == lockerId) == true;
			return custom || weaponsExist || bannerExist;
		}

		/// <summary>
		/// Returns the Id of the style group whose QuestId equals the quest's RevenueId, and null
		/// for any other QuestClass.
		/// </summary>
		public static string IsUnlockStyle (QuestDef def, List<StyleGroupDef> styleDef)
		{
			if (def.QuestClass != QuestClass.StyleGroupQuest) {
				return null;
			}
			// For a StyleGroupQuest, First throws InvalidOperationException when no group matches.
			// The null check below therefore only catches a matching group whose Id is itself
			// null.
			string id = styleDef.First (x => x.QuestId == def.RevenueId).Id;
			if (id == null) {
				return null;
			}
			return id;
		}

		/// <summary>
		/// Reports an energy refill paid with in-app currency to all three sinks.
		/// </summary>
		public override void OnBuyEnergyWithInapp (EnergyType energyType)
		{
			_myTrackerFencingStats.OnBuyEnergyWithInapp (energyType);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.BuyEnergyWithInapp.ToString (), new Dictionary<string, string> () {
				{ "energyType", energyType.ToString () }
			});
			// EnergyTypePVP sends the red metric and every other energy type sends green. A second
			// metric then carries the energy type's int value as its third argument.
			if (energyType == EnergyType.EnergyTypePVP) {
				_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_ENERGY_RED);
			} else {
				_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_ENERGY_GREEN);
			}

			_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_ENERGY_WITH_INAPP, 1, (int)energyType);
		}

		/// <summary>
		/// Goes to Flurry only, with the money type and amount as string parameters.
		/// </summary>
		public override void OnSpentInapp (MoneyType moneyType, int i)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.SpentInapp.ToString (), new Dictionary<string, string> () {
				{ "moneyType", moneyType.ToString () },
				{ "amount", i.ToString () }
			});
		}

		/// <summary>
		/// The property id is hashed and passed as the third AddMetric argument. spentInapp chooses
		/// which of the two metrics receives it, while Flurry gets the flag as a string.
		/// </summary>
		public override void OnBuyProperty (string propId, bool spentInapp)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.BuyProp.ToString (), new Dictionary<string, string> () {
				{ "propertyId", propId },
				{ "spentInapp", spentInapp.ToString () }
			});
			if (spentInapp) {
				_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_PROP_INAPP, 1, (int)Crc32.Compute (propId));
			} else {
				_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_PROP, 1, (int)Crc32.Compute (propId));
			}
		}

		public override void OnGenderSelectionScreenLoaded ()
		{
			_myTrackerFencingStats.OnGenderSelectionScreenLoaded ();
			// Passing true opens a timed Flurry event, which OnGenderSelectionScreenClosed ends
			// under the same CustomEvent name.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TutorialGenderSelection.ToString (), true);
		}

		public override void OnGenderSelectionScreenClosed ()
		{
			_myTrackerFencingStats.OnGenderSelectionScreenClosed ();
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.TutorialGenderSelection.ToString ());
			_mrgs.AddMetric ((int)MetricsList.MRGS_GENDER_TUTORIAL_CLOSED);
		}

		public override void OnGenderSelected (PlayerChar gender)
		{
			_myTrackerFencingStats.OnGenderSelected (gender);
			// PlayerChar.Man maps to Male here and to 0 in the metric below. Every other
			// PlayerChar value maps to Female and 1.
			Analytics.Flurry.Instance.LogUserGender (gender == PlayerChar.Man
				? Analytics.UserGender.Male
				: Analytics.UserGender.Female);
			_mrgs.AddMetric ((int)MetricsList.MRGS_GENDER_SELECTED, 1, gender == PlayerChar.Man ? 0 : 1);
		}

		public override void OnFirstTutorialFightLoaded ()
		{
			_myTrackerFencingStats.OnFirstTutorialFightLoaded ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TutorialFirstFight.ToString (), true);
			// A new timer restarts the clock, so OnFirstTutorialFightFinished reports time since
			// the latest load, not since Start.
			_firstTutorialTimer = new StatTimer ();

			_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_TUTORIAL_LOADED);
		}

		public override void OnFirstTutorialFightFinished ()
		{
			_myTrackerFencingStats.OnFirstTutorialFightFinished ();
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.TutorialFirstFight.ToString ());

			// Closes the timed event opened in OnFirstTutorialFightLoaded and sends the elapsed
			// time as the metric value. If Loaded never ran, the timer is the one made in Start,
			// so the value counts from Start.
			_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_TUTORIAL_FINISHED, _firstTutorialTimer.TimeSinceStart);
		}


		public override void OnSecondTutorialFightLoaded ()
		{
			_myTrackerFencingStats.OnSecondTutorialFightLoaded ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TutorialSecondFight.ToString (), true);
			// Same pattern as the first tutorial fight, with its own timer and event name, so the
			// two fights can overlap without resetting each other.
			_secondTutorialTimer = new StatTimer ();

			_mrgs.AddMetric ((int)MetricsList.MRGS_SECOND_TUTORIAL_LOADED);
		}

		public override void OnSecondTutorialFightFinished ()
		{
			_myTrackerFencingStats.OnSecondTutorialFightFinished ();
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.TutorialSecondFight.ToString ());

			// Reads _secondTutorialTimer, which only OnSecondTutorialFightLoaded and Start create.
			_mrgs.AddMetric ((int)MetricsList.MRGS_SECOND_TUTORIAL_FINISHED, _secondTutorialTimer.TimeSinceStart);
		}

		public override void OnTutorialFinished ()
		{
			_myTrackerFencingStats.OnTutorialFinished ();
			// A single untimed event. Unlike the phase handlers below, it has no matching end
			// call.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FinishTutorial.ToString ());
		}

		/// <summary>
		/// OnTutorialPhaseBegin/End, MenuPhaseBegin/End and FightPhaseBegin/End each pair a timed
		/// Flurry event by name. Only the fight pair also measures time with a StatTimer.
		/// </summary>
		public override void OnTutorialPhaseBegin ()
		{
			_myTrackerFencingStats.OnTutorialPhaseBegin ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TutorialPhase.ToString (), true);
		}

		public override void OnTutorialPhaseEnd ()
		{
			_myTrackerFencingStats.OnTutorialPhaseEnd ();
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.TutorialPhase.ToString ());
		}

		public override void MenuPhaseBegin ()
		{
			_myTrackerFencingStats.MenuPhaseBegin ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.MenuPhase.ToString (), true);
		}

		public override void MenuPhaseEnd ()
		{
			_myTrackerFencingStats.MenuPhaseEnd ();
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.MenuPhase.ToString ());
		}

		public override void FightPhaseBegin ()
		{
			_myTrackerFencingStats.FightPhaseBegin ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FightPhase.ToString (), true);
			// Restarts _fightTimer, so FightPhaseEnd reports the length of the most recent fight.
			_fightTimer = new StatTimer ();

		}

		public override void FightPhaseEnd ()
		{
			_myTrackerFencingStats.FightPhaseEnd ();
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.FightPhase.ToString ());
			// The elapsed fight time is the metric value. A FightPhaseEnd without a Begin counts
			// from Start, or from the previous Begin.
			_mrgs.AddMetric ((int)MetricsList.MRGS_FIGHT_FINISHED, _fightTimer.TimeSinceStart);
		}

		public override void OnScreenOpened (string screenType)
		{
			_myTrackerFencingStats.OnScreenOpened (screenType);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.Screen.ToString (), new Dictionary<string, string> () {
				{ "screen", screenType }
			});
			// Restarts the shared screen timer. Opening a second screen before the first closes
			// moves its start point too.
			_screenTimer = new StatTimer ();
		}

		public override void OnScreenClosed (string screenType)
		{
			_myTrackerFencingStats.OnScreenClosed (screenType);
			// Flurry gets one Screen event name for every screen, so the end call carries no
			// screen type.
			Analytics.Flurry.Instance.EndLogEvent (CustomEvent.Screen.ToString ());
			// Only these four screen names, matched exactly and case-sensitively, send a duration
			// metric, each to its own metric id. Other screens still reach the tracker and Flurry
			// but send no duration.
			if (screenType == "MainMenuScreen") {
				_mrgs.AddMetric ((int)MetricsList.MRGS_SCREEN_MAIN_MENU, _screenTimer.TimeSinceStart);
			} else if (screenType == "CampaignMMXScreen") {
				_mrgs.AddMetric ((int)MetricsList.MRGS_SCREEN_CAMPAIGN, _screenTimer.TimeSinceStart);
			} else if (screenType == "PvpScreen") {
				_mrgs.AddMetric ((int)MetricsList.MRGS_SCREEN_PLAY, _screenTimer.TimeSinceStart);
			} else if (screenType == "ClubScreen") {
				_mrgs.AddMetric ((int)MetricsList.MRGS_SCREEN_CLUB, _screenTimer.TimeSinceStart);
			}
		}

		public override void OnActionUsed (BattleActionType battleActionType)
		{
			_myTrackerFencingStats.OnActionUsed (battleActionType);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.ActionUsed.ToString (), new Dictionary<string, string> () {
				{ "action", battleActionType.ToString () }
			});
			// The action enum's int value goes as the third argument, so each action type is
			// reported apart from the others.
			_mrgs.AddMetric ((int)MetricsList.MRGS_ACTION_USED, 1, (int)battleActionType);
		}

		public override void OnFirstActionUsed (BattleActionType battleActionType)
		{
			_myTrackerFencingStats.OnFirstActionUsed (battleActionType);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FirstActionUsed.ToString (), new Dictionary<string, string> () {
				{ "action", battleActionType.ToString () }
			});
			// Same shape as OnActionUsed, but it reports under the first-action event and metric.
			_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_ACTION_USED, 1, (int)battleActionType);
		}

		public override void OnWin (int playerPoints, int opponentPoints, string aiPreset)
		{
			_myTrackerFencingStats.OnWin (playerPoints, opponentPoints, aiPreset);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.Win.ToString (), new Dictionary<string, string> () {
				{ "playerPoints", playerPoints.ToString () },
				{ "opponentPoints", opponentPoints.ToString () },
				{ "ai", aiPreset },
			});
			// The AI preset name is hashed into the third argument. The two point totals are sent
			// as values of separate metrics.
			_mrgs.AddMetric ((int)MetricsList.MRGS_WIN_AGAINST, 1, (int)Crc32.Compute (aiPreset));
			_mrgs.AddMetric ((int)MetricsList.MRGS_WIN_PLAYER_POINTS, playerPoints);
			_mrgs.AddMetric ((int)MetricsList.MRGS_WIN_OPPONENT_POINTS, opponentPoints);

			// Both OnWin and OnLoose end with these two calls. The one-time flags are therefore
			// set after the first finished fight on their level, whatever the outcome.
			TryNotifyFirstFight ();
			TryNotifyFirstChampionship ();
		}

		/// <summary>
		/// Runs only when _gameBbMediator.CurrentLevelId is exactly "ladder1_group". If the
		/// shared-logic statistic flag is not yet set, it sets the flag through a
		/// CommandSetStatisticFlag and sends the first-championship metric. Later calls see the
		/// flag and do nothing, which keeps the metric one-time for as long as the flag stays set.
		/// </summary>
		void TryNotifyFirstChampionship ()
		{
			if (_gameBbMediator.CurrentLevelId == "ladder1_group") {
				if (!_sharedLogicCore.Context.Queries.IsStatisticFlagSet ((int)StatisticsFlags.STATISTIC_FLAG_FIRST_CHAMPIONSHIP_WIN)) {
					_commandProcessor.ExecuteCommand (new CommandSetStatisticFlag () {
						Flag = (int)PestelLib.SharedLogic.StatisticsFlags.STATISTIC_FLAG_FIRST_CHAMPIONSHIP_WIN,
					}, null);
					_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_CHAMPIONSHIP_WIN);
				}
			}
		}

		/// <summary>
		/// Same pattern as TryNotifyFirstChampionship, but for level "test1" with the first-fight
		/// flag and metric.
		/// </summary>
		void TryNotifyFirstFight ()
		{
			if (_gameBbMediator.CurrentLevelId == "test1") {
				if (!_sharedLogicCore.Context.Queries.IsStatisticFlagSet ((int)StatisticsFlags.STATISTIC_FLAG_FIRST_FIGHT_WIN)) {
					_commandProcessor.ExecuteCommand (new CommandSetStatisticFlag () {
						Flag = (int)PestelLib.SharedLogic.StatisticsFlags.STATISTIC_FLAG_FIRST_FIGHT_WIN,
					}, null);
					_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_FIGHT_WIN);
				}
			}
		}

		public override void OnLoose (int playerPoints, int opponentPoints, string aiPreset)
		{
			_myTrackerFencingStats.OnLoose (playerPoints, opponentPoints, aiPreset);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.Loose.ToString (), new Dictionary<string, string> () {
				{ "playerPoints", playerPoints.ToString () },
				{ "opponentPoints", opponentPoints.ToString () },
				{ "ai", aiPreset },
			});
			// Mirrors OnWin with the loss metrics. The same AI preset hashing lets win and loss
			// counts be compared per preset.
			_mrgs.AddMetric ((int)MetricsList.MRGS_LOOSE_AGAINST, 1, (int)Crc32.Compute (aiPreset));
			_mrgs.AddMetric ((int)MetricsList.MRGS_LOOSE_PLAYER_POINTS, playerPoints);
			_mrgs.AddMetric ((int)MetricsList.MRGS_LOOSE_OPPONENT_POINTS, opponentPoints);

			TryNotifyFirstFight ();
			TryNotifyFirstChampionship ();
		}

		public override void OnRestart (int retryCount)
		{
			_myTrackerFencingStats.OnRestart (retryCount);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.OnRestart.ToString (), new Dictionary<string, string> () {
				{ "retryCount", retryCount.ToString () }
			});
			// retryCount is the metric value, and the hashed current level id is the third
			// argument, so retries are keyed by level.
			_mrgs.AddMetric ((int)MetricsList.MRGS_RESTART_BATTLE, retryCount, (int)Crc32.Compute (_gameBbMediator.CurrentLevelId));
		}

		public override void OnTutorialFlagSet (TutorialFlags step)
		{
			_myTrackerFencingStats.OnTutorialFlagSet (step);
			// The step's enum name is the only Flurry parameter.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TutorialFlagSet.ToString (), new Dictionary<string, string> () {
				{ "flag", step.ToString () }
			});
		}

		/// <summary>
		/// Unlike OnTutorialFlagSet, this reaches Flurry only.
		/// </summary>
		public override void OnTutorialActionFlagSet (TutorialActionFlags flag)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TutorialActionFlagSet.ToString (), new Dictionary<string, string> () {
				{ "flag", flag.ToString () }
			});
		}

		/// <summary>
		/// Replaces the user id that Start logged, for both the tracker and Flurry.
		/// </summary>
		public override void SetUserId (string userId)
		{
			_myTrackerFencingStats.SetUserId (userId);
			Analytics.Flurry.Instance.LogUserID (userId);
		}

		public override void OnStyleSelected (string styleGroup, string styleId)
		{
			_myTrackerFencingStats.OnStyleSelected (styleGroup, styleId);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.StyleSelected.ToString (), new Dictionary<string, string> () {
				{ "styleGroup", styleGroup },
				{ "styleId", styleId },
			});
			// Only styleGroup is hashed into the metric. styleId reaches the tracker and Flurry
			// only.
			_mrgs.AddMetric ((int)MetricsList.MRGS_STYLE_SELECTED, 1, (int)Crc32.Compute (styleGroup));
		}

		/// <summary>
		/// No tracker call here. The locker id goes to Flurry as given and to the metric as a hash.
		/// </summary>
		public override void OnLockerUnlocked (string lockerId)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.LockerUnlocked.ToString (), new Dictionary<string, string> () {
				{ "lockerId", lockerId },
			});
			_mrgs.AddMetric ((int)MetricsList.MRGS_UNLOCKED_LOCKER, 1, (int)Crc32.Compute (lockerId));
		}

		/// <summary>
		/// Flurry only. Nothing is sent to _mrgs or the tracker.
		/// </summary>
		public override void OnCustomizationEquipped (CustomizationPart part, string customizationId, string customizationName)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.CustomizationEquipped.ToString (), new Dictionary<string, string> () {
				{ "part", part.ToString () },
				{ "id", customizationId },
				{ "name", customizationName },
			});
		}

		/// <summary>
		/// Sends two Flurry events: a short one with just the event type, then a detailed one. Six
		/// metrics follow.
		/// </summary>
		public override void OnPveEventStarted (string eventId, CampaignTier tier, CampaignEventType eventType, string styleGroupId, string styleId)
		{
			_myTrackerFencingStats.OnPveEventStarted (eventId, tier, eventType, styleGroupId, styleId);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.OnPveEvent.ToString (), new Dictionary<string, string> () {
				{ "eventType", eventType.ToString () },
			});
			Analytics.Flurry.Instance.LogEvent (CustomEvent.OnPveEventStarted.ToString (), new Dictionary<string, string> () {
				{ "tier", tier.ToString () },
				{ "eventType", eventType.ToString () },
				{ "eventId", eventId.ToLower () },
				{ "styleGroupId", styleGroupId },
				{ "stlyeId", styleId },
			});
			// This metric hashes styleGroupId as given, while EVENT_STARTED_BY_STYLE_GROUP_ID
			// below hashes it lower-cased. For example, "Sabre" and "sabre" share a bucket only in
			// the lower-cased metric.
			_mrgs.AddMetric ((int)MetricsList.MRGS_STYLE_GROUP_IN_BATTLE, 1, (int)Crc32.Compute (styleGroupId));
			// EVENT_STARTED and EVENT_STARTED_BY_TIER both take the tier's int value as their
			// third argument.
			_mrgs.AddMetric ((int)MetricsList.EVENT_STARTED, 1, (int)tier);
			_mrgs.AddMetric ((int)MetricsList.EVENT_STARTED_BY_TIER, 1, (int)tier);
			// eventId, styleGroupId and styleId are lower-cased before hashing. A null value for
			// any of them throws at its ToLower call, after the earlier sends have already gone
			// out.
			_mrgs.AddMetric ((int)MetricsList.EVENT_STARTED_BY_EVENT_ID, 1, (int)Crc32.Compute (eventId.ToLower ()));
			_mrgs.AddMetric ((int)MetricsList.EVENT_STARTED_BY_STYLE_GROUP_ID, 1, (int)Crc32.Compute (styleGroupId.ToLower ()));
			_mrgs.AddMetric ((int)MetricsList.EVENT_STARTED_BY_STYLE_ID, 1, (int)Crc32.Compute (styleId.ToLower ()));
		}

		public override void OnBuyMoney (MoneyType moneyType, int amount)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.BuyMoney.ToString (), new Dictionary<string, string> () {
				{ "money", moneyType.ToString () },
				{ "amount", amount.ToString () },
			});

			// Real money adds its amount to the dublons metric and in-game money to credits. Any
			// other MoneyType sends no amount metric but still reaches the first-money check
			// below.
			switch (moneyType) {
			case MoneyType.MoneyTypeReal:
				_mrgs.AddMetric ((int)MetricsList.MRGS_EARNED_DUBLONS, amount);
				break;
			case MoneyType.MoneyTypeIngame:
				_mrgs.AddMetric ((int)MetricsList.MRGS_EARNED_CREDITS, amount);
				break;
			}

			// Set once for the first purchase of any money type, using the same flag pattern as
			// TryNotifyFirstFight.
			if (!_sharedLogicCore.Context.Queries.IsStatisticFlagSet ((int)StatisticsFlags.STATISTIC_FLAG_FIRST_MONEY_EARNED)) {
				_commandProcessor.ExecuteCommand (new CommandSetStatisticFlag () {
					Flag = (int)PestelLib.SharedLogic.StatisticsFlags.STATISTIC_FLAG_FIRST_MONEY_EARNED,
				}, null);
				_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_MONEY_EARNED);
			}
		}

		/// <summary>
		/// No tracker call here. friendsCount goes only to Flurry, while friendsLevelSum is also
		/// sent to _mrgs as a metric value.
		/// </summary>
		public override void OnClubScreenMissionStarted (string missionId, int friendsCount, int friendsLevelSum)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.ClubMissionStarted.ToString (), new Dictionary<string, string> () {
				{ "id", missionId },
				{ "friendsCount", friendsCount.ToString () },
				{ "friendsLevelSum", friendsLevelSum.ToString () },
			});

			_mrgs.AddMetric ((int)MetricsList.MRGS_EVENT_MISSION_STARTED, 1, (int)Crc32.Compute (missionId));
			_mrgs.AddMetric ((int)MetricsList.MRGS_FRIENDS_LEVEL, friendsLevelSum);
		}

		public override void OnClubMissionFinished (string missionId, bool win)
		{
			_myTrackerFencingStats.OnClubMissionFinished (missionId, win);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.ClubMissionFinished.ToString (), new Dictionary<string, string> () {
				{ "id", missionId },
				{ "win", win.ToString() },
			});

			_mrgs.AddMetric ((int)MetricsList.MRGS_EVENT_MISSION_FINISHED, 1, (int)Crc32.Compute (missionId));
			// The win result becomes the third argument as 1 or 0.
			_mrgs.AddMetric ((int)MetricsList.MRGS_MISSION_IS_WIN, 1, win ? 1 : 0);
		}

		public override void OnPVPInvite ()
		{
			_myTrackerFencingStats.OnPVPInvite ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.PVPInvite.ToString ());
		}

		public override void OnPVPFightStarted (string tournamentId, int step, int rating)
		{
			_myTrackerFencingStats.OnPVPFightStarted (tournamentId, step, rating);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.PVPFightStarted.ToString (), new Dictionary<string, string> () {
				{ "tournamentId", tournamentId },
				{ "step", step.ToString () },
				{ "rating", rating.ToString () },
			});

			_mrgs.AddMetric ((int)MetricsList.MRGS_PVP_FIGHT_STARTED, 1, (int)Crc32.Compute (tournamentId));
			// step goes as the third argument of the rating-value metric, while rating itself is
			// the value of MRGS_PVP_FIGHT_RATING.
			_mrgs.AddMetric ((int)MetricsList.MRGS_PVP_FIGHT_RATING_VALUE, 1, step);
			_mrgs.AddMetric ((int)MetricsList.MRGS_PVP_FIGHT_RATING, rating);
		}

		/// <summary>
		/// The two login handlers send untimed Flurry events only.
		/// </summary>
		public override void FacebookLogin ()
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FacebookLogin.ToString ());
		}

		public override void FacebookLogout ()
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FacebookLogout.ToString ());
		}

		/// <summary>
		/// Flurry only, with the property id as given.
		/// </summary>
		public override void OnGotProperty (string propertyId)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.GotProperty.ToString (), new Dictionary<string, string> () {
				{ "id", propertyId },
			});
		}

		public override void OnNewQuest (string s)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.NewQuest.ToString (), new Dictionary<string, string> () {
				{ "id", s },
			});

			// The quest id s is hashed into the third argument, with a count of 1.
			_mrgs.AddMetric ((int)MetricsList.MRGS_NEW_QUEST, 1, (int)Crc32.Compute (s));
		}

		public override void OnQuestCompletedIncrement (string s, int i)
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.QuestCompletedIncrement.ToString (), new Dictionary<string, string> () {
				{ "id", s },
				{ "count", i.ToString () },
			});

			// i is the metric value, so one call can add several completions for quest s.
			_mrgs.AddMetric ((int)MetricsList.MRGS_COMPLETED_QUEST, i, (int)Crc32.Compute (s));
		}

		public override void OnQuestCompleted (PestelLib.SharedLogic.Defs.QuestDef questDef)
		{
			// The parameter key is "if", and it carries the quest Id.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.QuestCompleted.ToString (), new Dictionary<string, string> () {
				{ "if", questDef.Id },
			});
			// For style-group quests, a second Flurry event named "UnlockStyle_" plus the group Id
			// is sent. If IsUnlockStyle throws because no group matches, the tracker and metric
			// calls below do not run.
			string id = IsUnlockStyle (questDef, _sharedLogicCore.Defs.StyleGroups);
			if (id != null) {
				Analytics.Flurry.Instance.LogEvent ($"UnlockStyle_{id}");
			}

			_myTrackerFencingStats.OnQuestCompleted (questDef);
			_mrgs.AddMetric ((int)MetricsList.MRGS_COMPLETED_QUEST_ID, 1, (int)Crc32.Compute (questDef.Id));
		}

		public override void OnBuyEnergy (EnergyType energyType)
		{
			// Same red/green split as OnBuyEnergyWithInapp, but it reports under OnBuyEnergy and
			// MRGS_BUY_ENERGY and does not call the tracker.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.OnBuyEnergy.ToString (), new Dictionary<string, string> () {
				{ "energyType", energyType.ToString () },
			});
			if (energyType == EnergyType.EnergyTypePVP) {
				_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_ENERGY_RED);
			} else {
				_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_ENERGY_GREEN);
			}

			_mrgs.AddMetric ((int)MetricsList.MRGS_BUY_ENERGY, 1, (int)energyType);
		}

		public override void FirstBattleResults (int playerPoints, int opponentPoints)
		{
			_myTrackerFencingStats.FirstBattleResults (playerPoints, opponentPoints);
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FirstBattleResults.ToString (), new Dictionary<string, string> {
				{ "playerPoints", playerPoints.ToString () },
				{ "opponentPoints", opponentPoints.ToString () },
			});

			// playerPoints goes to two metrics. opponentPoints reaches Flurry and the tracker
			// only.
			_mrgs.AddMetric ((int)MetricsList.MRGS_FIRST_BATTLE_PLAYER_RESULT, playerPoints);
			_mrgs.AddMetric ((int)MetricsList.MRGS_FIGHT_RESULT, playerPoints);
		}

		public override void OnActionUsedTower (BattleActionType battleActionType)
		{
			_myTrackerFencingStats.OnActionUsedTower (battleActionType);
			// Flurry and tracker only. Tower actions send no _mrgs metric, unlike OnActionUsed.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.ActionUsedTower.ToString (), new Dictionary<string, string> () {
				{ "action", battleActionType.ToString () }
			});
		}

		public override void FirstBossFightWin (int tryCount)
		{
			// Flurry is called before the tracker here, the reverse of most handlers. The try
			// count is the only parameter.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FirstBossFightWin.ToString (), new Dictionary<string, string> () {
				{ "tryFirstBossWin", tryCount.ToString () }
			});
			_myTrackerFencingStats.FirstBossFightWin (tryCount);
		}

		public override void SecondBossFightWin (int tryCount)
		{
			// The Flurry event name comes from CustomEvent.SecondBossFight, and the try count is
			// keyed "trySecondBossWin".
			Analytics.Flurry.Instance.LogEvent (CustomEvent.SecondBossFight.ToString (), new Dictionary<string, string> () {
				{ "trySecondBossWin", tryCount.ToString () }
			});
			_myTrackerFencingStats.SecondBossFightWin (tryCount);
		}

		public override void TierBFight ()
		{
			// The tracker is the only sink this method sends to.
			_myTrackerFencingStats.TierBFight ();
			var key = $"{CustomEvent.TierBFight}_{_sharedLogicCore.Context.WinStatisticsModule.PVEWins}";
		}

		public override void BlueEagleHelm ()
		{
			_myTrackerFencingStats.BlueEagleHelm ();
			// BlueEagleHelm also calls the tracker, while BlueEagleJacket below reaches Flurry
			// only.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.BlueEagleHelm.ToString ());
		}

		public override void BlueEagleJacket ()
		{
			Analytics.Flurry.Instance.LogEvent (CustomEvent.BlueEagleJacket.ToString ());
		}

		public override void FirstBossFight (PestelLib.SharedLogic.Defs.CampaignLevelDef leveldef)
		{
			// Only a level in the ladder section and tier A triggers the event. Any other level
			// def is ignored by both sinks.
			if (leveldef.CampaignSection == CampaignSection.CampaignSectionLadder && leveldef.Tier == CampaignTier.CampaignTierA) {
				Analytics.Flurry.Instance.LogEvent (CustomEvent.FirstBossFight.ToString ());
				_myTrackerFencingStats.FirstBossFight (leveldef);
			}
		}

		public override void FocusTutorCompleted ()
		{
			_myTrackerFencingStats.FocusTutorCompleted ();
			Analytics.Flurry.Instance.LogEvent (CustomEvent.FocusTutorCompleted.ToString ());
		}

		public override void OnBuyProduct(UnityEngine.Purchasing.Product product)
		{
			// Purchases are forwarded to the tracker only. Flurry receives payment data through
			// OnLogPayment instead.
			_myTrackerFencingStats.OnBuyProduct (product);
		}

		public override void OnBeginTierA()
		{
			_myTrackerFencingStats.OnBeginTierA();
			// The timed event opened here is closed by OnEndTierA under the same name.
			Analytics.Flurry.Instance.LogEvent(CustomEvent.TierALength.ToString(),true);
		}

		public override void OnEndTierA()
		{
			_myTrackerFencingStats.OnEndTierA();
			Analytics.Flurry.Instance.EndLogEvent(CustomEvent.TierALength.ToString());
		}

		public override void OnBeginTierB()
		{
			_myTrackerFencingStats.OnBeginTierB();
			// Both tier B calls use the TierBLenght name, which must be identical on both sides
			// for the timed event to close.
			Analytics.Flurry.Instance.LogEvent(CustomEvent.TierBLenght.ToString(),true);
		}

		public override void OnEndTierB()
		{
			_myTrackerFencingStats.OnEndTierB();
			Analytics.Flurry.Instance.EndLogEvent(CustomEvent.TierBLenght.ToString());
		}

		public override void TotalFightTier(int count, int win, int lose, CampaignTier tier)
		{
			// The tier, total, won and lost fight counts go to Flurry as strings before the
			// tracker receives the same values.
			Analytics.Flurry.Instance.LogEvent (CustomEvent.TotalFightTier.ToString (), new Dictionary<string, string>
				{{
				"currentTier",tier.ToString()
				},
				{
				"totalFight",count.ToString()
				},
				{
				"winFight",win.ToString()
				},
				{
				"loseFight",lose.ToString()
				}
				});
			_myTrackerFencingStats.TotalFightTier (count, win, lose, tier);
		}

		public override void OnLogPayment(
			string productName,
			string productId,
			int quantity,
			double price,
			string currency,
			string transactionId)
		{
			_myTrackerFencingStats.OnLogPayment (productName, productId, quantity, price, currency, transactionId);
			// The event name and the fl.-prefixed keys are literal strings, not CustomEvent names.
			// Quantity and price are turned into strings by concatenation, which formats the
			// double with the current culture, so 0.99 may appear as "0,99".
			Analytics.Flurry.Instance.LogEvent ("Flurry.purchase", new Dictionary<string, string> {
				{ "fl.ProductName", productName },
				{ "fl.ProductID", productId },
				{ "fl.Quantity", "" + quantity },
				{ "fl.Price", "" + price },
				{ "fl.Currency", currency },
				{ "fl.TransactionIdentifier", transactionId },
			});
		}

		public override void StartIntroTutorial()
		{
			// This event name is a literal string, not a CustomEvent value.
			Analytics.Flurry.Instance.LogEvent("StartIntroTutorial");
			_myTrackerFencingStats.StartIntroTutorial ();
		}

		public override void FirstTutorialPhases(string idMessage)
		{
			// Only ids known to IsTutorialPhase are forwarded, and under their CustomEvent name
			// rather than the raw message id.
			string staticId = IsTutorialPhase(idMessage);
			if (staticId != null) {
				Analytics.Flurry.Instance.LogEvent(staticId);
				_myTrackerFencingStats.FirstTutorialPhases (staticId);
			}
		}

		public override void TutorialBasicShowMessage(S.CampaignEventType eventType, string idText, bool isType, int currentRepeats)
		{
			// All four conditions must hold: a tutorial-basics event, the attack objective text,
			// isType set and currentRepeats equal to 0. Only the first showing of that message is
			// logged.
			if (eventType == S.CampaignEventType.CampaignEventTypeTutorialBasics &&
			    idText == "tutorial_fight_basics_attack_obj" &&
			    isType &&
			    currentRepeats == 0) {
				Analytics.Flurry.Instance.LogEvent("TutorialBasicShowMessage");
				_myTrackerFencingStats.TutorialBasicShowMessage (eventType, idText, isType, currentRepeats);
			}

		}

		public override void TutorialSecondMessage()
		{
			// From here to FirstMessageCampaign, each handler logs a literal event name equal to
			// its method name. Renaming either the literal or the method therefore changes the
			// reported name independently.
			Analytics.Flurry.Instance.LogEvent("TutorialSecondMessage");
			_myTrackerFencingStats.TutorialSecondMessage ();
		}

		public override void EnterRegistartionScreen()
		{
			Analytics.Flurry.Instance.LogEvent("EnterRegistartionScreen");
			_myTrackerFencingStats.EnterRegistartionScreen ();
		}

		public override void ShowInputNameField()
		{
			Analytics.Flurry.Instance.LogEvent("ShowInputNameField");
			_myTrackerFencingStats.ShowInputNameField ();
		}

		public override void HideInputNameField()
		{
			Analytics.Flurry.Instance.LogEvent("HideInputNameField");
			_myTrackerFencingStats.HideInputNameField ();
		}
			
		public override void FirstMessageCampaign()
		{
			Analytics.Flurry.Instance.LogEvent("FirstMessageCampaign");
			_myTrackerFencingStats.FirstMessageCampaign ();
		}

		public override void CampaignEventNotWin(string idEvent, RoundLogicBase roundLogic, bool isCampaign, EventState eventState)
		{
			
			// A loss here means GetResultCode is Player2Lose or GameResultLoose. Every other
			// result code logs nothing.
			bool niceLose = roundLogic.GetResultCode() == EloRatingGameResult.Player2Lose || roundLogic.GetResultCode() == EloRatingGameResult.GameResultLoose;

			if (niceLose) {
				// Only opened campaign events are reported, as a per-event name with the suffix
				// "_EventNotWin".
				if (isCampaign && eventState == EventState.Opened)
				{
					
					Analytics.Flurry.Instance.LogEvent(idEvent+"_EventNotWin");
					_myTrackerFencingStats.CampaignEventNotWin(idEvent, roundLogic, isCampaign, eventState);
				}
			}
		}


		public override void StartFightCampaignEvent(string idEvent, EventState eventState, bool isCampaign)
		{
			// Uses the same opened-campaign filter as CampaignEventNotWin, without the result
			// check. The event is named idEvent plus "_EventStartFight".
			if (eventState == EventState.Opened && isCampaign) {
				
				Analytics.Flurry.Instance.LogEvent(idEvent+"_EventStartFight");
				_myTrackerFencingStats.StartFightCampaignEvent (idEvent, eventState, isCampaign);
			}
		}

		public override void UnlockCampaignEvent (string levelDef)
		{
			// The tier passed in is the campaign module's current tier. A levelDef from another
			// tier gets level number 0, so IsUnlockEvent returns null and nothing is logged.
			string idEvent = IsUnlockEvent (levelDef, _sharedLogicCore.Defs.LevelTiers,  _sharedLogicCore.Defs.LevelDefs,
				_sharedLogicCore.Context.CampaignModule.GetCurrentTierDef().Tier);
			if (idEvent != null) {
				// A match is logged as the bare "tier.level" label, such as "2.3", used as the
				// Flurry event name and passed to the tracker.
				Analytics.Flurry.Instance.LogEvent (idEvent);
				_myTrackerFencingStats.UnlockCampaignEvent (idEvent);
			}
		}

		public override void FlightToTier (string tier)
		{
			// The event name is "FlightTo_" followed by the tier string as given.
			Analytics.Flurry.Instance.LogEvent ($"FlightTo_{tier}");
			_myTrackerFencingStats.FlightToTier (tier);
		}

		public override void UnlockEquipment (string lockerId)
		{
			// Logs "UnlockEquipment_" plus the locker id only for lockers used by at least one
			// customization, weapon or banner def. Any other locker id sends nothing from this
			// method.
			bool unlockEquipment = IsUnlockEquipment (lockerId, _sharedLogicCore.Defs.CustomizationDefs, _sharedLogicCore.Defs.WeaponDefs, _sharedLogicCore.Defs.Banners);
			if (unlockEquipment) {
				Analytics.Flurry.Instance.LogEvent ($"UnlockEquipment_{lockerId}");
				_myTrackerFencingStats.UnlockEquipment (lockerId);
			}
		}
	}

}
