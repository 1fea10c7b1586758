/*
 * Drives one club mission's display and lifecycle. ClubMissionModel reads an S.ClubMissionState
 * and its ClubMission definition, fills a ClubMissionContext once, and then refreshes its
 * time-dependent fields on every Update call. Update also notices the moment a started mission
 * runs out and sends the completion command exactly once per model. StartMission sends the chosen
 * friends with the start command, then reads the timestamp and result back from the shared logic.
 * GetRevenue claims the reward and asks the owner to drop the model through OnRemove.
 */
using System.Collections.Generic;
using System.Linq;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.Localization;
using PestelLib.Utils;
using System;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class ClubMissionContext : UiData.Context, UiData.IModelReference
	{
		/// <summary>
		/// A plain field, unlike the bindable properties below.
		/// </summary>
		public string Id;
		readonly UiData.Property<string> _privateNameProperty = new UiData.Property<string>();
		public UiData.Property<string> NameProperty { get { return _privateNameProperty; } }
		public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }
		readonly UiData.Property<int> _privateProbabilityProperty = new UiData.Property<int>();
		public UiData.Property<int> ProbabilityProperty { get { return _privateProbabilityProperty; } }
		public int Probability { get { return ProbabilityProperty.GetValue(); } set { ProbabilityProperty.SetValue(value); } }
		readonly UiData.Property<int> _privateDifficultyProperty = new UiData.Property<int>();
		public UiData.Property<int> DifficultyProperty { get { return _privateDifficultyProperty; } }
		public int Difficulty { get { return DifficultyProperty.GetValue(); } set { DifficultyProperty.SetValue(value); } }
		readonly UiData.Property<string> _privateLocalizedDifficultyProperty = new UiData.Property<string>();
		public UiData.Property<string> LocalizedDifficultyProperty { get { return _privateLocalizedDifficultyProperty; } }
		public string LocalizedDifficulty { get { return LocalizedDifficultyProperty.GetValue(); } set { LocalizedDifficultyProperty.SetValue(value); } }
		readonly UiData.Property<string> _privateTimeProperty = new UiData.Property<string>();
		public UiData.Property<string> TimeProperty { get { return _privateTimeProperty; } }
		public string Time { get { return TimeProperty.GetValue(); } set { TimeProperty.SetValue(value); } }
		readonly UiData.Property<string> _privateDurationProperty = new UiData.Property<string>();
		public UiData.Property<string> DurationProperty { get { return _privateDurationProperty; } }
		public string Duration { get { return DurationProperty.GetValue(); } set { DurationProperty.SetValue(value); } }
		readonly UiData.Property<RevenueContext> _privateRevenueProperty = new UiData.Property<RevenueContext>();
		public UiData.Property<RevenueContext> RevenueProperty { get { return _privateRevenueProperty; } }
		public RevenueContext Revenue { get { return RevenueProperty.GetValue(); } set { RevenueProperty.SetValue(value); } }
		readonly UiData.Property<bool> _privateWasStartedProperty = new UiData.Property<bool>();
		public UiData.Property<bool> WasStartedProperty { get { return _privateWasStartedProperty; } }
		public bool WasStarted { get { return WasStartedProperty.GetValue(); } set { WasStartedProperty.SetValue(value); } }
		readonly UiData.Property<bool> _privateFinishedProperty = new UiData.Property<bool>();
		public UiData.Property<bool> FinishedProperty { get { return _privateFinishedProperty; } }
		public bool Finished { get { return FinishedProperty.GetValue(); } set { FinishedProperty.SetValue(value); } }
		readonly UiData.Property<bool> _privateResultProperty = new UiData.Property<bool>();
		public UiData.Property<bool> ResultProperty { get { return _privateResultProperty; } }
		public bool Result { get { return ResultProperty.GetValue(); } set { ResultProperty.SetValue(value); } }
		readonly UiData.Property<int> _privateSlotIdProperty = new UiData.Property<int>();
		public UiData.Property<int> SlotIdProperty { get { return _privateSlotIdProperty; } }
		public int SlotId { get { return SlotIdProperty.GetValue(); } set { SlotIdProperty.SetValue(value); } }
		readonly UiData.Property<bool> _privateIsItemPrizeProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsItemPrizeProperty { get { return _privateIsItemPrizeProperty; } }
		public bool IsItemPrize { get { return IsItemPrizeProperty.GetValue(); } set { IsItemPrizeProperty.SetValue(value); } }
		
		readonly UiData.Property<bool> _privateIsRealProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsRealProperty { get { return _privateIsRealProperty; } }
		public bool IsReal { get { return IsRealProperty.GetValue(); } set { IsRealProperty.SetValue(value); } }
		readonly UiData.Property<bool> _privateIsIngameProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsIngameProperty { get { return _privateIsIngameProperty; } }
		public bool IsIngame { get { return IsIngameProperty.GetValue(); } set { IsIngameProperty.SetValue(value); } }
		readonly UiData.Property<bool> _privateIsSliderBlinkingProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsSliderBlinkingProperty { get { return _privateIsSliderBlinkingProperty; } }
		public bool IsSliderBlinking { get { return IsSliderBlinkingProperty.GetValue(); } set { IsSliderBlinkingProperty.SetValue(value); } }
		public object Model { get; private set; }

		public ClubMissionContext(object model)
		{
			Model = model;
		}
	}

	public class ClubMissionModel
	{
		[Dependency]
		private Definitions _defs;

		[Dependency]
		private SharedTime _time;

		[Dependency]
		private SharedLogicCore _sharedLogicCore;

		[Dependency]
		private CommandProcessor _commandProcessor;

		[Dependency]
		private PushNotificationsTracker _notificationsTracker;

		[Dependency]
		private PestelLib.Localization.LocalizationData _localizationData;

		private ClubMission _def;
		private S.ClubMissionState _state;
		/// <summary>
		/// The Finished value seen on the last Update, so the completion command fires only when
		/// Finished turns from false to true. For a mission already finished when the model is
		/// built, this happens in the constructor's Update call.
		/// </summary>
		private bool _finished;

		/// <summary>
		/// These default to no-op delegates, so invoking them without any subscriber does not
		/// throw.
		/// </summary>
		public Action<ClubMissionModel> OnRemove = x => { };
		public Action OnStartMission = () => { };
		public Action OnFinishedMission = () => { };
		/// <summary>
		/// The friends sent on the mission. The win probability reads this list, and while it is
		/// empty StartMission refuses to start.
		/// </summary>
		public List<S.SportsmanState> Friends = new List<S.SportsmanState>();

		public ClubMissionModel(S.ClubMissionState state)
		{
			ContainerHolder.Container.BuildUp(this);
			_state = state;
			// First throws if no definition has this id.
			_def = _defs.ClubMission.First(x => x.Id == state.Id);

			// Maps the definition's difficulty to tier 0, 2 or 4. For example, 0.1 gives 0, 0.3
			// gives 2 and 0.6 gives 4. Exactly 0.2 gives 0, because the <= test comes first. The
			// tier then picks the localization key, such as level_skill_2.
			int difficulty = 0;
			if (_def.Difficulty <= 0.2)
			{
				difficulty = 0;
			}
			else if (_def.Difficulty >= 0.5)
			{
				difficulty = 4;
			}
			else
			{
				difficulty = 2;
			}

			// MissionDuration is in milliseconds, and 10000 ticks make one millisecond. So 60 s
			// with no perk gives 60000 ms, which is 600,000,000 ticks, one minute.
			ViewModel = new ClubMissionContext(this)
			{
				Id = state.Id,
				WasStarted = state.WasStarted,
				Name = _def.Name,
				Difficulty = difficulty,
				LocalizedDifficulty = _localizationData.Get("level_skill_" + difficulty),
				Duration = FormatTime.Format(new TimeSpan(this.MissionDuration * 10000)),
				Result = _state.Result,
				SlotId = _def.SlotId
			};
			
			// Each possible revenue's icon sets one of three flags. The flags are only ever set
			// true, so several can be true at once, and an unrecognised icon counts as an item
			// prize.
			var revenues = _sharedLogicCore.Context.ClubModule.GetPossibleRevenues(state.Id);
			
			foreach(var revenue in revenues)
			{
				var revenueDef = _defs.Revenues.First(x => x.Id == revenue.RevenueId);
				switch(revenueDef.Icon)
				{
					case "MoneyTypeIngame":
						ViewModel.IsIngame = true;
					break;
					case "MoneyTypeReal":
						ViewModel.IsReal = true;
					break;
					default:
						ViewModel.IsItemPrize = true;
					break;
				}
			}
			
			Update();
		}

		public ClubMissionContext ViewModel { get; private set; }

		public void Update()
		{
			// The completion command is sent only on the transition, not on every Update after the
			// end.
			if (!_finished && Finished)
			{
				_commandProcessor.ExecuteCommand(new S.CommandClubCompleteMission { MissionId = _state.Id });
				OnFinishedMission();
			}

			_finished = Finished;
			ViewModel.Finished = Finished;
			// TimeToComplete is not clamped, so this value goes negative once the mission's time
			// has run out.
			ViewModel.Time = FormatTime.Format(TimeToComplete());
			// Recomputed on each Update because the Friends list can change between calls.
			ViewModel.Probability = ProbabilityPercent;
			ViewModel.WasStarted = _state.WasStarted;
			// The slider blinks while the mission runs.
			ViewModel.IsSliderBlinking = ViewModel.Finished == false  && _state.WasStarted;
		}

		public string Id
		{
			get { return _state.Id; }
		}

		private long MissionDuration
		{
			get
			{
				// The perk coefficient shortens the mission, and a null coefficient counts as 0.
				// For example, a Duration of 100 s with a coefficient of 0.25 gives 100 * 1000 *
				// 0.75 = 75000 ms.
				var coeff = _sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.PerkClubMissionsSpeed);
				float plus = 1 - (coeff ?? 0f);
				return (long)(_def.Duration * 1000 * plus);
			}
		}

		[BindableMethod]
		public void StartMission()
		{
			// With no friends, only the message box is shown and no command is sent.
			if (this.Friends.Count == 0)
			{
				MessageBoxScreen.Show("club_mission_not_enough_friends_caption", "club_mission_not_enough_friends_desc", null, null, null, null, () => { });
				return;
			}

			var command = new S.CommandClubStartMission {MissionId = _state.Id};
			command.Friends.AddRange(this.Friends);
			_commandProcessor.ExecuteCommand(command);

			// The local state is updated after the command. The timestamp and the result are read
			// back from ClubModule, so the result is already known at start even though it is
			// shown only at the end.
			_state.WasStarted = true;
			_state.Timestamp = _sharedLogicCore.Context.ClubModule.StartTimestamp(_state.Id);
			ViewModel.Result = _state.Result = _sharedLogicCore.Context.ClubModule.GetResult(_state.Id);

			// The notification text is the localized club_mission_notification format string,
			// filled in with the localized mission name.
			_notificationsTracker.SendNotification((int) _state.Timestamp, string.Format(_localizationData.Get("club_mission_notification"), _localizationData.Get(_def.Name)), _def.Duration);

			// Update runs before OnStartMission, so listeners see the refreshed view model.
			Update();
			OnStartMission();
		}

		[BindableMethod]
		public void GetRevenue()
		{
			// The revenue command and OnRemove run whatever the result; the failure message is
			// shown only afterwards.
			_commandProcessor.ExecuteCommand(new S.CommandClubGiveRevenue { MissionId = _state.Id });
			OnRemove(this);
			
			if(!_state.Result)
			{
				MessageBoxScreen.Show("club_mission_revenue_caption", "club_mission_revenue_fail", null, null, null, null, () => { });
				return;
			}
		}

		private TimeSpan TimeToComplete()
		{
			// Now and Timestamp are both read as ticks. For example, a 60 s mission started 20 s
			// ago leaves 40 s, and the remainder goes negative after the end.
			var now = new TimeSpan(_time.Now.Ticks);
			var startTime = new TimeSpan(_state.Timestamp);
			var missionDuration = new TimeSpan(this.MissionDuration * 10000);
			var timeElapsed = now - startTime;
			var timeRest = missionDuration - timeElapsed;
			return timeRest;
		}

		private int ProbabilityPercent
		{
			// For example, a probability of 0.456 becomes 45.6, which rounds to 46.
			get { return UnityEngine.Mathf.RoundToInt(this.Probability * 100); }
		}

		private float Probability
		{
			get { return _sharedLogicCore.Context.ClubModule.GetWinProbability(_state.Id, this.Friends); }
		}

		private bool Finished
		{
			// A mission that was never started is never finished, whatever its timestamp says.
			get { return _state.WasStarted && TimeToComplete().Ticks <= 0; }
		}
	}
}
