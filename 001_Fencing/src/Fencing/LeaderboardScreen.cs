/*
 * Drives the tower tournament leaderboard screen: on enable it focuses the city view, builds a
 * contest entry per tower event, requests the leaderboard and slides the panel in from the right.
 * The server reply fills the top player list and reward steps, then decides whether the fight
 * button is locked and whether a countdown runs; both loops are coroutines that write into the
 * shared LeaderboardContext. Start and proceed buttons register the screen with SceneLoader, and
 * StartFightCor unregisters it before handing off to the battle. _tween is shared by the slide-in
 * and the countdown's slide-back, so each kills the previous tween first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using JetBrains.Annotations;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.ServerShared;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class LeaderboardScreen : MonoBehaviour
    {
        /// <summary>
        /// Seconds the panel stays parked off-screen before MoveLeaderboard shows notifications and
        /// starts the slide.
        /// </summary>
        private const float WaitAnimationTime = 0.5f;
        /// <summary>
        /// Duration in seconds of every slide tween, both in MoveLeaderboard and when the countdown
        /// runs out.
        /// </summary>
        private const float MoveTime = 1f;
        /// <summary>
        /// Pause in seconds before StartFightCor closes the screen and starts the battle.
        /// </summary>
        private const float StartFightDelay = 0.2f;

        [UsedImplicitly]
        [SerializeField]
        private RectTransform _leaderboardsRect;

        /// <summary>
        /// Extra horizontal offset added to Screen.width to park the panel right of the visible
        /// area before it slides in.
        /// </summary>
        [SerializeField]
        [UsedImplicitly]
        private float _endPositionX;

        [Dependency]
        private Gui _gui;

        private LeaderboardContext _leaderboardContext;

        [Dependency] private SharedLogicCore _sharedLogicCore;

        [Dependency] private GameBBMediator _gameBbMediator;
        [Dependency] private Definitions _defs;

        [Dependency] private FencingNotificationManager _fencingNotificationManager;

        [Dependency] private CommandProcessor _commandProcessor;

        [Dependency] private RequestQueue _requestQueue;

        [Dependency] private Definitions _definitions;

        [Dependency] private Money _money;

        [Dependency("MkEnergy")]
        private MkEnergyModel _MkEnergyModel;

        /// <summary>
        /// Raw win count from the tower module, without the +1 that OnEnable applies to the
        /// context's TotalWins.
        /// </summary>
        public int TowerElevatorParam
        {
            get
            {
                return _sharedLogicCore.Context.MkTowerModule.TotalWins;
            }
        }

        /// <summary>
        /// True only when MK energy is used up and the context's TotalWins is at most 1. Since
        /// OnEnable sets TotalWins to module wins plus one, Amount 0 with zero module wins gives
        /// TotalWins 1 and true, while one module win gives 2 and false. ProcessTowerEnd and
        /// UpdateLockFight lock the fight whenever this is false.
        /// </summary>
        public bool IsTowerFight
        {
            get
            {
                return (_leaderboardContext.MkEnergy.Amount <= 0 && !(_leaderboardContext.TotalWins > 1));
            }
        }

        [Dependency("AdvertisementEnergy")]
        private AdvertisementEnergyModel _advertisementEnergyModel;

        [Dependency]
        private GameBBMediator _gameMediator;

        [Dependency("Opponent")]
        private AISportsman _opponent;

        [Dependency("Player")]
        private Player _player;

        [Dependency]
        private AdsManager _adsManager;

        [Dependency]
        private CityGrid _cityGrid;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency]
        private Config _config;

        [Dependency]
        private LocalizationData _localizationData;

        /// <summary>
        /// Creates the view model, injects the [Dependency] fields through the global container and
        /// binds the context to the UI root. _startPosition records the panel's resting position,
        /// the target of the slide back once the tower is finished.
        /// </summary>
        [UsedImplicitly]
        private void Awake()
        {
            _leaderboardContext = new LeaderboardContext();
            ContainerHolder.Container.BuildUp(this);
            GetComponent<UIRootContext>()
                .SetContext(_leaderboardContext);

            _leaderboardContext.IsPlayerInTop = true;
            _leaderboardContext.FinishConfirmed = false;

            _startPosition = _leaderboardsRect.anchoredPosition;
        }

        /// <summary>
        /// Hands the energy, ad energy and money view models to the context, then subscribes
        /// UpdateLockers to battle returns (removed again in OnDestroy) and runs it once so the
        /// locker is set before the first return.
        /// </summary>
        [UsedImplicitly]
        private void Start()
        {
            _leaderboardContext.MkEnergy = _MkEnergyModel.ViewModel;
            _leaderboardContext.AdvertisementEnergy = _advertisementEnergyModel.ViewModel;
            _leaderboardContext.Money = _money.ViewModel;
            _leaderboardContext.Model = this;
            _gameBbMediator.OnReturnFromBattle += UpdateLockers;
            UpdateLockers();
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            var currentTierDef = _sharedLogicCore.Context.CampaignModule.
                                                  GetTierDefByTier(_sharedLogicCore.Context.MkTowerModule.TowerTier);

            // perform immediate focusing for smooth transition
            _cityGrid.FocusOn(currentTierDef, true, true);

            _commandProcessor.ExecuteCommand(new CommandEnteredLeaderboardScreen());

            // Read before the tutorial command below runs, so whatever that command does to the
            // step cannot change the first-visit decision made here.
            var isFirstTime = !_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.LeaderboardsTutor);


            if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.LeaderboardsTutor))
            {
                _commandProcessor.ExecuteCommand(new CommandTutorInfoPassed
                {
                    Flag = TutorialFlags.LeaderboardsTutor
                });
            }

            // The loaded flag is cleared right after the request; LeaderboardResponceCompleted
            // sets it back to true when the reply is handled.
            UpdateLeaderboards();
            _leaderboardContext.IsLeaderboardLoaded = false;

            _leaderboardContext.IsFirstTime = isFirstTime;
            _leaderboardContext.IsStylesVisited = _sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("StyleGroups");

            _gui.Hide<PlayerStatsScreen>(false);

            _leaderboardContext.IsMkTowerStarted = _sharedLogicCore.Context.MkTowerModule.IsStarted;

            _leaderboardContext.IsElevatorEnabled = false;

            // On the first visit the slide and the elevator wait for the hint box callback and
            // only run when the box reports IsAutoHide; later visits slide in at once.
            if (_leaderboardContext.IsFirstTime)
            {
                var msgBox = MessageBoxScreen.Show("CoachHintScreen");
                var msgWindow = msgBox.gameObject;

                msgBox.Setup("mktower_first_time_caption", "mktower_first_time_desc", null, "unlock_yes", null,
                    null, () =>
                    {
                        if (!msgBox.IsAutoHide)
                        {
                            return;
                        }

                        _leaderboardContext.IsElevatorEnabled = true;
                        StartCoroutine(MoveLeaderboard());
                        _gui.Close(msgWindow);
                    });
            }
            else
            {
                StartCoroutine(MoveLeaderboard());
                _leaderboardContext.IsElevatorEnabled = true;
            }

            // Stored one above the module's win count; IsTowerFight compares against this shifted
            // value.
            _leaderboardContext.TotalWins = _sharedLogicCore.Context.MkTowerModule.TotalWins + 1;
            _leaderboardContext.TowerLevel = _sharedLogicCore.Context.MkTowerModule.TowerLevel;
            _leaderboardContext.MkContestContexts.Clear();

            // Builds one contest entry per tower event id in the module's order, marks the entry
            // whose index equals CurrentEventIndex and copies that level's name to the context.
            // The background name is the icon name plus a suffix, e.g. icon arena gives
            // arena_background.
            var events = _sharedLogicCore.Context.MkTowerModule.TowerEvents;
            for (int i = 0; i < events.Count; ++i)
            {
                var def = _definitions.LevelDefs.FirstOrDefault(x => x.Id == events[i]);

                if (def == null)
                {
                    Debug.LogError("Invalid event: " + events[i]);
                }

                var context = new MkContestContext(this)
                {
                    IsCurrentEvent = _sharedLogicCore.Context.MkTowerModule.CurrentEventIndex == i,
                    Background = string.Format("{0}_background", def.Icon),
                    Icon = def.Icon
                };

                if (context.IsCurrentEvent)
                {
                    _leaderboardContext.CurrentEventName = def.Name;
                }

                _leaderboardContext.MkContestContexts.Add(context);
            }
        }

        /// <summary>
        /// Rebuilds the StyleGroups locker view model from the menu button definition with that id;
        /// First throws InvalidOperationException if no such button exists.
        /// </summary>
        private void UpdateLockers()
        {
            var model = new LockerModel(_defs.MenuButtons.First(x => x.Id == "StyleGroups").LockerId);
            _leaderboardContext.StyleGroupsLocker = model.ViewModel;
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            _gameBbMediator.OnReturnFromBattle -= UpdateLockers;
        }

        /// <summary>
        /// Moves the city camera back to the current campaign tier unless a scene load is in
        /// progress, then closes this screen in the GUI.
        /// </summary>
        [UsedImplicitly]
        private void OnDisable()
        {
            var currentTierDef = _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef();

            if (!SceneLoader.IsLoading)
            {
                _cityGrid.FocusOn(currentTierDef, true, false);
            }

            _gui.Close<LeaderboardScreen>();
            StopCoroutine(UpdateLockFight());
        }

        /* Move screen */
        private Tween _tween;
        private Vector2 _startPosition;

        private RectTransform _leaderboardScreen;

        /// <summary>
        /// Parks the panel off the right edge, waits WaitAnimationTime, shows pending
        /// notifications, then replaces any running tween with a MoveTime slide. A finished tower
        /// slides to _startPosition; otherwise the panel stops at 24.3% of this screen's rect
        /// width, e.g. x 243 for a width of 1000, keeping _startPosition.y.
        /// </summary>
        private IEnumerator MoveLeaderboard()
        {
            _leaderboardScreen = GetComponent<RectTransform>();

            _leaderboardsRect.anchoredPosition = new Vector2(Screen.width + _endPositionX,
                                             _leaderboardsRect.anchoredPosition.y);

            yield return new WaitForSeconds(WaitAnimationTime);
            _fencingNotificationManager.ShowNotifications();

            if (_tween != null)
            {
                _tween.Kill();
            }

            if (_leaderboardContext.TowerFinished)
            {
                _tween = DOTween.To(
                    () => _leaderboardsRect.anchoredPosition,
                    x => _leaderboardsRect.anchoredPosition = x,
                    new Vector2(_startPosition.x, _startPosition.y),
                    MoveTime);
            }
            else
            {
                _tween = DOTween.To(
                    () => _leaderboardsRect.anchoredPosition,
                    x => _leaderboardsRect.anchoredPosition = x,
                    new Vector2(_leaderboardScreen.rect.width * 0.243f,
                        _startPosition.y), MoveTime);
            }
        }

        [UsedImplicitly]
        [BindableMethod]
        public void GoBack()
        {
            // Back navigation is ignored while any dialog is visible.
            if (!_gui.AnyVisibleDialog)
            {
                _gui.GoBack();
            }
        }

        /// <summary>
        /// Starts a new tower run: does nothing during scene loading, when the run is already
        /// started, or when CheckEnergy(1) fails. Otherwise registers this screen as an active
        /// loader and runs CommandMkTowerStarted with StartFight as its completion callback;
        /// StartFightCor removes the loader again.
        /// </summary>
        [UsedImplicitly]
        [BindableMethod]
        public void StartMkTowerContest()
        {
            if (SceneLoader.IsLoading)
            {
                return;
            }

            if (_sharedLogicCore.Context.MkTowerModule.IsStarted)
            {
                return;
            }

            if (!_MkEnergyModel.CheckEnergy(1))
            {
                return;
            }

            SceneLoader.ActiveLoaders.Add(this);
            _commandProcessor.ExecuteCommand(new CommandMkTowerStarted(), StartFight);
        }

        /// <summary>
        /// Continues a run already in progress, skipping the start command and the energy check but
        /// using the same loader registration and fight start.
        /// </summary>
        [UsedImplicitly]
        [BindableMethod]
        public void ProceedMkTowerContest()
        {
            if (SceneLoader.IsLoading)
            {
                return;
            }

            SceneLoader.ActiveLoaders.Add(this);

            StartFight();
        }

        [UsedImplicitly]
        [BindableMethod]
        public void ShowStylesInfo()
        {
            // Hides this screen without closing it, so it stays available behind the style groups
            // popup.
            _gui.Hide<LeaderboardScreen>(false);
            _gui.Show<StylesGroupsScreen>(GuiScreenType.Popup, false);
        }

        [UsedImplicitly]
        [BindableMethod]
        public void ShowCustomizationInfo()
        {
            _gui.Hide<LeaderboardScreen>(false);
            _gui.Show<CustomizationScreen>(GuiScreenType.Popup, false);
        }

        [UsedImplicitly]
        [BindableMethod]
        public void OnClickEnergy()
        {
            if (SceneLoader.IsLoading)
            {
                return;
            }

            // Opens the energy screen and gives it the MK energy model so that screen works on
            // this currency.
            var screen = _gui.Show<EnergyScreen>();
            screen.EnergyModel = _MkEnergyModel;
        }

        /// <summary>
        /// When MK energy is full, shows a hint and no ad; otherwise asks for confirmation and, on
        /// accept, plays an ad whose completion callback runs CommandAdvertisementForMkEnergy. The
        /// hint's callback closes the box only when it reports IsAutoHide.
        /// </summary>
        [UsedImplicitly]
        [BindableMethod]
        public void OnClickShowAdd()
        {
            if (SceneLoader.IsLoading)
            {
                return;
            }

            if (_MkEnergyModel.ViewModel.IsFullEnergy)
            {
                var msgBox = MessageBoxScreen.Show("CoachHintScreen");
                var msgWindow = msgBox.gameObject;

                msgBox.Setup("mk_mktokens_full_caption", "mk_mktokens_full_description",
                    null, "unlock_yes", null, null, () =>
                    {
                        if (!msgBox.IsAutoHide)
                        {
                            return;
                        }

                        _gui.Close(msgWindow);
                    });
            }
            else
            {
                MessageBoxScreen.Show("advertisement_caption",
                    "advertisement_desc",
                    "advertisement_cancel",
                    "advertisement_accept",
                    () => { }, () =>
                    {
                        _adsManager.ShowAd(OnPlayerWatchedAdvertisement);
                    }, () => { });
            }
        }

        private void OnPlayerWatchedAdvertisement()
        {
            _commandProcessor.ExecuteCommand(new CommandAdvertisementForMkEnergy());
        }

        private void StartFight()
        {
            StartCoroutine(StartFightCor());
        }

        /// <summary>
        /// Waits StartFightDelay, closes the leaderboard, runs the battle started command, drops
        /// this screen from the active loaders and starts the battle through the mediator.
        /// </summary>
        private IEnumerator StartFightCor()
        {
            yield return new WaitForSeconds(StartFightDelay);
            _gui.Close<LeaderboardScreen>();

            _commandProcessor.ExecuteCommand(new CommandMkBattleStarted(), null);
            SceneLoader.ActiveLoaders.Remove(this);
            _gameMediator.StartMkBattle();
        }

        /* HIGHT SCORE SECTION */
        private void UpdateLeaderboards()
        {
            // With UseLocalState set no request goes out, so LeaderboardResponceCompleted is not
            // run from here.
            if (!_config.UseLocalState)
            {
                _requestQueue.SendRequest(
                    new Request
                    {
                        GetLeaderboard = new GetLeaderboardRequest()
                    }
                    , LeaderboardResponceCompleted);
            }
        }

        /// <summary>
        /// Handles the leaderboard reply: rebuilds TopPlayers with 1-based places, flags the
        /// current player by either the response's or the queue's player id, fills the player's own
        /// place, points, country and name, rebuilds the reward steps, marks the data loaded and
        /// then evaluates the tower end state.
        /// </summary>
        public void LeaderboardResponceCompleted(Response response, DataCollection dataCollection)
        {
            var allTopPlayers = CommonSerializer.Deserialize<LeaderboardResponse>(dataCollection.Data);

            // Reset before the loop; only an entry in the top list matching the queue's player id
            // sets it true again.
            _leaderboardContext.IsPlayerInTop = false;

            _leaderboardContext.TopPlayers.Clear();
            for (var i = 0; i < allTopPlayers.TopStates.Count; i++)
            {
                var top10Player = new LeaderboardPlayerContext()
                {
                    Country = allTopPlayers.TopStates[i].Country,
                    LeaderboardPoints = allTopPlayers.TopStates[i].LeaderboardPoints,
                    PlayerName = allTopPlayers.TopStates[i].Name,
                    PlaceIndex = i + 1,
                    IsCurrentPlayer = allTopPlayers.TopStates[i].UserId == response.PlayerId,
                };

                if (allTopPlayers.TopStates[i].UserId == _requestQueue.PlayerId)
                {
                    _leaderboardContext.IsPlayerInTop = true;
                    top10Player.IsCurrentPlayer = true;
                }

                _leaderboardContext.TopPlayers.Add(top10Player);
            }

            _leaderboardContext.PlaceIndex = allTopPlayers.PlayerState.LeaderboardIndex;
            _leaderboardContext.LeaderboardPoints = allTopPlayers.PlayerState.LeaderboardPoints;
            _leaderboardContext.Country = _sharedLogicCore.Context.PlayerIdentity.PlayerCountry;
            _leaderboardContext.PlayerName = _sharedLogicCore.Context.PlayerIdentity.PlayerName;

            // Reward steps come from tournament steps with TournamentId mktower, highest Step
            // first. Each stores MaxRating one above its def, e.g. 10..20 becomes MinRating 10 and
            // MaxRating 21, and Index equals its position in RewardSteps, which TowerStepContext
            // uses for lookups. First throws if a step's RevenueId has no revenue def.
            _leaderboardContext.RewardSteps.Clear();

            foreach (var def in _sharedLogicCore.Defs.TournamentSteps
                                         .Where(step => (step.TournamentId == "mktower"))
                                         .OrderByDescending(step => step.Step))
            {
                var revenue = _definitions.Revenues.First(x => x.Id == def.RevenueId);

                var rewardStep = new TowerStepContext(_leaderboardContext);
                rewardStep.MinRating = def.MinRating;
                rewardStep.MaxRating = def.MaxRating + 1;
                rewardStep.Icon = def.Icon;
                rewardStep.Revenue = new RevenueModel(revenue).ViewModel;
                rewardStep.LockerId = revenue.LockerId;
                rewardStep.Name = def.Name;
                rewardStep.Index = _leaderboardContext.RewardSteps.Count;

                _leaderboardContext.RewardSteps.Add(rewardStep);
            }

            _leaderboardContext.IsLeaderboardLoaded = true;

            ProcessTowerEnd(allTopPlayers);
        }

        /// <summary>
        /// A finished tower leaves the fight unlocked; an unfinished one locks it unless
        /// IsTowerFight holds, and when unlocked starts polling in UpdateLockFight. FinishConfirmed
        /// follows TowerFinished, and a server-requested timer starts the countdown.
        /// </summary>
        private void ProcessTowerEnd(LeaderboardResponse leaderboardResponse)
        {
            _leaderboardContext.TowerFinished = leaderboardResponse.IsTowerFinished;
            if (leaderboardResponse.IsTowerFinished)
            {
                _leaderboardContext.LockFight = !_leaderboardContext.TowerFinished;
            }
            else
            {
                _leaderboardContext.LockFight = !IsTowerFight;

                if (!_leaderboardContext.LockFight)
                {
                    StartCoroutine(UpdateLockFight());
                }
            }

            _leaderboardContext.FinishConfirmed = _leaderboardContext.TowerFinished;

            _leaderboardContext.ShowTimer = leaderboardResponse.ShowTimer;

            if (leaderboardResponse.ShowTimer)
            {
                // TimeLeft is taken as a tick count in 100-nanosecond units, which is what the
                // TimeSpan(long) constructor expects.
                _timeLeft = new TimeSpan(leaderboardResponse.TimeLeft);

                var updateCoroutine = UpdateCoroutine();
                StartCoroutine(updateCoroutine);
            }
        }

        private TimeSpan _timeLeft;

        /// <summary>
        /// Counts down once per second: shows the remaining time, waits, then subtracts a second.
        /// When the value drops below zero the tower is marked finished and the panel slides back
        /// to _startPosition; e.g. 2.5 s left shows 2.5, 1.5 and 0.5 and ends after the third wait
        /// at -0.5.
        /// </summary>
        private IEnumerator UpdateCoroutine()
        {
            TimeSpan second = TimeSpan.FromSeconds(1);

            while (true)
            {
                _leaderboardContext.TimeLeft = _timeLeft.ToDaysPrettyString();

                yield return new WaitForSeconds(1);

                _timeLeft = _timeLeft.Subtract(second);

                if (_timeLeft < TimeSpan.Zero)
                {
                    _leaderboardContext.TowerFinished = true;

                    if (_tween != null)
                    {
                        _tween.Kill();
                    }

                    _tween = DOTween.To(
                        () => _leaderboardsRect.anchoredPosition,
                        x => _leaderboardsRect.anchoredPosition = x,
                        new Vector2(_startPosition.x, _startPosition.y),
                        MoveTime);

                    break;
                }
            }
        }

        /// <summary>
        /// Re-evaluates the lock every 2 seconds while the fight is unlocked and ends as soon as
        /// IsTowerFight turns false and the fight locks.
        /// </summary>
        private IEnumerator UpdateLockFight()
        {
            while (!_leaderboardContext.LockFight)
            {
                _leaderboardContext.LockFight = !IsTowerFight;
                yield return new WaitForSeconds(2);
            }
        }
    }

    /// <summary>
    /// Bindable entry for one tower event; Model keeps the object passed at construction, which
    /// LeaderboardScreen sets to itself.
    /// </summary>
    public class MkContestContext : Context, IModelReference
    {
        public MkContestContext(object obj)
        {
            Model = obj;
        }

        private readonly Property<string> _privateIconProperty = new Property<string>();
        public Property<string> IconProperty { get { return _privateIconProperty; } }
        public string Icon { get { return IconProperty.GetValue(); } set { IconProperty.SetValue(value); } }

        private readonly Property<string> _privateBackgroundProperty = new Property<string>();
        public Property<string> BackgroundProperty { get { return _privateBackgroundProperty; } }
        public string Background { get { return BackgroundProperty.GetValue(); } set { BackgroundProperty.SetValue(value); } }

        private readonly Property<bool> _privateIsCurrentEventProperty = new Property<bool>();
        public Property<bool> IsCurrentEventProperty { get { return _privateIsCurrentEventProperty; } }
        public bool IsCurrentEvent { get { return IsCurrentEventProperty.GetValue(); } set { IsCurrentEventProperty.SetValue(value); } }

        public object Model { get; private set; }
    }
}
