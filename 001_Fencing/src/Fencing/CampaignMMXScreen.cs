/*
 * Drives the campaign map screen. It mirrors the shared logic's campaign level states into tier
 * and event view models, lets the player move between tiers and pick events, and animates event
 * scrolling and a side panel. Awake runs UpdateData, which builds tiers from the non-hidden tier
 * defs, fills each tier's Events, Ladder and EventsOnScreen collections, and selects the last
 * unlocked tier; later refreshes go through WarmUpdate, which reconciles the states and
 * reinitialises existing event contexts. _selectedMMXTier, _selectedEventIndex and
 * _scrollRectPercents hold the shared selection state, and the percents must be recalculated for
 * the selected tier before anything indexes into them. Showing the screen queues a notification
 * and then PostMessageinit, which refreshes data and either queues a new-unlock animation or
 * restores the saved scroll position; hiding clears the queue and saves that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using ValbeVo;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing {
    /// <summary>
    /// Receives screen show and hide notifications through OnScreenEvent. Its view model is bound
    /// to the UI root in Awake, and the [BindableMethod] members are the actions that binding
    /// exposes.
    /// </summary>
    public class CampaignMMXScreen : MonoBehaviour, IScreen {
        /// <summary>
        /// Side panel x position used by HideSidePanel and as the first leg of the show animation.
        /// The shown position is RightPosition - 365, which is -15.
        /// </summary>
        private const           int RightPosition         = 350;
        /// <summary>
        /// Duration in seconds of the animated scroll when the player taps an event.
        /// </summary>
        [SerializeField] private float _scrollAnimationDuration = 0.5f;
        /// <summary>
        /// Seconds per event in OnCupClick's scroll time, scaled by how far the scroll still has to
        /// travel.
        /// </summary>
        [SerializeField] private float _scrollAnimationOnCupPreEventDuration = 0.15f;

        /// <summary>
        /// Every [Dependency] field is filled by ContainerHolder.Container.BuildUp, which is why
        /// BuildUp is the first step of Awake, ahead of any code that reads these fields.
        /// </summary>
        [Dependency("StandardEnergy")] private EnergyModel _energyModel;
        [Dependency("Opponent")]       private AISportsman _opponent;
        [Dependency]                   private SharedTime  _sharedTime;
        [Dependency]                   private Gui         _gui;
        [Dependency]                   private CityGrid _cityGrid;
        [Dependency]                   private SharedLogicCore _sharedLogic;
        [Dependency]                   private DefinitionsComponent _defs;
        [Dependency]                   private SportsmenRoom _sportsmenRoom;
        [Dependency]                   private CommandProcessor _commandProcessor;
        [Dependency]                   private LocalizationData _localization;
        [Dependency]                   private GameBBMediator _gameBbMediator;
        [Dependency]                   private LocalizationData _localizationData;
        [Dependency]                   private FencingNotificationManager _fencingNotificationManager;
        [Dependency]                   private SharedLogicCore _sharedLogicCore;
        [Dependency]                   private IFencingStats _fencingStats;
        [Dependency]                   private ActionQueueService _actionQueueService;

        [SerializeField] private GridLayoutGroup _tiersGrid;
        [SerializeField] private RectTransform _sidePanel;
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private PianoControl _pianoControl;
        [SerializeField] private GameObject _backButton;

        /// <summary>
        /// View model bound to the UI root; its Tiers collection is indexed in the same order as
        /// the piano control's elements and the arrow logic.
        /// </summary>
        private CampaignMMXContext                   _viewModel;
        /// <summary>
        /// After UpdateTiersVisibility runs this equals SelectedTierIndex, so Prev and
        /// PostMessageinit can pass it to UpdateArrows as the newly selected tier.
        /// </summary>
        private int                                  _lastSelectedTierIndex;
        private CampaignMMXTier                      _selectedMMXTier;
        /// <summary>
        /// Horizontal scroll value restored when the screen is shown. SelectTier and UpdateData set
        /// it to the stop of LastUnlockItemIndex, and OnScreenHideInternal overwrites it with the
        /// live focus.
        /// </summary>
        private float                                _lastScrollValue;
        /// <summary>
        /// Running event scroll tween, killed before a new one starts so that two tweens never
        /// drive HorizontalScrollFocus at once.
        /// </summary>
        private Tween                                _eventScrollTween;

        /// <summary>
        /// Id and state of the event the player launched, recorded by OnEventLoading from the
        /// selected on-screen item.
        /// </summary>
        private string _lastEventId;
        private EventState _pastEventState;

        /// <summary>
        /// Wrappers around the shared logic's level states. UpdateLevelStates keeps existing
        /// instances and only replaces their Data, so anything holding a wrapper sees the new
        /// values.
        /// </summary>
        private List<CampaignLevelState>             _levelStates     = new List<CampaignLevelState>();
        /// <summary>
        /// Tier view models keyed by tier, written by LoadTiers only for non-hidden defs; lookups
        /// for a hidden tier throw KeyNotFoundException.
        /// </summary>
        private Dictionary<CampaignTier, CampaignMMXTier> _tiers       = new Dictionary<CampaignTier, CampaignMMXTier>();
        /// <summary>
        /// Every event model created by LoadEvents or UpdateEvents; PostMessageinit walks it to
        /// refresh the status of events in the current tier.
        /// </summary>
        private List<CampaignMMXEventModel>          _events          = new List<CampaignMMXEventModel>();
        /// <summary>
        /// One scroll stop per EventsOnScreen item of the selected tier, indexed by the same
        /// positions as that collection.
        /// </summary>
        private List<float>                          _scrollRectPercents = new List<float>();
        private List<MessageEventDef>                _newUnlockMessages = new List<MessageEventDef>();

        /// <summary>
        /// Position in the selected tier's EventsOnScreen; OnEventLoading reads the item at this
        /// index, so it must stay valid for that collection.
        /// </summary>
        private int _selectedEventIndex = 0;

        /// <summary>
        /// Index of the first on-screen item that is neither locked nor passed. With states passed,
        /// passed, open, locked the result is 2; if all four are passed, no item qualifies and the
        /// last index, 3, is used. An empty collection gives -1.
        /// </summary>
        public int LastUnlockItemIndex
        {
            get
            {
                var firstUnlockedEventContext = _selectedMMXTier.EventsOnScreen.Items.FirstOrDefault(item => !item.Locked && !item.Passed);
                int result = firstUnlockedEventContext != null ? _selectedMMXTier.EventsOnScreen.IndexOf(firstUnlockedEventContext) : _selectedMMXTier.EventsOnScreen.Count - 1;

                return result;
            }
        }

        /// <summary>
        /// Steps one item back when the shared logic reports a newly unlocked event, so the unlock
        /// animation can start on the previous item. With LastUnlockItemIndex 2 this gives 1; with
        /// 0 it stays 0 because of the clamp.
        /// </summary>
        public int DefaultSelectItemIndex
        {
            get
            {
                int defaultSelectedIndex = LastUnlockItemIndex;
                if (_sharedLogicCore.Context.CampaignModule.IsNewEventUnlocked)
                {
                    defaultSelectedIndex = Math.Max(0, defaultSelectedIndex - 1);
                }
                return defaultSelectedIndex;
            }
        }

        private UnityEngine.Transform[] _slots;

        /// <summary>
        /// Resolves dependencies, creates and binds the view model, initialises the piano control
        /// with it, then builds all tier and event data.
        /// </summary>
        private void Awake() {
            ContainerHolder.Container.BuildUp(this);
            _viewModel = new CampaignMMXContext(this);
            // Only the first run finds no key. It stores 1 and turns on the first-enter animation;
            // later runs find the key and leave the flag untouched.
            if (!PlayerPrefs.HasKey("FirstEnterEventsAnim"))
            {
                PlayerPrefs.SetInt("FirstEnterEventsAnim", 1);
                _viewModel.FirstEnterEventsAnim = true;
            }
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);

            _pianoControl.Init(_viewModel);
            UpdateData();
        }

        /// <summary>
        /// Returns the live list, so callers see models added later and can change it.
        /// </summary>
        public List<CampaignMMXEventModel> GetEvents
        {
            get { return _events;}
        }

        /// <summary>
        /// Turns off the first-enter animation and writes 0, then flushes PlayerPrefs to disk so
        /// the value survives a crash. The key now exists, so Awake will not turn the animation on
        /// again.
        /// </summary>
        private void SaveFirstEnterEventsAnimState()
        {
            _viewModel.FirstEnterEventsAnim = false;
            PlayerPrefs.SetInt("FirstEnterEventsAnim",0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Coroutine: subscription happens only after the first frame has ended, so slider changes
        /// before then do not reach OnChangedSliderPosition.
        /// </summary>
        private IEnumerator Start() {
            yield return new WaitForEndOfFrame();
            _pianoControl.OnBecameInactive += OnChangedSliderPosition;
            UpdateTiersVisibility();
        }

        /// <summary>
        /// Must run whenever the selected tier or its EventsOnScreen changes, because
        /// ScrollToEventItem, SelectTier, UpdateData and PostMessageinit index the list by
        /// on-screen position.
        /// </summary>
        private void CalculateScrollRectPercents()
        {
            _scrollRectPercents.Clear();
            for (int i = _selectedMMXTier.EventsOnScreen.Count, j = 0; j < i; j++)
            {
                // Scroll stops are spread evenly from 0 to 1: with 5 events on screen the stops
                // are 0, 0.25, 0.5, 0.75 and 1. A single event's one stop is 0, and with no events
                // the list stays empty, so any later index into it throws.
                _scrollRectPercents.Add(i > 1 ? j / (i - 1.0f) : 0f);
            }
        }

        /// <summary>
        /// Handler for the piano control settling on an element. It does nothing when that element
        /// is already the selected tier; otherwise it flags the view model as animating and
        /// switches to the element's tier.
        /// </summary>
        private void OnChangedSliderPosition(int lastSelectedElement)
        {
            if (_viewModel.SelectedTierIndex == lastSelectedElement)
                return;

            _viewModel.IsInAnim = true;

            _lastSelectedTierIndex = _viewModel.SelectedTierIndex;
            SelectTier(lastSelectedElement);
        }

        /// <summary>
        /// Makes idx the selected tier. It clears the previous tier's event selection, shows only
        /// the new tier, hides the side panel, stops any event scroll, and recomputes the scroll
        /// stops. The new tier must have at least one on-screen item, because its
        /// LastUnlockItemIndex is used as an index into those stops.
        /// </summary>
        private void SelectTier(int idx)
        {
            _lastSelectedTierIndex = 0;
            
            // Only runs when a tier was already selected; the first selection from UpdateData
            // skips the reset and the city rotation.
            if (_selectedMMXTier != null) {
                _selectedMMXTier.Events.SelectedItem   = null;
                _viewModel.SelectedEvent             = null;
                _viewModel.HasSelectedEvent          = false;

                _cityGrid.RotateCityCW();
            }

            _viewModel.SelectedTierIndex = idx;
            _selectedMMXTier             = _viewModel.Tiers.GetItem(idx);
            UpdateTiersVisibility();
            HideSidePanel();
            
            if (_eventScrollTween != null)
            {
                _eventScrollTween.Kill();
            }

            _pianoControl.UpdateSelection();

            CalculateScrollRectPercents();
            // Pre-sets the restore value to the first playable event so the next show scrolls
            // there unless a hide saves a newer value.
            _lastScrollValue = _scrollRectPercents[LastUnlockItemIndex];
        }

        /// <summary>
        /// Because _lastSelectedTierIndex is set to SelectedTierIndex first, both parts of the test
        /// match the same index and only the selected tier is visible. It also clears the Selected
        /// flag on every tier's Events items.
        /// </summary>
        private void UpdateTiersVisibility()
        {
            int i = 0;
            _lastSelectedTierIndex = _viewModel.SelectedTierIndex;
            foreach (var tier in _viewModel.Tiers.Items)
            {
                tier.IsVisible = i == _lastSelectedTierIndex || i == _viewModel.SelectedTierIndex;
                i++;

                foreach (CampaignMMXEventContext eventContext in tier.Events.Items)
                {
                    eventContext.Selected = false;
                }
            }
        }

        /// <summary>
        /// Refreshes the name and background of the first tier in the collection from the
        /// CampaignTierA def. First throws if no def has that tier; an empty tier list returns
        /// early.
        /// </summary>
        private void UpdateFirstTier()
        {
            if (_viewModel.Tiers.Count == 0)
            {
                return;
            }
            var campaignTierDef = _defs.Defs.LevelTiers.First(x => x.Tier == CampaignTier.CampaignTierA);
            _viewModel.Tiers.GetItem(0).Name       = GetTierName(campaignTierDef);
            _viewModel.Tiers.GetItem(0).Background = GetCampaignBackgroundId(campaignTierDef);
        }
        
        /// <summary>
        /// Shows another def's name on the selected tier until ResetCityName restores the tier's
        /// own name. Both do nothing when no tier is selected.
        /// </summary>
        public void OverrideCityName(CampaignTierDef overridenDef)
        {
            if (_selectedMMXTier == null)
            {
                return;
            }
            
            _selectedMMXTier.Name             =  GetTierName(overridenDef);
        }
        
        public void ResetCityName()
        {
            if (_selectedMMXTier == null)
            {
                return;
            }
            
            _selectedMMXTier.Name             =  GetTierName(_selectedMMXTier.Def);
        }

        /// <summary>
        /// Runs CommandClearOldLevelId, then clears the IsNew flag on every event of every tier so
        /// the view matches the cleared state.
        /// </summary>
        private void CleanPassedLevelState() {
            _commandProcessor.ExecuteCommand(new CommandClearOldLevelId(), null);

            for (int i = 0; i < _viewModel.Tiers.Count; i++)
            {
                CampaignMMXTier tier = _viewModel.Tiers.GetItem(i);
                for (int j = 0; j < tier.Events.Count; j++) {
                    CampaignMMXEventContext evt = tier.Events.GetItem(j);
                    evt.IsNew = false;
                }
            }
        }

        /// <summary>
        /// The null check on _pianoControl also covers a component Unity has already destroyed,
        /// which compares equal to null.
        /// </summary>
        private void OnDestroy()
        {
            if (_eventScrollTween != null)
            {
                _eventScrollTween.Kill();
            }

            if (_pianoControl != null)
            {
                _pianoControl.OnBecameInactive -= OnChangedSliderPosition;
            }
        }

        /// <summary>
        /// Makes the first ladder item the active step and the selected item, then refreshes that
        /// item's lock state. Every call ends with item 0 active whatever was active before.
        /// </summary>
        private void SelectLadderLevels(CampaignMMXTier tier)
        {
            if (tier.ActiveLadderStep == null || tier.ActiveLadderStep != tier.Ladder.GetItem(0))
            {
                tier.ActiveLadderStep = tier.Ladder.GetItem(0);
            }
            tier.Ladder.SelectItem(0);
            ((CampaignMMXEventModel) tier.ActiveLadderStep.Model).UpdateLockState();
        }

        /// <summary>
        /// Each tier needs a ladder-section state of its own, or First throws. A tier counts as
        /// passed only when all its events are passed and its boss is not open. For example, 5 of 5
        /// events passed with the ladder state Opened gives IsOpenedBoss true and Passed false.
        /// </summary>
        public void UpdateTiersState()
        {
            foreach (CampaignMMXTier tier in _viewModel.Tiers.Items)
            {
                CampaignLevelState campaign = _levelStates.First(x => x.Def.Tier == tier.Def.Tier && x.Def.CampaignSection == CampaignSection.CampaignSectionLadder);

                tier.IsOpenedBoss = campaign.EventState == EventState.Opened;
                tier.Passed       = tier.PassedEvents == tier.AllEventsNumber && !tier.IsOpenedBoss;
            }
        }

        /// <summary>
        /// Full rebuild: sync states, recreate tier view models, load their events, pick the
        /// starting tier, then point every tier's ladder at its first step. The scroll restore
        /// value is read last, after SelectTier has filled _scrollRectPercents for the chosen tier.
        /// </summary>
        public void UpdateData() {
            UpdateLevelStates();

            _viewModel.Tiers.Clear();
            _selectedMMXTier = null;

            LoadTiers();
            LoadEvents();
            SelectLastOpenedTier();

            for (int i = 0; i < _viewModel.Tiers.Count; i++)
            {
                SelectLadderLevels(_viewModel.Tiers.GetItem(i));
            }

            _lastScrollValue = _scrollRectPercents[LastUnlockItemIndex];
        }

        /// <summary>
        /// Reconciles _levelStates with the shared logic's clone by Id. Existing [a, b, c] against
        /// clone [b, c, d] removes a, updates the Data of b and c, and appends a new wrapper for d,
        /// giving [b, c, d]. Duplicate Ids in the clone make Dictionary.Add throw.
        /// </summary>
        private void UpdateLevelStates()
        {
            List<S.CampaignLevelState> stateClone = _sharedLogic.Context.CampaignModule.LevelStatesClone;
            Dictionary<string, S.CampaignLevelState> newStateDictionary = new Dictionary<string, S.CampaignLevelState>();
            stateClone.ForEach(state => newStateDictionary.Add(state.Id, state));
            
            // Walks backwards so RemoveAt does not shift entries that are still unvisited. Entries
            // found here are removed from the dictionary, so only unseen states are left for
            // appending.
            for (int i = _levelStates.Count - 1; i >= 0; i--)
            {
                if (newStateDictionary.ContainsKey(_levelStates[i].Id) == false)
                {
                    _levelStates.RemoveAt(i);
                }
                else
                {
                    _levelStates[i].Data = newStateDictionary[_levelStates[i].Id];
                    newStateDictionary.Remove(_levelStates[i].Id);
                }
            }

            foreach (var keyValue in newStateDictionary)
            {
                _levelStates.Add(new CampaignLevelState(keyValue.Value));
            }
        }

        /// <summary>
        /// Light refresh used after returning from a match or a refresh. It does nothing in MkTower
        /// mode. States are synced first because every later step reads _levelStates, and
        /// UpdateCurrentTier must recount PassedEvents before UpdateTiersState derives Passed from
        /// it.
        /// </summary>
        public void WarmUpdate(GameMode gameMode)
        {
            if (gameMode == GameMode.MkTower)
            {
                return;
            }

            UpdateLevelStates();

            CampaignMMXTier tier = GetCurrentTierViewModel();
            UpdateTiersVisibility();
            UpdateEventsState(tier);
            UpdateCurrentTier();
            UpdateTiersState();
            UpdateArrowsTiersVisibility(_lastSelectedTierIndex);
            UpdatePvpLocker();
        }

        /// <summary>
        /// Rebuilds the given tier's events and, if the shared logic's current tier differs, that
        /// tier's too. Both passes share one usedEvents list, so no context is claimed twice.
        /// </summary>
        private void UpdateEventsState(CampaignMMXTier tier)
        {
            List<CampaignMMXEventContext> usedEvents = new List<CampaignMMXEventContext>();
            UpdateEvents(tier.Id, usedEvents);

            CampaignMMXTier currentTier = GetCurrentTierViewModel();
            if (tier.Id != currentTier.Id)
            {
                UpdateEvents(currentTier.Id, usedEvents);
            }
        }

        /// <summary>
        /// Marks exactly one on-screen item as selected. It can also open the side panel on it and
        /// scroll to it, animated when animatedTime is nonzero. The call does nothing before any
        /// tier is selected.
        /// </summary>
        public void SelectEventItem(int eventItemInd, bool showSidePanel = true, bool centerEvent = true, float animatedTime = 0.0f)
        {
            if (_selectedMMXTier == null)
            {
                return;
            }
            // eventItemInd must be a valid index into EventsOnScreen. OnItemSelected passes only
            // indices found there.
            _selectedMMXTier.EventsOnScreen.SelectedItem = _selectedMMXTier.EventsOnScreen.GetItem(eventItemInd);
            // Clears the Selected flag on every item before setting it on the chosen one, so at
            // most one item shows as selected.
            for (int i = 0; i < _selectedMMXTier.EventsOnScreen.Count; i++)
            {
                var eventContext = _selectedMMXTier.EventsOnScreen.GetItem(i);
                if (eventContext.Selected)
                {
                    eventContext.Selected = false;
                }
            }

            _selectedMMXTier.EventsOnScreen.GetItem(eventItemInd).Selected = true;
            _selectedMMXTier.EventsOnScreen.SelectItem(eventItemInd);

            _selectedEventIndex = eventItemInd;

            if (showSidePanel)
            {
                ShowSidePlaneForEventItem(eventItemInd);
                _viewModel.HasSelectedEvent = true;
            }
            
            if (centerEvent)
            {
                ScrollToEventItem(eventItemInd, animatedTime);
            }
        }

        /// <summary>
        /// Recounts passed items in the current tier's on-screen list, skipping ladder items, which
        /// is the same count LoadEvents built. AllEventsNumber is left as it was.
        /// </summary>
        private void UpdateCurrentTier()
        {
            CampaignMMXTier tier        = GetCurrentTierViewModel();
            var events        = tier.EventsOnScreen;
            tier.PassedEvents = 0;
            for (int i        = 0; i < events.Count; i++)
            {
                CampaignMMXEventContext evt = events.GetItem(i);
                if (evt.EventState == EventState.Passed && !evt.IsLadder)
                {
                    tier.PassedEvents++;
                }
            }
        }

        /// <summary>
        /// Creates the PVP locker view model the first time and afterwards updates the existing
        /// model in place. Both paths use the "Pvp" menu button def's locker id, so that key must
        /// exist in MenuButtonDefsById.
        /// </summary>
        private void UpdatePvpLocker()
        {
            if (_viewModel.PvpLocker != null)
            {
                LockerModel lockerModel = (LockerModel)_viewModel.PvpLocker.Model;
                lockerModel.Update(_sharedLogic.Defs.MenuButtonDefsById["Pvp"].LockerId);
            }
            else
            {
                _viewModel.PvpLocker = new LockerModel(_sharedLogic.Defs.MenuButtonDefsById["Pvp"].LockerId).ViewModel;
            }

            _viewModel.IsPvpVisited = _sharedLogic.Context.PlayerIdentity.IsMenuVisited("Pvp");
        }

        /// <summary>
        /// Maps the shared logic's current tier def to its view model. If that tier was skipped as
        /// hidden in LoadTiers, the dictionary indexer throws.
        /// </summary>
        public CampaignMMXTier GetCurrentTierViewModel()
        {
            var campaign = _sharedLogic.Context.CampaignModule;
            var tierDef  = campaign.GetCurrentTierDef();
            return _tiers[tierDef.Tier];
        }

        /// <summary>
        /// Builds one tier view model per non-hidden tier def, in def order, and stores it in both
        /// the dictionary and the bound collection. Event counts start at zero and are filled by
        /// LoadEvents.
        /// </summary>
        private void LoadTiers()
        {
            for (var i = 0; i < _defs.Defs.LevelTiers.Count; i++)
            {
                var campaign        = _sharedLogic.Context.CampaignModule;
                var levelStateClone = campaign.LevelStatesClone;
                var tierDef         = _defs.Defs.LevelTiers[i];

                if (tierDef.Hidden)
                {
                    continue;
                }

                S.CampaignLevelState state = levelStateClone.FirstOrDefault(x => x.Id == tierDef.BlockerId);
                // A tier is locked only when it names a blocker, a state with that Id exists, and
                // that state is not passed. No blocker id, or a blocker with no matching state,
                // leaves the tier unlocked.
                bool               locked = !string.IsNullOrEmpty(tierDef.BlockerId) && state != null && state.EventState != EventState.Passed;
                var tier = new CampaignMMXTier
                           {
                               Def              = tierDef,
                               Name             = GetTierName(tierDef),
                               Icon             = tierDef.Icon,
                               Locked           = locked,
                               Background       = GetCampaignBackgroundId(tierDef),
                               AllEventsNumber  = 0,
                               PassedEvents     = 0
                           };
                _tiers[tierDef.Tier] = tier;
                _viewModel.Tiers.Add(tier);
            }
        }

        /// <summary>
        /// Creates one event model per level state of the tier, in _levelStates order, and
        /// subscribes to its selection and loading events. Events and tutorials go to Events, all
        /// other sections go to Ladder, and on-screen items get their order from this loop.
        /// </summary>
        private void LoadEvents(CampaignTier tier)
        {
            int eventCount = 0;
            foreach (CampaignLevelState state in _levelStates)
            {
                if (state.Def.Tier != tier)
                    continue;

                var eventModel = new CampaignMMXEventModel(state, _levelStates, _tiers.ContainsKey(state.Def.Tier) ? _tiers[state.Def.Tier] : null);
                _events.Add(eventModel);
                eventModel.OnItemSelected   += OnItemSelected;
                eventModel.OnEventLoading   += OnEventLoading;

                bool isEvent    = state.Def.CampaignSection == CampaignSection.CampaignSectionEvents;
                bool isTutorial = state.Def.CampaignSection == CampaignSection.CampaignSectionTutorial;
                bool isLevel    = state.Def.CampaignSection == CampaignSection.CampaignSectionLadder;
                if (isEvent || isTutorial)
                {
                    _tiers[state.Def.Tier].Events.Add(eventModel.ViewModel);
                    // A tutorial whose state carries an OldId gets an availability notification
                    // whose callback selects that tutorial's context.
                    if (isTutorial && !string.IsNullOrEmpty(state.Data.OldId))
                    {
                        var tutorialAvailableNotification = new TutorialAvailableNotification(_defs, state.Def);
                        tutorialAvailableNotification.Execute(() =>
                                                              {
                                                                  OnItemSelected(eventModel.ViewModel);
                                                              });
                    }
                }
                else
                {
                    if (_tiers.ContainsKey(state.Def.Tier))
                    {
                        _tiers[state.Def.Tier].Ladder.Add(eventModel.ViewModel);
                    }
                }

                if (isEvent || isLevel)
                {
                    // Items with level 0 stay off the scrolling strip. Only event-section items
                    // add to AllEventsNumber and PassedEvents, so ladder levels on screen never
                    // count toward a tier's completion.
                    if (state.Def.Level != 0)
                    {
                        eventCount++;
                        _tiers[state.Def.Tier].EventsOnScreen.Add(eventModel.ViewModel);
                        if (isEvent)
                        {
                            _tiers[state.Def.Tier].AllEventsNumber++;
                            if (state.EventState == EventState.Passed)
                            {
                                _tiers[state.Def.Tier].PassedEvents++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes an existing tier in place. Level states are matched to existing contexts by
        /// position: each state reinitialises the first context in its target collection not yet in
        /// usedEvents, and a new model is created only when none is left. Contexts left unused are
        /// then removed, and the ladder is reset to its first step.
        /// </summary>
        private void UpdateEvents(CampaignTier tier, List<CampaignMMXEventContext> usedEvents)
        {
            if (_tiers[tier] == null)
            {
                return;
            }
            CampaignMMXTier mmxTier = _tiers[tier];
            // As in LoadTiers, a blocker Id with no matching state leaves the tier unlocked.
            mmxTier.Locked = !string.IsNullOrEmpty(mmxTier.Def.BlockerId) && _levelStates.Any(x => x.Id == mmxTier.Def.BlockerId && x.EventState != EventState.Passed);

            int eventCount = 0;
            foreach (CampaignLevelState state in _levelStates)
            {
                if (state.Def.Tier != tier)
                    continue;

                UiData.Collection<CampaignMMXEventContext> addTo = null;
                // Ladder items are recognised here by Stage 0; any other state is logged and
                // skipped, so it neither claims a context nor keeps one alive.
                if (state.Def.IsEvent || state.Def.IsTutorial)
                {
                    addTo = mmxTier.Events;
                }
                else if (state.Def.Stage == 0)
                {
                    addTo = mmxTier.Ladder;
                }
                else
                {
                    Debug.LogError("Unknown event in MMX Screen: " + state.Def.Id);
                    continue;
                }

                // With three contexts in Events and two event states now, the first two are
                // reinitialised and the third is removed below; with four states, the fourth gets
                // a new model.
                var unused = addTo.Items.FirstOrDefault(item => !usedEvents.Contains(item));
                CampaignMMXEventModel eventModel;
                if (unused != null)
                {
                    eventModel = (CampaignMMXEventModel) unused.Model;
                    eventModel.Initialize(state, _levelStates, mmxTier);
                }
                else
                {
                    eventModel = new CampaignMMXEventModel(state, _levelStates, mmxTier);
                    addTo.Add(eventModel.ViewModel);
                    _events.Add(eventModel);
                    eventModel.OnItemSelected   += OnItemSelected;
                    eventModel.OnEventLoading   += OnEventLoading;
                }

                usedEvents.Add(eventModel.ViewModel);

                if (state.Def.IsTutorial && !string.IsNullOrEmpty(state.Data.OldId))
                {
                    var tutorialAvailableNotification = new TutorialAvailableNotification(_defs, state.Def);
                    tutorialAvailableNotification.Execute(() =>
                                                          {
                                                              OnItemSelected(eventModel.ViewModel);
                                                          });
                }

                if (state.Def.IsEvent)
                {
                    eventCount++;
                }
            }

            // Removal runs from the end so indices of items still to be checked do not shift.
            for (var i = mmxTier.Events.Count - 1; i >= 0; i--)
            {
                if (usedEvents.Contains(mmxTier.Events.GetItem(i)) == false)
                {
                    mmxTier.Events.Remove(i);
                }
            }

            for (var i = mmxTier.Ladder.Count - 1; i >= 0; i--)
            {
                if (usedEvents.Contains(mmxTier.Ladder.GetItem(i)) == false)
                {
                    mmxTier.Ladder.Remove(i);
                }
            }

            SelectLadderLevels(mmxTier);
        }

        /// <summary>
        /// Loads events for each tier present in the dictionary, so every _tiers lookup in
        /// LoadEvents(tier) finds its key.
        /// </summary>
        private void LoadEvents()
        {
            foreach (var tier in _tiers.Keys)
            {
                LoadEvents(tier);
            }
        }

        /// <summary>
        /// Without a player country the def's own name is used. Otherwise the name is "City,
        /// Country", built from the first city def of the current country for that tier, with both
        /// parts localised; First throws if that country has no city def.
        /// </summary>
        private string GetTierName(CampaignTierDef tierDef)
        {
            if (string.IsNullOrEmpty(_sharedLogic.Context.Queries.Country))
            {
                return tierDef.Name;
            }

            var       playerCountryDef = _sharedLogic.Context.CampaignModule.GetCurrentCountry(tierDef);
            var       city             = _defs.Defs.Cities.First(x => x.CountryId == playerCountryDef.Id);
            string   tierName      = string.Format("{0}, {1}", _localizationData.Get(city.Name), _localizationData.Get(playerCountryDef.Name));
            return   tierName;
        }

        /// <summary>
        /// Without a player country, the background id comes from the def's CountryId; otherwise it
        /// is the current country's id for that tier.
        /// </summary>
        private string GetCampaignBackgroundId(CampaignTierDef tierDef)
        {
            if (string.IsNullOrEmpty(_sharedLogic.Context.Queries.Country))
            {
                return tierDef.CountryId;
            }

            var playerCountryDef = _sharedLogic.Context.CampaignModule.GetCurrentCountry(tierDef);
            return playerCountryDef.Id;
        }

        /// <summary>
        /// Handler for a tap on an event. Events whose model has no tier are ignored; otherwise the
        /// default city name is cleared, the city rotates, and the item is selected with an
        /// animated scroll.
        /// </summary>
        private void OnItemSelected(CampaignMMXEventContext obj)
        {
            CampaignMMXEventModel eventModel = (CampaignMMXEventModel) obj.Model;
            if (eventModel.Tier == null)
            {
                return;
            }

            _viewModel.DefaultCityName = string.Empty;
            
            _cityGrid.RotateCityCW();
            // The selection index is looked up in the selected tier. An event that is not on its
            // screen, such as a tutorial or an event of another tier, gives -1 and selects nothing.
            int eventItemInd = _selectedMMXTier.EventsOnScreen.IndexOf(obj);
            if (eventItemInd < 0)
            {
                return;
            }
            SelectEventItem(eventItemInd, true, true, _scrollAnimationDuration);
        }

        /// <summary>
        /// Runs when an event starts loading. It disables input on the screen and the piano, turns
        /// off the first-enter animation, and records the selected item's id and state.
        /// _selectedEventIndex must still index the current tier's on-screen items at this point.
        /// </summary>
        private void OnEventLoading()
        {
            _canvasGroup.interactable = false;
            _pianoControl.SetEnabled(false);

            SaveFirstEnterEventsAnimState();

            _lastEventId = _selectedMMXTier.EventsOnScreen.GetItem(_selectedEventIndex).Id;
            _pastEventState = _selectedMMXTier.EventsOnScreen.GetItem(_selectedEventIndex).EventState;       
        }

        /// <summary>
        /// Clears the active and selected flags on every tier, then selects the highest-indexed
        /// unlocked tier and flags it. If every tier is locked, tier 0 is selected and no tier is
        /// flagged.
        /// </summary>
        private void SelectLastOpenedTier()
        {
            var lastActiveTierIndex = -1;
            for (int i = _viewModel.Tiers.Count - 1; i >= 0; i--) {
                _viewModel.Tiers.GetItem(i).IsActiveTier = false;
                _viewModel.Tiers.GetItem(i).IsSelected = false;
            }
            
            for (var i = _viewModel.Tiers.Count - 1; i >= 0; i--) {
                if (!_viewModel.Tiers.GetItem(i).Locked) {
                    SelectTier(i);
                    _selectedMMXTier.IsActiveTier = true;
                    _selectedMMXTier.IsSelected = true;
                    return;
                }
            }
            SelectTier(0);
        }

        /// <summary>
        /// Leaves the screen. The main menu is shown explicitly until the player has visited it
        /// once; after that the GUI's own back navigation is used.
        /// </summary>
        [BindableMethod]
        public void GoBack() {
            _sportsmenRoom.Animator.SetTrigger("Left");
            ClearSelection();
            if (!_sharedLogic.Context.PlayerIdentity.IsMenuVisited("MainMenu"))
            {
                _gui.Show<MainMenuScreen>(GuiScreenType.Window, false);
            }
            else
            {
                _gui.GoBack();
            }
        }

        /// <summary>
        /// The three AI setters put the opponent in the chosen brain mode and copy it to the view
        /// model as an int, so the UI reflects the mode actually set.
        /// </summary>
        [BindableMethod]
        public void SetAIOff() {
            _opponent.BrainMode = AIMode.Off;
            _viewModel.AIState  = (int) _opponent.BrainMode;
        }

        [BindableMethod]
        public void SetAINormal() {
            _opponent.BrainMode = AIMode.Normal;
            _viewModel.AIState  = (int) _opponent.BrainMode;
        }

        [BindableMethod]
        public void SetAIHard() {
            _opponent.BrainMode = AIMode.Hard;
            _viewModel.AIState  = (int) _opponent.BrainMode;
        }

        [BindableMethod]
        public void ShowWorld()
        {
            _gui.Show<MapScreen>(GuiScreenType.Window, false);
        }

        /// <summary>
        /// Moves to the next tier, clamped at the last one. On the last tier the same tier is
        /// selected again.
        /// </summary>
        [BindableMethod]
        public void Next()
        {
            int nextTierIndex = Mathf.Min(_viewModel.SelectedTierIndex + 1, _viewModel.Tiers.Count - 1);

            CampaignMMXTier nextTier = _viewModel.Tiers.GetItem(nextTierIndex);
            // Stays put when the next tier has no level state other than Opened, which includes
            // having no states at all; it needs at least one state in some other state to move.
            if (_levelStates.All(state => state.Def.Tier != nextTier.Def.Tier || state.EventState == EventState.Opened))
            {
                return;
            }
            
            // Moves the IsSelected flag to the target tier. The one-argument SelectTier below then
            // does the actual switch, and UpdateEvents rebuilds its contexts with a fresh used
            // list.
            SelectTier(_viewModel.SelectedTierIndex, nextTierIndex);
            ClearSelection();
            _lastSelectedTierIndex = _viewModel.SelectedTierIndex;
            SelectTier(nextTierIndex);
            UpdateEvents(_selectedMMXTier.Id, new List<CampaignMMXEventContext>());
            UpdateTiersVisibility();
            _cityGrid.FocusOn(_selectedMMXTier.Def, true, false);
            UpdateArrows(nextTierIndex);
            // Jumps without animation to the first playable event of the new tier; the scroll
            // stops were just recomputed by SelectTier.
            ScrollToEventItem(LastUnlockItemIndex, 0);
        }

        /// <summary>
        /// Moves one tier back; on tier 0 it only clears the selection. UpdateTiersVisibility
        /// leaves _lastSelectedTierIndex equal to the new index, so UpdateArrows works on the tier
        /// just selected.
        /// </summary>
        [BindableMethod]
        public void Prev()
        {
            ClearSelection();
            _lastSelectedTierIndex = _viewModel.SelectedTierIndex;
            if (_lastSelectedTierIndex == 0)
            {
                return;
            } 
            SelectTier(_viewModel.SelectedTierIndex, _lastSelectedTierIndex - 1);
            SelectTier(Mathf.Max(_lastSelectedTierIndex - 1, 0));
            _selectedMMXTier.HorizontalScrollFocus = 0;
            UpdateEvents(_selectedMMXTier.Id, new List<CampaignMMXEventContext>());
            UpdateTiersVisibility();
            _cityGrid.FocusOn(_selectedMMXTier.Def, true, false);
            UpdateArrows(_lastSelectedTierIndex);
            ScrollToEventItem(LastUnlockItemIndex, 0);
        }

        /// <summary>
        /// When the first ladder item is open, selects the on-screen item at index AllEventsNumber.
        /// The scroll time grows with the distance still to travel: 4 events at focus 0.5 take 4 ×
        /// 0.5 × 0.15 = 0.3 seconds.
        /// </summary>
        [BindableMethod]
        public void OnCupClick() {
            CampaignMMXEventContext ladder = _selectedMMXTier.Ladder.Items.First();
            if (ladder.Opened) {
                float time = _selectedMMXTier.AllEventsNumber * (1.0f - _selectedMMXTier.HorizontalScrollFocus) * _scrollAnimationOnCupPreEventDuration;
                SelectEventItem(_selectedMMXTier.AllEventsNumber, true, true, time);
            }
        }

        /// <summary>
        /// Advances to the next on-screen item only if one exists and it is opened or passed; a
        /// locked next item leaves the selection unchanged.
        /// </summary>
        public void NextEvent()
        {
            if (_selectedEventIndex + 1 <= _selectedMMXTier.EventsOnScreen.Count - 1)
            {
                CampaignMMXEventContext nextEvent = _selectedMMXTier.EventsOnScreen.GetItem(_selectedEventIndex + 1);

                if (nextEvent.Opened || nextEvent.Passed)
                {
                    ClearSelection();
                    _selectedEventIndex++;
                    SelectEventItem(_selectedEventIndex, true, true);
                } 
            }
        }

        /// <summary>
        /// The left arrow hides on the first tier. The right arrow shows only when the tier at
        /// idTier itself is passed, and it is left unchanged when no item is returned for that
        /// index.
        /// </summary>
        private void UpdateArrowsTiersVisibility(int idTier)
        {
            _viewModel.ShowLeftTierArrow = idTier != 0;

            CampaignMMXTier nextTier = _viewModel.Tiers.GetItem(idTier);
            if (nextTier != null)
            {
                _viewModel.ShowRightTierArrow = nextTier.Passed;
            }
        }

        /// <summary>
        /// Returns early until a tier with an active ladder step exists. It then hides the side
        /// panel, drops the view model's selected event, and clears selection indices and Selected
        /// flags on every tier's Events and Ladder.
        /// </summary>
        [BindableMethod]
        public void ClearSelection()
        {
            if (_viewModel == null || _viewModel.Tiers == null || _selectedMMXTier == null || _selectedMMXTier.ActiveLadderStep == null)
            {
                return;
            }
            
            HideSidePanel();

            _viewModel.SelectedEvent    = null;
            _viewModel.HasSelectedEvent = false;

            _cityGrid.RotateCityCW();

            for (int tierInd = 0; tierInd < _viewModel.Tiers.Count; tierInd++)
            {
                CampaignMMXTier tier = _viewModel.Tiers.GetItem(tierInd);
                tier.Events.SelectItem(-1);
                for (int i = 0; i < tier.Events.Count; i++)
                {
                    tier.Events.GetItem(i).Selected = false;
                }

                tier.Ladder.SelectItem(-1);

                for (int i = 0; i < tier.Ladder.Count; i++)
                {
                    tier.Ladder.GetItem(i).Selected = false;
                }
            }
        }

        /// <summary>
        /// Side panel tween. ResetSidePanelSequence kills the previous one before creating a new
        /// one, so show and hide animations never run against each other.
        /// </summary>
        private Sequence sequence;
        private void ResetSidePanelSequence()
        {
            if (sequence != null)
            {
                sequence.Kill();
            }

            sequence = DOTween.Sequence();
        }

        private void ShowSidePlaneForEventItem(int eventItemInd)
        {
            _viewModel.SelectedEvent = _selectedMMXTier.EventsOnScreen.GetItem(eventItemInd);
            PlaySidePanelAnimation();
        }

        /// <summary>
        /// Slides the panel to RightPosition over 0.5 s and then to -15 over another 0.5 s.
        /// Selecting another event while the panel is open therefore closes it and reopens it with
        /// the new content.
        /// </summary>
        private void PlaySidePanelAnimation()
        {
            ResetSidePanelSequence();

            sequence.Append(DOTween.To(() => _sidePanel.anchoredPosition.x, x => _sidePanel.anchoredPosition = new Vector2(x, _sidePanel.anchoredPosition.y), RightPosition, 0.5f));

            sequence.Append(DOTween.To(() => _sidePanel.anchoredPosition.x, x => _sidePanel.anchoredPosition = new Vector2(x, _sidePanel.anchoredPosition.y), RightPosition - 365, 0.5f));

            sequence.Play();
        }

        private void HideSidePanel()
        {
            ResetSidePanelSequence();
            sequence.Append(DOTween.To(() => _sidePanel.anchoredPosition.x, x => _sidePanel.anchoredPosition = new Vector2(x, _sidePanel.anchoredPosition.y), RightPosition, 0.5f));

            sequence.Play();
        }

        /// <summary>
        /// Drops queued actions and saves the live scroll focus so the next show returns to it.
        /// </summary>
        private void OnScreenHideInternal()
        {
            _actionQueueService.ClearActions();
            _lastScrollValue = _selectedMMXTier.HorizontalScrollFocus;
        }

        public void OnScreenEvent(ScreenEvent evt) {
            switch (evt) {
                case ScreenEvent.Shown:
                    OnScreenShownInternal();
                    break;
                case ScreenEvent.Hiden:
                    OnScreenHideInternal();
                    break;
            }
        }

        /// <summary>
        /// Clears the unlock, completion and selection highlights on the selected tier's on-screen
        /// items so a later refresh starts from a neutral look.
        /// </summary>
        private void ResetCuretTireEventsViewStata()
        {
            for (int i = 0; i < _selectedMMXTier.EventsOnScreen.Count; i++)
            {
                CampaignMMXEventContext tierEventContext = _selectedMMXTier.EventsOnScreen.GetItem(i);
                tierEventContext.JustUnlocked  = false;
                tierEventContext.JustCompleted = false;
                tierEventContext.Selected      = false;
            }
        }

        /// <summary>
        /// Second queued step of showing the screen. It refreshes map and data, then replaces the
        /// queue with message notifications and, for a new unlock, either a jump to the next tier
        /// or the unlock animation. Tier names, refresh availability, the locker, tier states and
        /// arrows are updated after the queue starts.
        /// </summary>
        private void PostMessageinit()
        {
            _cityGrid.TryUpdateMap();
            WarmUpdate(GameMode.Campaign);
            ResetCuretTireEventsViewStata();

            CampaignMMXTier nextTier = GetCurrentTierViewModel();
            foreach (var ev in _events)
            {
                if (ev.Tier == nextTier)
                {
                    ev.UpdateStatus();
                }
            }

            // Clears the queue before adding new actions, so the remaining actions come only from
            // this pass.
            _actionQueueService.ClearActions();
            
            AddEventMessageOpenEventToNotificationQueue();

            _actionQueueService.AddAction(new NotificationAction());


            if (_sharedLogicCore.Context.CampaignModule.IsNewEventUnlocked)
            {
                CampaignMMXTier currentTier = GetCurrentTierViewModel();
                // A new unlock in another tier marks the unlock animation as passed and moves one
                // tier forward, since the animation indexes the selected tier's items.
                if (currentTier.Id != _selectedMMXTier.Id)
                {
                    _commandProcessor.ExecuteCommand(new CommandNewLevelAnimationPassed(), null);
                    Next();
                }
                else
                {
                    // The unlock animation runs from DefaultSelectItemIndex to LastUnlockItemIndex
                    // and gets both scroll stops. It needs _scrollRectPercents to cover the
                    // selected tier, so both indices must be at least 0.
                    NewLevelUnlockedAction unlockedAnimationAction = new NewLevelUnlockedAction(this, DefaultSelectItemIndex, LastUnlockItemIndex, _canvasGroup, _selectedMMXTier,
                                                                                                _scrollRectPercents[DefaultSelectItemIndex], _scrollRectPercents[LastUnlockItemIndex], _selectedMMXTier.EventsOnScreen);
                    _actionQueueService.AddAction(unlockedAnimationAction);
                }
            }
            else
            {
                ScrollTo(_lastScrollValue);
            }

            _actionQueueService.StartActions();

            UpdateFirstTier();
            _viewModel.RefreshAvailable = _sharedLogic.Context.PerkModule.GetPercCoeff(PerkType.PerkRefreshEvents).HasValue;
            UpdatePvpLocker();
            UpdateTiersState();
            UpdateArrows(_lastSelectedTierIndex);
        }

        /// <summary>
        /// Resets input, puts the side panel in its hidden position, syncs the AI state and
        /// recomputes scroll stops before restoring the scroll. The notification action goes ahead
        /// of PostMessageinit in the queue.
        /// </summary>
        private void OnScreenShownInternal() {
            _canvasGroup.interactable     = true;
            _sidePanel.anchoredPosition   = new Vector2(RightPosition, _sidePanel.anchoredPosition.y);
            _viewModel.AIState            = (int) _opponent.BrainMode;
            _pianoControl.SetEnabled(true);

            CalculateScrollRectPercents();
            _cityGrid.gameObject.SetActive(true);
            ScrollTo(_lastScrollValue);

            _newUnlockMessages.Clear();
            _actionQueueService.ClearActions();
            _actionQueueService.AddAction(new NotificationAction());
            _actionQueueService.AddAction(new CustomAction(PostMessageinit));
            _actionQueueService.StartActions();
        }

        /// <summary>
        /// The target comes from the selected tier's scroll stops, so eventItemInd must index them.
        /// A nonzero time tweens the focus with an ease-out curve from its current value; zero sets
        /// it at once.
        /// </summary>
        private void ScrollToEventItem(int eventItemInd, float animatedTime = 0.0f)
        {
            float endValue = _scrollRectPercents[eventItemInd];

            if (animatedTime != 0.0f)
            {
                if (_eventScrollTween != null)
                {
                    _eventScrollTween.Kill();
                }

                const Ease eventScrollEase = Ease.OutQuad;

                _eventScrollTween = DOTween.To(value => { _selectedMMXTier.HorizontalScrollFocus = value; }
                                               , _selectedMMXTier.HorizontalScrollFocus
                                               , endValue
                                               , animatedTime).SetAutoKill().SetEase(eventScrollEase);
            }
            else
            {
                _selectedMMXTier.HorizontalScrollFocus = endValue;
            }
        }

        private void ScrollTo(float precent)
        {
            _selectedMMXTier.HorizontalScrollFocus = precent;
        }

        /// <summary>
        /// For each unlocked, unpassed event in the selected tier, it passes any unreceived
        /// unlock-triggered message events to the mediator, and reports a stats hit when a specific
        /// first campaign message is among them.
        /// </summary>
        private void AddEventMessageOpenEventToNotificationQueue()
        {
            for (int i = 0; i < _selectedMMXTier.Events.Count; i++)
            {
                List<MessageEventDef> messages;
                CampaignMMXEventContext currentEvent = _selectedMMXTier.Events.GetItem(i);
                if (!currentEvent.Locked && !currentEvent.Passed && _sharedLogicCore.Context.CampaignModule.HasUnreceivedMessageEvents(currentEvent.Id, MessageEventTriggerType.UnlockedEvent, out messages))
                {
                    if (messages.Any(x => x.Id == "stage_1_city1_1"))
                    {
                        _fencingStats.FirstMessageCampaign();
                    }
                    _gameBbMediator.AddEventMessages(messages, S.NotificationMessageType.Default, EloRatingGameResult.GameResultNone);
                }
            }
        }

        /// <summary>
        /// Needs energy: spends one standard energy before asking the shared logic to refresh the
        /// campaign events, then does a warm update so the screen shows the new events.
        /// </summary>
        [BindableMethod]
        public void Refresh()
        {
            if (!_energyModel.CheckEnergy())
            {
                return;
            }
            _commandProcessor.ExecuteCommand(new CommandEnergySpend{Amount = 1, EnergyType = EnergyType.EnergyTypeStandard}, null);
            _commandProcessor.ExecuteCommand(new CommandRefreshCampaignEvents(), null);
            WarmUpdate(GameMode.Campaign);
        }

        /// <summary>
        /// Marks the PVP menu as visited in the view model and in the shared logic on the first
        /// visit, then opens the PVP screen.
        /// </summary>
        [BindableMethod]
        public void OpenPvpScreen()
        {
            if (!_sharedLogic.Context.PlayerIdentity.IsMenuVisited("Pvp"))
            {
                _viewModel.IsPvpVisited = true;
                if (!_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Pvp"))
                {
                    _commandProcessor.ExecuteCommand(new CommandSetMenuVisited{MenuId = "Pvp"}, null);
                }
            }
            this._gui.Show<PvpScreen>(GuiScreenType.Window, false);
        }

        /// <summary>
        /// Only moves the IsSelected flag from one tier to another; it does not change which tier
        /// the screen shows.
        /// </summary>
        public void SelectTier(int currentIndexTier, int selectIndexTier)
        {
            CampaignMMXTier currentTier = _viewModel.Tiers.GetItem(currentIndexTier);
            CampaignMMXTier selectTier = _viewModel.Tiers.GetItem(selectIndexTier);
            currentTier.IsSelected = false;
            selectTier.IsSelected = true;
        }

        private void UpdateArrows(int lastSelectedTierIndex)
        {
            UpdateArrowsTiersVisibility(lastSelectedTierIndex);
        }
    }
}
