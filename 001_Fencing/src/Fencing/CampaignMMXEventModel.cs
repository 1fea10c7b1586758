/*
 * Holds the bindable view state for one campaign event and the logic that fills it and starts
 * fights from it. The model's constructor injects dependencies, creates a context that points back
 * to the model, and calls Initialize to copy level definitions, revenue and localized text into
 * the context. StartFight goes through several early exits: PVP, key shortcuts, energy, and the
 * tier B tutorial. It then calls ProcessStartFight, which either queues pre-battle messages, shows
 * the fixture list for multi-staged events, or starts the battle coroutine. Fight state is shared
 * through the mediator's CurrentLevelId and CurrentGameMode, so these are set before anything that
 * reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FacebookIntegration;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using ValbeVo;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic;
using S;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Bindable state for one campaign event. Each value lives in a Property&lt;T&gt; and is
    /// exposed two ways: the Property object itself for binding, and a plain wrapper that reads and
    /// writes through GetValue and SetValue. Both views therefore always share one stored value.
    /// </summary>
    public class CampaignMMXEventContext : Context, IModelReference
    {
        /// <summary>
        /// The model passed in is the owning CampaignMMXEventModel, so a view holding only the
        /// context can reach the model's bindable methods.
        /// </summary>
        public CampaignMMXEventContext(object model)
        {
            Model = model;
        }

        /// <summary>
        /// Set once in the constructor; the private setter keeps it fixed for the life of the
        /// context.
        /// </summary>
        public object Model { get; private set; }

        readonly Property<string> _privateIdProperty = new Property<string>();

        public Property<string> IdProperty
        {
            get { return _privateIdProperty; }
        }

        public string Id
        {
            get { return IdProperty.GetValue(); }
            set { IdProperty.SetValue(value); }
        }

        readonly Property<string> _privateNameProperty = new Property<string>();

        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }

        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }

        /// <summary>
        /// Initialize fills this with the localized text for the definition's EventName key, while
        /// Name keeps the raw definition name.
        /// </summary>
        readonly Property<string> _privateEventNameProperty = new Property<string>();

        public Property<string> EventNameProperty
        {
            get { return _privateEventNameProperty; }
        }

        public string EventName
        {
            get { return EventNameProperty.GetValue(); }
            set { EventNameProperty.SetValue(value); }
        }

        readonly Property<string> _privateIconProperty = new Property<string>();

        public Property<string> IconProperty
        {
            get { return _privateIconProperty; }
        }

        public string Icon
        {
            get { return IconProperty.GetValue(); }
            set { IconProperty.SetValue(value); }
        }

        Property<CampaignSection> _privateEventCampaignSectionProperty = new Property<CampaignSection>();

        public Property<CampaignSection> EventCampaignSectionProperty
        {
            get { return _privateEventCampaignSectionProperty; }
        }

        public CampaignSection EventCampaignSection
        {
            get { return EventCampaignSectionProperty.GetValue(); }
            set { EventCampaignSectionProperty.SetValue(value); }
        }

        /// <summary>
        /// Initialize derives this from Icon, e.g. Icon "arena" gives "arena_background".
        /// </summary>
        readonly Property<string> _privateBackgroundProperty = new Property<string>();

        public Property<string> BackgroundProperty
        {
            get { return _privateBackgroundProperty; }
        }

        public string Background
        {
            get { return BackgroundProperty.GetValue(); }
            set { BackgroundProperty.SetValue(value); }
        }

        readonly Property<int> _privatePrizeProperty = new Property<int>();

        public Property<int> PrizeProperty
        {
            get { return _privatePrizeProperty; }
        }

        public int Prize
        {
            get { return PrizeProperty.GetValue(); }
            set { PrizeProperty.SetValue(value); }
        }

        readonly Property<int> _privatePrizeExpProperty = new Property<int>();

        public Property<int> PrizeExpProperty
        {
            get { return _privatePrizeExpProperty; }
        }

        public int PrizeExp
        {
            get { return PrizeExpProperty.GetValue(); }
            set { PrizeExpProperty.SetValue(value); }
        }

        readonly Property<string> _privatePrizeItemIconProperty = new Property<string>();

        public Property<string> PrizeItemIconProperty
        {
            get { return _privatePrizeItemIconProperty; }
        }

        public string PrizeItemIcon
        {
            get { return PrizeItemIconProperty.GetValue(); }
            set { PrizeItemIconProperty.SetValue(value); }
        }

        readonly Property<string> _privatePrizeItemDescProperty = new Property<string>();

        public Property<string> PrizeItemDescProperty
        {
            get { return _privatePrizeItemDescProperty; }
        }

        public string PrizeItemDesc
        {
            get { return PrizeItemDescProperty.GetValue(); }
            set { PrizeItemDescProperty.SetValue(value); }
        }

        /// <summary>
        /// Passed, Opened and Locked each compare EventState to one enum value in Initialize, so at
        /// most one of the three is true.
        /// </summary>
        readonly Property<bool> _privatePassedProperty = new Property<bool>();

        public Property<bool> PassedProperty
        {
            get { return _privatePassedProperty; }
        }

        public bool Passed
        {
            get { return PassedProperty.GetValue(); }
            set { PassedProperty.SetValue(value); }
        }

        Property<bool> _privateOpenedProperty = new Property<bool>();

        public Property<bool> OpenedProperty
        {
            get { return _privateOpenedProperty; }
        }

        public bool Opened
        {
            get { return OpenedProperty.GetValue(); }
            set { OpenedProperty.SetValue(value); }
        }

        Property<bool> _privateLockedProperty = new Property<bool>();

        public Property<bool> LockedProperty
        {
            get { return _privateLockedProperty; }
        }

        public bool Locked
        {
            get { return LockedProperty.GetValue(); }
            set { LockedProperty.SetValue(value); }
        }

        /// <summary>
        /// True when the definition's campaign section is the ladder section.
        /// </summary>
        private Property<bool> _privateIsLadderProperty = new Property<bool>();

        public Property<bool> IsLadderProperty
        {
            get { return _privateIsLadderProperty; }
        }

        public bool IsLadder
        {
            get { return IsLadderProperty.GetValue(); }
            set { IsLadderProperty.SetValue(value); }
        }

        /// <summary>
        /// Copied from the definition's LadderStep, the same value ProcessStartFight sends when it
        /// resets a multi-staged campaign step.
        /// </summary>
        readonly Property<int> _privateStepProperty = new Property<int>();

        public Property<int> StepProperty
        {
            get { return _privateStepProperty; }
        }

        public int Step
        {
            get { return StepProperty.GetValue(); }
            set { StepProperty.SetValue(value); }
        }

        readonly Property<int> _privateStageProperty = new Property<int>();

        public Property<int> StageProperty
        {
            get { return _privateStageProperty; }
        }

        public int Stage
        {
            get { return StageProperty.GetValue(); }
            set { StageProperty.SetValue(value); }
        }

        readonly Property<int> _privateLevelToUnlockProperty = new Property<int>();

        public Property<int> LevelToUnlockProperty
        {
            get { return _privateLevelToUnlockProperty; }
        }

        public int LevelToUnlock
        {
            get { return LevelToUnlockProperty.GetValue(); }
            set { LevelToUnlockProperty.SetValue(value); }
        }

        readonly Property<int> _privateEnergyCostProperty = new Property<int>();

        public Property<int> EnergyCostProperty
        {
            get { return _privateEnergyCostProperty; }
        }

        public int EnergyCost
        {
            get { return EnergyCostProperty.GetValue(); }
            set { EnergyCostProperty.SetValue(value); }
        }

        Property<EventState> _privateEventStateProperty = new Property<EventState>();

        public Property<EventState> EventStateProperty
        {
            get { return _privateEventStateProperty; }
        }

        public EventState EventState
        {
            get { return EventStateProperty.GetValue(); }
            set { EventStateProperty.SetValue(value); }
        }

        readonly Property<bool> _privateSelectedProperty = new Property<bool>();

        public Property<bool> SelectedProperty
        {
            get { return _privateSelectedProperty; }
        }

        public bool Selected
        {
            get { return SelectedProperty.GetValue(); }
            set { SelectedProperty.SetValue(value); }
        }

        readonly Property<string> _privateDescriptionProperty = new Property<string>();

        public Property<string> DescriptionProperty
        {
            get { return _privateDescriptionProperty; }
        }

        public string Description
        {
            get { return DescriptionProperty.GetValue(); }
            set { DescriptionProperty.SetValue(value); }
        }

        /// <summary>
        /// When true, StartFight only shows the PVP screen and skips every campaign fight step.
        /// </summary>
        readonly Property<bool> _privatePVPProperty = new Property<bool>();

        public Property<bool> PVPProperty
        {
            get { return _privatePVPProperty; }
        }

        public bool PVP
        {
            get { return PVPProperty.GetValue(); }
            set { PVPProperty.SetValue(value); }
        }

        readonly Property<int> _privateSkillProperty = new Property<int>();

        public Property<int> SkillProperty
        {
            get { return _privateSkillProperty; }
        }

        public int Skill
        {
            get { return SkillProperty.GetValue(); }
            set { SkillProperty.SetValue(value); }
        }

        /// <summary>
        /// Built from the key "level_skill_" plus the Skill number, e.g. Skill 3 looks up
        /// "level_skill_3". OnSelect rebuilds it each time the item is selected.
        /// </summary>
        readonly Property<string> _privateSkillLocalizedProperty = new Property<string>();

        public Property<string> SkillLocalizedProperty
        {
            get { return _privateSkillLocalizedProperty; }
        }

        public string SkillLocalized
        {
            get { return SkillLocalizedProperty.GetValue(); }
            set { SkillLocalizedProperty.SetValue(value); }
        }

        /// <summary>
        /// Set true when a fight is being started and back to false by the model's OnFinishedBattle
        /// handler.
        /// </summary>
        readonly Property<bool> _privateLoadingProperty = new Property<bool>();

        public Property<bool> LoadingProperty
        {
            get { return _privateLoadingProperty; }
        }

        public bool Loading
        {
            get { return LoadingProperty.GetValue(); }
            set { LoadingProperty.SetValue(value); }
        }

        /// <summary>
        /// True when the level data carries a non-empty OldId; Initialize then takes OldIcon from
        /// that old level definition.
        /// </summary>
        readonly Property<bool> _privateIsNewProperty = new Property<bool>();

        public Property<bool> IsNewProperty
        {
            get { return _privateIsNewProperty; }
        }

        public bool IsNew
        {
            get { return IsNewProperty.GetValue(); }
            set { IsNewProperty.SetValue(value); }
        }

        readonly Property<string> _privateOldIconProperty = new Property<string>();

        public Property<string> OldIconProperty
        {
            get { return _privateOldIconProperty; }
        }

        public string OldIcon
        {
            get { return OldIconProperty.GetValue(); }
            set { OldIconProperty.SetValue(value); }
        }

        /// <summary>
        /// Computed by the model's IsFirstTimeOpen. For cup events that check also updates a stored
        /// preference, so reading it again can change the result.
        /// </summary>
        readonly Property<bool> _privateIsFirstTimeOpenProperty = new Property<bool>();

        public Property<bool> IsFirstTimeOpenProperty
        {
            get { return _privateIsFirstTimeOpenProperty; }
        }

        public bool IsFirstTimeOpen
        {
            get { return IsFirstTimeOpenProperty.GetValue(); }
            set { IsFirstTimeOpenProperty.SetValue(value); }
        }

        /// <summary>
        /// Copied from the injected config each time OnSelect runs, not in Initialize.
        /// </summary>
        readonly Property<bool> _privateIsDebugUIProperty = new Property<bool>();

        public Property<bool> IsDebugUIProperty
        {
            get { return _privateIsDebugUIProperty; }
        }

        public bool IsDebugUI
        {
            get { return IsDebugUIProperty.GetValue(); }
            set { IsDebugUIProperty.SetValue(value); }
        }

        Property<string> _privateDisplayNameProperty = new Property<string>();

        public Property<string> DisplayNameProperty
        {
            get { return _privateDisplayNameProperty; }
        }

        public string DisplayName
        {
            get { return DisplayNameProperty.GetValue(); }
            set { DisplayNameProperty.SetValue(value); }
        }

        /// <summary>
        /// Initialize resets both JustUnlocked and JustCompleted to false; nothing in this file
        /// sets either to true.
        /// </summary>
        readonly Property<bool> _privateJustUnlockedProperty = new Property<bool>();

        public Property<bool> JustUnlockedProperty
        {
            get { return _privateJustUnlockedProperty; }
        }

        public bool JustUnlocked
        {
            get { return JustUnlockedProperty.GetValue(); }
            set { JustUnlockedProperty.SetValue(value); }
        }

        readonly Property<bool> _privateJustCompletedProperty = new Property<bool>();

        public Property<bool> JustCompletedProperty
        {
            get { return _privateJustCompletedProperty; }
        }

        public bool JustCompleted
        {
            get { return JustCompletedProperty.GetValue(); }
            set { JustCompletedProperty.SetValue(value); }
        }
    }

    /// <summary>
    /// Binds one CampaignLevelState to a CampaignMMXEventContext and carries out the actions the
    /// view triggers on it. These actions are starting a fight, starting a stage fight, selecting
    /// the item, and the debug win.
    /// </summary>
    public class CampaignMMXEventModel
    {
        /// <summary>
        /// All fields marked Dependency are filled by the container's BuildUp in the constructor.
        /// The quoted names select a specific registered instance, such as the player versus the
        /// opponent sportsman.
        /// </summary>
        [Dependency("Player")]
        private Player _player;

        [Dependency("Opponent")]
        private AISportsman _opponent;

        [Dependency]
        private AISettingsPresetHolder _presetHolder;

        [Dependency]
        private DefinitionsComponent _definitionsComponent;

        [Dependency]
        private SharedTime _sharedTime;

        [Dependency]
        private GameBBMediator _gameBbMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private CommandProcessor _commandProcessor;

        [Dependency]
        private Gui _gui;

        [Dependency]
        private FencingNotificationManager _notificationManager;

        [Dependency("StandardEnergy")]
        private EnergyModel _energyModel;

        [Dependency]
        private FacebookLogin _facebookLogin;

        [Dependency]
        private FixtureListDataContainer _fixtureListDataContainer;

        [Dependency]
        private LocalizationData _localization;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency]
        private Config _config;

        /// <summary>
        /// Starts as an empty lambda so OnSelect can invoke it even when no one has subscribed.
        /// </summary>
        public Action<CampaignMMXEventContext> OnItemSelected = (x) =>
        {
        };

        /// <summary>
        /// Starts as an empty lambda so DoStartFight can invoke it with no subscribers.
        /// </summary>
        public Action OnEventLoading = () =>
        {
        };

        private CampaignLevelState _state;

        private CampaignMMXEventContext _viewModel;

        /// <summary>
        /// Assigned on every Initialize call along with _state and Tier.
        /// </summary>
        List<CampaignLevelState> _levelStates;

        /// <summary>
        /// BuildUp must run before Initialize, because Initialize reads _sharedLogicCore,
        /// _localization and _definitionsComponent. The context is created once here, so a later
        /// Initialize call refills that same object rather than replacing it.
        /// </summary>
        public CampaignMMXEventModel(CampaignLevelState state, List<CampaignLevelState> levelStates,
            CampaignMMXTier tier = null)
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            _viewModel = new CampaignMMXEventContext(this);
            Initialize(state, levelStates, tier);
        }

        public CampaignMMXTier Tier { get; private set; }

        /// <summary>
        /// Read from shared logic on every access rather than cached, so it follows tier changes
        /// made while this model exists.
        /// </summary>
        public CampaignTier CurrentTier
        {
            get { return _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef().Tier; }
        }

        /// <summary>
        /// Can be called again to point the model at a different level state. All derived view
        /// values are recomputed from the new state.
        /// </summary>
        public void Initialize(CampaignLevelState state, List<CampaignLevelState> levelStates, CampaignMMXTier tier)
        {
            Tier = tier;
            _levelStates = levelStates;
            _state = state;
            // A missing revenue definition only logs an error. Initialization continues, and
            // PrizeItemDesc and PrizeItemIcon end up null.
            var revenueDef = _sharedLogicCore.Defs.Revenues.FirstOrDefault(x => x.Id == _state.Def.RevenueId);
            if (revenueDef == null)
                Debug.LogError("Can't find revenue with id " + _state.Def.RevenueId);
            _viewModel.Id = state.Id;
            _viewModel.Name = state.Def.Name;
            _viewModel.EventName = _localization.Get(state.Def.EventName);
            _viewModel.Icon = state.Def.Icon;
            _viewModel.Background = string.Format("{0}_background", state.Def.Icon);
            _viewModel.EventState = state.EventState;
            _viewModel.Locked = state.EventState == EventState.Locked;
            _viewModel.Passed = state.EventState == EventState.Passed;
            _viewModel.Opened = state.EventState == EventState.Opened;
            _viewModel.JustUnlocked = false;
            _viewModel.JustCompleted = false;
            _viewModel.IsLadder = state.Def.CampaignSection == CampaignSection.CampaignSectionLadder;
            // Prize and experience come from the revenue computed for a win on this level, not
            // from the revenue definition looked up above.
            var def = _sharedLogicCore.Context.CampaignModule.GetRevenue(EloRatingGameResult.GameResultWin, state.Id);
            _viewModel.Prize = def.Ingame;
            _viewModel.PrizeExp = def.Exp;
            _viewModel.PrizeItemDesc = revenueDef != null ? revenueDef.Description : null;
            _viewModel.PrizeItemIcon = revenueDef != null ? revenueDef.Icon : null;
            _viewModel.Description = state.Def.Description;
            _viewModel.Step = state.Def.LadderStep;
            _viewModel.Stage = state.Def.Stage;
            _viewModel.EnergyCost = state.Def.EnergyCost;
            _viewModel.Skill = state.Def.Skill;
            _viewModel.SkillLocalized = _localization.Get("level_skill_" + state.Def.Skill);
            _viewModel.PVP = state.Def.CampaignSection == CampaignSection.CampaignSectionPVP;

            // Any non-empty OldId marks the event as new; null or an empty string both give false.
            _viewModel.IsNew = !string.IsNullOrEmpty(state.Data.OldId);
            _viewModel.IsFirstTimeOpen = IsFirstTimeOpen();
            _viewModel.Loading = false;
            _viewModel.DisplayName = state.Def.DisplayName;

            // Runs after every context value is set.
            UpdateLockState();

            if (_viewModel.IsNew)
            {
                // First throws InvalidOperationException when no level definition or revenue
                // matches, so a non-empty OldId must name an existing level whose RevenueId
                // exists.
                var oldDef = _definitionsComponent.Defs.LevelDefs.First(x => x.Id == state.Data.OldId);
                var oldRevenueDef = _sharedLogicCore.Defs.Revenues.First(x => x.Id == oldDef.RevenueId);
                _viewModel.OldIcon = oldDef.Icon;
            }
            else
            {
                // Keeping OldIcon equal to Icon when not new lets the view always show OldIcon
                // without checking IsNew.
                _viewModel.OldIcon = _viewModel.Icon;
            }
        }


        /// <summary>
        /// Refreshes only IsFirstTimeOpen; other context values stay as Initialize left them.
        /// </summary>
        public void UpdateStatus()
        {
            _viewModel.IsFirstTimeOpen = IsFirstTimeOpen();
        }

        /// <summary>
        /// For cup events, the answer is true when the "last_opened_cup" preference is missing or
        /// holds a different level id. A true result also stores this level's id. For example,
        /// stored "cupA" and a state of "cupB" gives true and stores "cupB", so the next call for
        /// "cupB" gives false. Other event types ask shared logic whether their event type has been
        /// played.
        /// </summary>
        private bool IsFirstTimeOpen()
        {
            var rez = false;
            if (_state.Def.EventType == CampaignEventType.CampaignEventTypeCup)
            {
                var prefKey = "last_opened_cup";
                if (PlayerPrefs.HasKey(prefKey))
                {
                    rez = PlayerPrefs.GetString(prefKey) != _state.Def.Id;
                }
                else
                {
                    rez = true;
                }

                if (rez)
                {
                    PlayerPrefs.SetString(prefKey, _state.Def.Id);
                }
            }
            else
            {
                rez = !_sharedLogicCore.Context.Queries.IsEventTypePlayed(_state.Def.EventType);
            }

            return rez;
        }

        public CampaignMMXEventContext ViewModel
        {
            get { return _viewModel; }
        }

        public void UpdateLockState()
        {
        }

        /// <summary>
        /// Read from the mediator's current level rather than from _state, so CurrentLevelId must
        /// be set to this level before this property is used.
        /// </summary>
        private string SettingsPresetId
        {
            get { return _gameBbMediator.CurrentLevel.Def.AiBehaviourPreset; }
        }

        /// <summary>
        /// Order of checks: PVP opens its own screen, a held modifier key records a result
        /// instantly, and missing energy stops the fight. Tier statistics are then sent for tier A
        /// and B cup events, and the first tier B level may divert into the focus tutorial before
        /// the fight proceeds.
        /// </summary>
        [BindableMethod]
        public void StartFight()
        {
            if (ViewModel.PVP)
            {
                _gui.Show<PvpScreen>(GuiScreenType.Screen);
                return;
            }

            // Runs before the energy check, so a held key records a result without needing energy.
            // The screen is then refreshed and advanced to the next event.
            if (CheckCheats())
            {
                var screen = _gui.Get<CampaignMMXScreen>();
                screen.WarmUpdate(_gameBbMediator.CurrentGameMode);
                screen.NextEvent();
                return;
            }

            // Only checks the energy; nothing here spends it.
            if (!_energyModel.CheckEnergy(_state.Def.EnergyCost))
            {
                return;
            }

            var isCupEvent = _state.Def.EventType == CampaignEventType.CampaignEventTypeCup;
            var isCupTutorial = CurrentTier == CampaignTier.CampaignTierA ||
                                CurrentTier == CampaignTier.CampaignTierB;
            // Statistics for tier A and B cup events are sent before the tutorial check, so they
            // are also sent when the fight is then diverted to the tutorial.
            if (isCupEvent && isCupTutorial)
            {
                switch (CurrentTier)
                {
                    case CampaignTier.CampaignTierA:
                        _fencingStats.OnEndTierA();
                        break;
                    case CampaignTier.CampaignTierB:
                        _fencingStats.OnEndTierB();
                        break;
                }

                _fencingStats.TotalFightTier(_sharedLogicCore.Context.PlayerStatisticsModule.TotalFight,
                    _sharedLogicCore.Context.PlayerStatisticsModule.WinFight,
                    _sharedLogicCore.Context.PlayerStatisticsModule.LoseFight,
                    CurrentTier);
            }

            // Runs only in tier B while the max league tutorial flag is unset, and only for the
            // first tier B level in definition order. The fight is not started; the level id is
            // stored for the tutorial and the tutorial message is shown instead.
            if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.IntroPassed_SeenMaxLeagueTutorial) &&
                CurrentTier == CampaignTier.CampaignTierB)
            {
                // check if its first level in current tier
                if (_sharedLogicCore.Defs.LevelDefs.First(x => x.Tier == CampaignTier.CampaignTierB).Id == _state.Id)
                {
                    _gameBbMediator.StandarLevelId = _state.Id;
                    ShowFocusTutorialInfo();
                    return;
                }
            }

            // Statistics and the fight start are reached only when none of the earlier branches
            // returned.
            _fencingStats.FirstBossFight(_state.Def);

            ProcessStartFight();
            _gui.Hide<PlayerStatsScreen>(false);
        }

        /// <summary>
        /// The tutorial message is set up with a confirm callback. When the window is not
        /// auto-hiding, the callback sets the tutorial flag, so StartFight's tutorial branch is not
        /// taken again, and then loads the focus tutorial level.
        /// </summary>
        void ShowFocusTutorialInfo()
        {
            var msgWindow = MessageBoxLoadLevelScreen.Show("tutorial_focus", "CoachLoadLevelScreen");

            msgWindow.Setup(
                "tutorial_hint_caption",
                "second_version_tutorial_focus_init_desc",
                null, null, null, null,
                () =>
                {
                    if (msgWindow.IsAutoHide)
                        return;
                    _commandProcessor.ExecuteCommand(new CommandTutorInfoPassed { Flag = TutorialFlags.IntroPassed_SeenMaxLeagueTutorial });
                    msgWindow.LoadLevel(_gameBbMediator.StartFeatureTutorial);
                    Debug.Log("Start focus tutorial");
                });
        }

        /// <summary>
        /// Sets the mediator's current level, game mode and battle mode first, because
        /// SettingsPresetId and the opponent name read the mediator's CurrentLevel.
        /// </summary>
        public void ProcessStartFight()
        {
            _gameBbMediator.CurrentLevelId = _state.Id;
            _gameBbMediator.CurrentGameMode = GameMode.Campaign;
            _gameBbMediator.SetBattleMode(_state.Def.EventType);
            // The opponent takes the player's gender before its name and appearance are set.
            _opponent.SetGender(_player.GetGender());
            _opponent.ViewModel.Name =
                AINames.Localize(_gameBbMediator.CurrentLevel.Def.SportsmanName,
                    _sharedLogicCore.Context.PlayerIdentity.HomeCountry);
            List<MessageEventDef> messageEvents;
            // If the level has unreceived message events for starting a campaign event, they are
            // queued as pre-battle messages and this method returns. In that case the preset,
            // appearance and statistics steps below do not run here.
            if (_sharedLogicCore.Context.CampaignModule.HasUnreceivedMessageEvents(_state.Id,
                MessageEventTriggerType.StartedCampaignEvent, out messageEvents))
            {
                _gameBbMediator.AddEventMessages(messageEvents, NotificationMessageType.PreBattle,
                    EloRatingGameResult.GameResultNone, ViewModel.Id, true);
                return;
            }

            // Safe to read SettingsPresetId at this point because CurrentLevelId was set above.
            _opponent.CurrentSettingsDef = _presetHolder.GetPresetById(SettingsPresetId);
            _opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
            _opponent.UpdateOpenedActions();
            _player.GetComponent<SportsmanCustomization>().UpdateView();
            _fencingStats.OnPveEventStarted(_state.Id, _state.Def.Tier, _state.Def.EventType,
                _sharedLogicCore.Context.StyleModule.CurrentStyleGroup,
                _sharedLogicCore.Context.StyleModule.CurrentStyle);
            // Multi-staged events reset the campaign step, mark the multi-stage event type as
            // played, and draw new random opponents. The opponent name is taken from fixture
            // element 1 and the fixture list screen is shown; no battle coroutine is started on
            // this path.
            if (_state.MultiStaged)
            {
                _commandProcessor.ExecuteCommand(new CommandResetCampaignStep()
                {
                    Step = _state.Def.LadderStep,
                    Tier = _state.Def.Tier,
                });
                _commandProcessor.ExecuteCommand(new CommandSetEventTypePlayed()
                {EventType = CampaignEventType.CampaignEventTypeMultiStage});
                _fixtureListDataContainer.SetNewRandomOpponents();
                _opponent.ViewModel.Name = _fixtureListDataContainer._viewModel.Elements.GetItem(1).Name;
                _gui.Show<FixtureListScreen>(GuiScreenType.Screen);
            }
            else
            {
                OnPreBattleMessageEventTap();
            }
        }

        /// <summary>
        /// Each call subscribes OnFinishedBattle once. Its own handler removes it when the battle
        /// finishes, so handlers do not pile up across fights.
        /// </summary>
        public void OnPreBattleMessageEventTap()
        {
            ViewModel.Loading = true;
            _gameBbMediator.OnFinishedBattle += OnFinishedBattle;
            // Runs on the mediator's coroutine runner, so the coroutine keeps going after this
            // method returns.
            _gameBbMediator.StartCoroutine(DoStartFight());
        }

        /// <summary>
        /// Unsubscribes itself first so each subscription fires only once, then clears Loading.
        /// </summary>
        private void OnFinishedBattle(GameMode mode)
        {
            _gameBbMediator.OnFinishedBattle -= OnFinishedBattle;
            _viewModel.Loading = false;
        }

        /// <summary>
        /// Raises OnEventLoading, waits one frame so the UI can apply the loading state, and then
        /// starts the battle. It then records this level as played and recomputes IsFirstTimeOpen.
        /// That last step uses the played-event-type query for every event type, cups included.
        /// </summary>
        IEnumerator DoStartFight()
        {
            OnEventLoading();
            yield return null; //wait for ui change
            _gameBbMediator.StartBattle();
            _commandProcessor
                .ExecuteCommand(new CommandSetEventTypePlayed() {CurrentLevel = _state.Id});
            ViewModel.IsFirstTimeOpen = !_sharedLogicCore.Context.Queries.IsEventTypePlayed(_state.Def.EventType);
        }

        /// <summary>
        /// Starts a fight for the current fixture stage. Unlike StartFight, it has no PVP, energy,
        /// tutorial or message-event checks. A held key only records the result and refreshes the
        /// stages screen.
        /// </summary>
        [BindableMethod]
        public void StartFightOnStage()
        {
            if (CheckCheats())
            {
                _gui.Get<CampaignStages>().UpdateData();
                return;
            }

            ViewModel.Loading = true;
            _gameBbMediator.OnFinishedBattle += OnFinishedBattle;

            _gameBbMediator.CurrentLevelId = _state.Id;
            _gameBbMediator.CurrentGameMode = GameMode.Campaign;
            _gameBbMediator.SetBattleMode(_state.Def.EventType);
            _opponent.SetGender(_player.GetGender());

            _opponent.CurrentSettingsDef = _presetHolder.GetPresetById(SettingsPresetId);
            _opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
            _opponent.UpdateOpenedActions();
            // Stage index 0, 1 or 2 selects a fixed fixture element for the opponent name. Any
            // other index leaves the name already set.
            switch (_fixtureListDataContainer._viewModel.CurrentStageIndex)
            {
                case 0:
                    _opponent.ViewModel.Name = _fixtureListDataContainer._viewModel.Elements.GetItem(1).Name;
                    break;
                case 1:
                    _opponent.ViewModel.Name = _fixtureListDataContainer._viewModel.Elements.GetItem(9).Name;
                    break;
                case 2:
                    _opponent.ViewModel.Name = _fixtureListDataContainer._viewModel.Elements.GetItem(13).Name;
                    break;
            }

            _player.GetComponent<SportsmanCustomization>().UpdateView();
            // Unity runs the coroutine up to its first yield right away, so OnEventLoading fires
            // before the statistics call below.
            _gameBbMediator.StartCoroutine(DoStartFight());
            _fencingStats.OnPveEventStarted(_state.Id, _state.Def.Tier, _state.Def.EventType,
                _sharedLogicCore.Context.StyleModule.CurrentStyleGroup,
                _sharedLogicCore.Context.StyleModule.CurrentStyle);
        }

        /// <summary>
        /// Refreshes the debug flag and localized skill text before notifying OnItemSelected, so
        /// the listener sees current values.
        /// </summary>
        [BindableMethod]
        public void OnSelect()
        {
            _viewModel.IsDebugUI = _config.IsDebugUI;
            _viewModel.SkillLocalized = _localization.Get("level_skill_" + _state.Def.Skill);
            OnItemSelected(ViewModel);
        }

        /// <summary>
        /// Holding LeftControl records a win for this level and raises the debug win notification.
        /// Holding LeftAlt records a loss without that notification. LeftControl is checked first,
        /// so holding both gives a win. Neither path spends energy, and true tells callers to skip
        /// the normal fight.
        /// </summary>
        private bool CheckCheats()
        {
            if (UnityEngine.Input.GetKey(KeyCode.LeftControl))
            {
                _gameBbMediator.CurrentLevelId = _state.Id;
                _commandProcessor.ExecuteCommand(new CommandPvpProcessResults()
                {
                    Result = EloRatingGameResult.GameResultWin,
                    CurrentLevel = _state.Id,
                    PlayerHits = 0,
                    OpponentPoints = 0,
                    OpponentHits = 0
                });
                _notificationManager.OnDebugWin(_state);
                return true;
            }

            if (UnityEngine.Input.GetKey(KeyCode.LeftAlt))
            {
                _gameBbMediator.CurrentLevelId = _state.Id;
                _commandProcessor.ExecuteCommand(new CommandPvpProcessResults()
                {
                    Result = EloRatingGameResult.GameResultLoose,
                    CurrentLevel = _state.Id,
                    PlayerHits = 0,
                    OpponentPoints = 0,
                    OpponentHits = 0, Blocks = 0
                });
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the key shortcuts, this checks and spends the level's standard energy before
        /// recording a win. It then raises the debug win notification and refreshes the campaign
        /// screen.
        /// </summary>
        [BindableMethod]
        public void DebugFight()
        {
            if (!_energyModel.CheckEnergy(_state.Def.EnergyCost))
            {
                return;
            }

            _commandProcessor.ExecuteCommand(new CommandEnergySpend()
                {Amount = _state.Def.EnergyCost, EnergyType = EnergyType.EnergyTypeStandard});
            _commandProcessor.ExecuteCommand(new CommandPvpProcessResults()
            {
                Result = EloRatingGameResult.GameResultWin,
                CurrentLevel = _state.Id,
                PlayerHits = 0,
                OpponentPoints = 0,
                OpponentHits = 0, Blocks = 0
            });
            _notificationManager.OnDebugWin(_state);
            _gui.Get<CampaignMMXScreen>().WarmUpdate(GameMode.Campaign);
        }
    }
}
