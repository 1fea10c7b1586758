/*
 * Drives the PvP screen by filling a PvpContext view model with the current tournament, its reward
 * steps and the player's PvP quests, and keeping them current. Awake injects dependencies, binds
 * the view model and subscribes to quest-list and tournament-change events, and OnDestroy removes
 * those subscriptions. Start asks shared logic to refresh the tournament before the first rebuild.
 * While the object is inactive, quest changes are only flagged, and OnEnable rebuilds them later.
 * Each frame it ticks every QuestModel, shows the countdown to the next tournament and retries the
 * tournament refresh once that countdown reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using S;
using PestelLib;
using UnityDI;
using UnityEngine;
using UiData;
using PestelLib.ObjectsPool;
using DG.Tweening;
using PestelLib.Log;
using PestelLib.NotificationSystem;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.SharedLogic;
using PestelLib.ClientConfig;
using Fencing;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using FacebookIntegration;
using Debug = UnityEngine.Debug;

namespace Fencing
{

	public class PvpScreen : MonoBehaviour, IScreen
	{
		[Dependency]
		private FencingNotificationManager _fencingNotificationManager;
		[Dependency]
		private Gui _gui;
	    [Dependency]
	    private Definitions _definitions;
	    [Dependency]
	    private SharedLogicCore _sharedLogicCore;
	    [Dependency]
	    private RequestQueue _requestQueue;
	    [Dependency]
	    private CommandProcessor _commandProcessor;
        [Dependency]
        PestelLib.ServerClientUtils.SharedTime _sharedTime;
        [Dependency]
        private Initializer _initializer;
	    [Dependency] private FacebookLogin _facebookLogin;
	    [Dependency]
        private PestelLib.ClientConfig.Config _config;
        [Dependency]
        private NetworkState _networkState;
        [Dependency]
        private TutorialInfoDispatcher _tutorialInfoDispatcher;
	    /// <summary>
	    /// Models behind ViewModel.Quests, kept so Update can tick each one; RebuildQuests fills it
	    /// in the same order as the contexts.
	    /// </summary>
	    private List<QuestModel> _quest = new List<QuestModel>();

	    /// <summary>
	    /// Set when the quest list changes while this object is inactive; OnEnable then rebuilds,
	    /// and RebuildQuests clears it.
	    /// </summary>
	    private bool _questInfoOutdated;

        public PvpContext ViewModel{ get; private set; }

		private void Awake ()
		{
			// Fills the [Dependency] fields; every following line uses them, so this call has to
			// come first.
			ContainerHolder.Container.BuildUp(this);
		    ViewModel = new PvpContext(this);
		    GetComponent<UIRootContext>().SetContext(ViewModel);
			_sharedLogicCore.Context.QuestModule.OnListChanged += OnQuestModuleListChanged;
            // Both handlers are removed in OnDestroy so the shared modules stop calling into a
            // destroyed screen.
            _sharedLogicCore.Context.PvpModule.OnChangeTournament += RebuildTournament;
        }

		private void Start ()
		{
            // The refresh command runs before the first rebuild so the steps are built from the
            // tournament id shared logic holds after it.
            _commandProcessor.ExecuteCommand(new S.CommanPvpUpdateTournament());
			RebuildQuests();
            RebuildTournament();
		}

		private void OnEnable()
		{
			// Until the initializer reports completion nothing is refreshed here; Start performs
			// the first build.
			if (!_initializer.InitCompleted)
				return;

			if (_questInfoOutdated)
				RebuildQuests();
            TryUpdateTournament();
		}

	    private void TryUpdateTournament()
	    {
            // A new tournament is only requested when the module says one is due; rating, steps
            // and notifications are refreshed either way.
            if (_sharedLogicCore.Context.PvpModule.IsTimeToUpdateTournament(_sharedTime.Now))
	        {
	            _commandProcessor.ExecuteCommand(new S.CommanPvpUpdateTournament());
	        }

	        ViewModel.Rating = _sharedLogicCore.Context.PvpModule.CurrentTournamentPRating;
	        // A rating of exactly 1999 is displayed as 2000; only ViewModel.Rating changes, and
	        // the module value stays 1999.
	        if (ViewModel.Rating == 1999)
	        {
                ViewModel.Rating += 1;
	        }
            UpdateStepRatings();
            _fencingNotificationManager.ShowNotifications();

            ViewModel.IsDebugUI = _config.IsDebugUI;
        }

        private void RebuildTournament()
        {
            // First throws if no definition has the current tournament id, so the module's id must
            // exist in Definitions.Tournaments.
            var tourDef = _definitions.Tournaments.First(x => x.Id == _sharedLogicCore.Context.PvpModule.CurrentTournamentId);
            ViewModel.TournamentName = tourDef.Name;

            // Steps are rebuilt from scratch so a tournament change leaves none of the previous
            // tournament's steps behind.
            ViewModel.Steps.Clear();
            var currentTournamentId = _sharedLogicCore.Context.PvpModule.CurrentTournamentId;
            var currentTournamentDef = _definitions.Tournaments.First(x => x.Id == currentTournamentId);
            var currentTournamentSteps = _definitions.TournamentSteps.Where(x => x.TournamentId == currentTournamentDef.Id);
            foreach (var def in currentTournamentSteps)
            {
                var revenueDef = _definitions.Revenues.First(x => x.Id == def.RevenueId);
                var step = new PvpStepContext(ViewModel);
                step.MinRating = def.MinRating;
                // The stored maximum is exclusive: a definition range 1000–1499 becomes [1000,
                // 1500), so a rating of 1499 still falls in this step and 1500 marks it passed.
                step.MaxRating = def.MaxRating + 1;
                step.Icon = def.Icon;
                step.Revenue = new RevenueModel(revenueDef).ViewModel;
                step.LockerId = revenueDef.LockerId;
                step.Name = def.Name;
                // The step number from the definition is what SetSelected later hands to
                // Steps.SelectItem.
                step.Index = def.Step;
                ViewModel.Steps.Add(step);
            }

            UpdateStepRatings();
        }

	    private void UpdateStepRatings()
	    {
	        var currentTournamentRating = _sharedLogicCore.Context.PvpModule.CurrentTournamentPRating;
	        for (var i = 0; i < ViewModel.Steps.Count; i++)
	        {
	            var stepModel = ViewModel.Steps.GetItem(i);
	            // Passed uses the displayed rating (with the 1999 adjustment), while selection
	            // below uses the raw module rating; for example, raw 1999 against a step stored as
	            // [1500, 2000) leaves that step both passed and selected.
	            stepModel.Passed = ViewModel.Rating >= stepModel.MaxRating;

	            if (stepModel.MinRating <= currentTournamentRating && currentTournamentRating < stepModel.MaxRating)
	            {
	                // SetSelected clears every other step's flag, so if ranges overlap, the last
	                // matching step in the list ends up selected.
	                stepModel.SetSelected();
	            }
	        }
	    }

		/// <summary>
		/// Asks the server for the opponent's profile by PlayerId; the callback receives the
		/// response and data collection when the queue delivers them.
		/// </summary>
		private void Load (S.PvpOpponent opponent, Action<S.Response, S.DataCollection> callback)
		{
			_requestQueue.SendRequest (new S.Request ()
			{
				GetProfileByFacebookIdRequest = new S.GetProfileByFacebookIdRequest ()
				{
                    PlayerId = opponent.PlayerId,
				}
			}, callback);
		}

        [BindableMethod]
        public void Fight()
	    {
            // In offline mode the opponents screen is not opened, and a connection-error box is
            // shown instead.
            if (_networkState.OfflineMode)
            {
                MessageBoxScreen.Show("pvp_connection_error_caption", "pvp_connection_error_description", "unlock_yes");
                return;
            }

			_gui.Show<PvpOpponentsScreen>(GuiScreenType.Normal, false);
		}

        [BindableMethod]
        public void RerollContracts()
        {
            // The view is rebuilt straight after the reroll command so the new quests show without
            // waiting for a list-change event.
            _commandProcessor.ExecuteCommand(new S.CommandRerollQuests());
            RebuildQuests();
        }

		private void OnDestroy()
		{
		    _sharedLogicCore.Context.QuestModule.OnListChanged -= OnQuestModuleListChanged;
            _sharedLogicCore.Context.PvpModule.OnChangeTournament -= RebuildTournament;
		}

	    private void OnQuestModuleListChanged()
	    {
            // A hidden screen is not rebuilt; the flag defers the work to the next OnEnable.
            if (gameObject.activeInHierarchy)
                RebuildQuests();
            else
                _questInfoOutdated = true;
        }

		private void RebuildQuests ()
		{
		    _questInfoOutdated = false;
			// The context list and the model list are cleared together so their entries stay
			// paired by index.
			ViewModel.Quests.Clear();

			_quest.Clear();
			var listOfQuestStates = _sharedLogicCore.Context.Queries.PvpQuestStates;
			foreach (var quest in listOfQuestStates)
			{
                QuestDef def;
                // A quest id missing from QuestsById leaves def null when the QuestModel is built.
                _definitions.QuestsById.TryGetValue(quest.Id, out def);
				var questModel = new QuestModel(quest, def);
				_quest.Add(questModel);
				ViewModel.Quests.Add(questModel.ViewModel);
			}
		}

		private void Update()
		{
			for (var index = 0; index < _quest.Count; index++)
				_quest [index].Update();

		    var timeToTournament = _sharedLogicCore.Context.PvpModule.TimeToNextTournament(_sharedTime.Now);
            // Days fold into the hour field and negatives clamp to zero: 1 day 2 h 5 min 3 s shows
            // "26:05:03", and an elapsed countdown shows "0:00:00".
            ViewModel.RemainTime = string.Format("{0:D1}:{1:D2}:{2:D2}", Mathf.Max(timeToTournament.Days * 24 + timeToTournament.Hours, 0),
                           Mathf.Max(timeToTournament.Minutes, 0),
                           Mathf.Max(timeToTournament.Seconds, 0));
            // This runs every frame while the countdown is at or past zero; TryUpdateTournament
            // only sends the command once the module reports the update is due.
            if (timeToTournament.TotalSeconds <= 0)
                TryUpdateTournament();

		    if (Input.GetKeyDown(KeyCode.Escape))
		    {
		        // Escape is ignored while any dialog is visible.
		        if (!_gui.AnyVisibleDialog)
		            GoBack();
		    }
		}

        [BindableMethod]
        public void GoBack()
	    {
            _gui.GoBack();
	    }

		public void OnScreenEvent (ScreenEvent evt)
		{
		    // Only screen activation triggers the tutorial, the Facebook offer and the visit
		    // bookkeeping.
		    if (evt != ScreenEvent.Activated)
		        return;

			// The Facebook offer is only considered once the PvP tutorial step is passed, and
			// never on the same activation as the tutorial hint.
			if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.PvPScreenTutor))
				_tutorialInfoDispatcher.DetectScreenAndShowInfo(true);
            else if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.FacebookLoginOffered))
            {
                // The flag is set before the box is shown, so the offer is not repeated whichever
                // button is chosen.
                _commandProcessor.ExecuteCommand(new S.CommandTutorInfoPassed { Flag = S.TutorialFlags.FacebookLoginOffered });
                MessageBoxScreen.Show("facebook_login_offer_caption", "facebook_login_offer_description", "facebook_login_offer_yes", "facebook_login_offer_no",
                                      () => 
                                      { 
                                           _facebookLogin.FBLogin(()=> { }, () => { });
                                      },
                                      () => { },
                                      () => { },
                                      "CoachQuestionScreen");
            }


            // Marks the "Pvp" menu visited the first time the screen activates.
            if (!_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Pvp"))
                ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(
                    new S.CommandSetMenuVisited { MenuId = "Pvp" });

		    // Runs on every activation and records the tournament shown at that moment.
		    _commandProcessor.ExecuteCommand(new S.CommandSetLastVisitedTournamentId { TournamentId = _sharedLogicCore.Context.PvpModule.CurrentTournamentId });
		}
	}
}
