/*
 * Builds and drives a screen that lists every style group from the definitions, showing each
 * group's current style together with that style's battle actions. The screen reads player state
 * from the shared logic core. Awake injects dependencies, subscribes to style, battle-return,
 * locale and selection events, and calls LoadData to build the view-model tree of groups, styles
 * and actions once. Every later refresh goes through UpdateData, which mutates those existing
 * contexts in place instead of rebuilding them. Pending scroll targets and first-unlock effects
 * are set before the screen is shown and are consumed by OnShowInternal and cleared again on hide
 * or GoBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    /// <summary>
    /// Root view model bound to the screen's UI; each value sits in an observable Property so the
    /// bound widgets see changes, and Model points back to the owning screen.
    /// </summary>
    public class StylesGroupsContext : Context, IModelReference
    {
        private readonly Collection<GroupContext> _privateStyleGroups = new Collection<GroupContext>(false);
        private readonly Property<bool> _privateInfoVisibleProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsLoadingProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsVisitedProperty = new Property<bool>(false);
        /// <summary>
        /// Normalized horizontal scroll position the bound scroll view moves to; OnShowInternal
        /// sets it from the pending group position and ONHideInternal resets it to 0.
        /// </summary>
        private readonly Property<float> _privateScrollFocuseNormalizeProperty = new Property<float>(false);

        public StylesGroupsContext(object model)
        {
            Model = model;
        }

        public Collection<GroupContext> StyleGroups
        {
            get { return _privateStyleGroups; }
        }

        public Property<bool> InfoVisibleProperty
        {
            get { return _privateInfoVisibleProperty; }
        }

        public bool InfoVisible
        {
            get { return InfoVisibleProperty.GetValue(); }
            set { InfoVisibleProperty.SetValue(value); }
        }

        public Property<bool> IsLoadingProperty
        {
            get { return _privateIsLoadingProperty; }
        }

        public bool IsLoading
        {
            get { return IsLoadingProperty.GetValue(); }
            set { IsLoadingProperty.SetValue(value); }
        }

        public Property<bool> IsVisitedProperty
        {
            get { return _privateIsVisitedProperty; }
        }

        public bool IsVisited
        {
            get { return IsVisitedProperty.GetValue(); }
            set { IsVisitedProperty.SetValue(value); }
        }

        public Property<float> ScrollFocuseNormalizeProperty
        {
            get { return _privateScrollFocuseNormalizeProperty; }
        }

        public float ScrollFocuseNormalize
        {
            get { return ScrollFocuseNormalizeProperty.GetValue(); }
            set { ScrollFocuseNormalizeProperty.SetValue(value); }
        }

        public object Model { get; private set; }
    }

    public class StylesGroupsScreen : MonoBehaviour, IScreen
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [SerializeField] private SlotItemAligner _slotItemAligner;
        /// <summary>
        /// Created in Awake and bound to the UIRootContext; every other method reads and writes the
        /// screen state through it.
        /// </summary>
        private StylesGroupsContext viewModel;
        [Dependency] private Gui _Gui;
        [Dependency] private Definitions _definitions;
        [Dependency] private GameBBMediator _gambBbMediator;
        [Dependency] private LocalizationData _localization;
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private TutorialInfoDispatcher _tutorialInfoDispatcher;
        [SerializeField] private RectTransform _slotsContainer;
        [SerializeField] private RectTransform _slotsContainerMask;

        /// <summary>
        /// Quest models currently shown by groups, kept so a locale change can refresh their
        /// descriptions; UpdateData adds and removes entries as quests appear or disappear.
        /// </summary>
        private readonly List<QuestModel> _questModels = new List<QuestModel>();
        private bool _notInSecondPageOnDetails;

        /// <summary>
        /// Pending scroll target computed by ScrollToGroup; it is applied once on the next show and
        /// then reset to 0.
        /// </summary>
        private float _showesPositionNormalize;

        private void Awake()
        {
            // Dependencies must be injected before anything below uses the shared logic core,
            // mediator or localization fields.
            ContainerHolder.Container.BuildUp(this);
            viewModel = new StylesGroupsContext(this);
            GetComponent<UIRootContext>().SetContext(viewModel);
            _sharedLogicCore.Context.StyleModule.OnStyleChanged += OnStyleChanged;
            _gambBbMediator.OnReturnFromBattle += GambBbMediatorOnOnReturnFromBattle;
            _localization.OnChangeLocale += OnChangeLocale;
            // OnDestroy removes these same four handlers, so any handler added here also needs its
            // removal there.
            viewModel.StyleGroups.OnSelectionChange += StyleGroupsOnOnSelectionChange;
            LoadData();
        }

        /// <summary>
        /// Runs when the player picks a group: an unlocked group the player has not yet spotted is
        /// marked spotted through a command, and its "new" badge is cleared in every case.
        /// </summary>
        private void StyleGroupsOnOnSelectionChange()
        {
            // Selection can be cleared, so a null selection is ignored.
            if (viewModel.StyleGroups.SelectedItem == null)
            {
                return;
            }

            var itemId = viewModel.StyleGroups.SelectedItem.Id;
            var locker = viewModel.StyleGroups.SelectedItem.Locker;
            if (!locker.Locked && !_sharedLogicCore.Context.PlayerIdentity.IsItemSpotted(itemId))
            {
                _commandProcessor.ExecuteCommand(new S.CommandSetItemSpotted {ItemId = itemId});
            }

            viewModel.StyleGroups.SelectedItem.IsNew = false;
        }

        private void OnChangeLocale()
        {
            foreach (var questModel in _questModels)
            {
                questModel.UpdateDescription();
            }
        }

        /// <summary>
        /// Escape closes one layer at a time: with the info panel open it deselects the selected
        /// action if there is one, otherwise it hides the panel; with the panel closed it leaves
        /// the screen. An open dialog blocks all of this.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !_Gui.AnyVisibleDialog)
            {
                if (viewModel.InfoVisible)
                {
                    // Both checks read SelectedIndex, which SwitchInfo does not change, so in one
                    // key press at most one of the two branches runs.
                    if (viewModel.StyleGroups.SelectedItem.Styles.SelectedItem.Actions.SelectedIndex==-1)
                    {
                        SwitchInfo();
                    }

                    if (viewModel.StyleGroups.SelectedItem.Styles.SelectedItem.Actions.SelectedIndex>-1)
                    {
                        viewModel.StyleGroups.SelectedItem.Styles.SelectedItem.DeselectAction();
                    }
                }
                else if (!viewModel.InfoVisible)
                {
                    GoBack();
                }
            }
        }

        private void GambBbMediatorOnOnReturnFromBattle()
        {
            UpdateData();
        }

        /// <summary>
        /// Rebuilds the whole tree from definitions: one GroupContext per style group, a QuestModel
        /// only when that group's quest has a state, and inside the group only the style that is
        /// current for it, with one BattleActionContext per action of that style.
        /// </summary>
        private void LoadData()
        {
            _questModels.Clear();
            List<S.QuestState> questStates = _sharedLogicCore.Context.Queries.QuestStates;
            viewModel.StyleGroups.Clear();

            foreach (var styleGroupDef in _definitions.StyleGroups)
            {
                var group = new GroupContext
                {
                    Id = styleGroupDef.Id,
                    Name = styleGroupDef.Name,
                    CurrentExp = _sharedLogicCore.Context.StyleModule.GetStyleGroupExp(styleGroupDef.Id),
                    Locker = new LockerModel(styleGroupDef.LockerId).ViewModel
                };

                // A group gets a quest view only if the player's quest states contain the group's
                // QuestId; HasQuest below mirrors whether one was attached.
                if (questStates.Any(x => x.Id == styleGroupDef.QuestId))
                {
                    var questModel = new QuestModel(styleGroupDef.QuestId);
                    _questModels.Add(questModel);
                    group.Quest = questModel.ViewModel;
                }

                group.HasQuest = group.Quest != null;

                var currentStyle = _sharedLogicCore.Context.StyleModule.CurrentStyleInGroup(styleGroupDef.Id);
                foreach (var styleDef in _definitions.Styles)
                {
                    if (styleDef.GroupId==styleGroupDef.Id)
                    {
                        var lockerContext = new LockerModel(styleDef.LockerId).ViewModel;
                        var propertyContext = new PropertyModel(styleDef.PropertyId).ViewModel;
                        // A style's actions are usable only when its locker is open and its
                        // property is owned; this one flag drives both Interactable and each
                        // action's IsUnlocked.
                        var isUnlockedAction = !lockerContext.Locked && propertyContext.Owned;


                        var style = new StyleContext
                        {
                            Name = styleDef.Name,
                            Description = styleDef.Description,
                            Locker = lockerContext,
                            Property = propertyContext,
                            StyleId = styleDef.Id,
                            Interactable = isUnlockedAction,
                            MinExp = styleDef.MinExp,
                            MaxExp = styleDef.MaxExp,
                            TotalDeltaExp = styleDef.MaxExp - styleDef.MinExp,
                            CurrentDeltaExp = group.CurrentExp - styleDef.MinExp,
                            Locked = currentStyle.Id != styleDef.Id
                        };

                        foreach (var battleActionType in styleDef.Actions)
                        {
                            var action = new BattleActionContext(null);
                            action.Type = battleActionType;
                            // First throws if no action definition has this type, so every action
                            // listed on a style must have a matching ActionDefs entry.
                            var battleActionDef = _definitions.ActionDefs.First(x => x.Type == battleActionType);
                            // The display type drops the text "Mastered", so a mastered action
                            // type shows under its base name, for example XMastered becomes X.
                            action.TypeString = battleActionType.ToString().Replace("Mastered",string.Empty);
                            action.Name = battleActionDef.Name;
                            action.Description = battleActionDef.Description;
                            action.Mastered = battleActionDef.Mastered;
                            action.IsUnlocked = isUnlockedAction;
                            action.IsLearned = _sharedLogicCore.Context.TutorialModule.IsActionLearned(battleActionType);
                            style.Actions.Add(action);
                        }

                        if (!style.Locked)
                        {
                            group.Styles.Add(style);
                            group.Styles.SelectItem(0);
                        }
                    }
                }
                if (group.Styles.SelectedItem == null)
                {
                    group.Styles.SelectItem(0);
                }
                viewModel.StyleGroups.Add(group);
                // IsNew is set after the group is added, and is true only for an unlocked group
                // whose id has not been spotted.
                group.IsNew = !group.Locker.Locked && !_sharedLogicCore.Context.PlayerIdentity.IsItemSpotted(group.Id);
            }

            // Marks the active style and then selects the group and style that hold the player's
            // current style.
            OnStyleChanged();
            FocusOnStyle(_sharedLogicCore.Context.StyleModule.CurrentStyle);
        }

        /// <summary>
        /// Refreshes the contexts built by LoadData without recreating them, so bindings keep the
        /// same objects. It is called on return from battle and on every show.
        /// </summary>
        private void UpdateData()
        {
            List<S.QuestState> questStates = _sharedLogicCore.Context.Queries.QuestStates;
            List<S.BattleActionState> openedActions = _sharedLogicCore.Context.Queries.OpenedActions;

            for (var index = 0; index < viewModel.StyleGroups.Count; index++)
            {
                var groupContext = viewModel.StyleGroups.GetItem(index);
                // Groups are looked up by id, so every group context must still have a definition
                // in StyleGroupsById.
                var styleGroupDef = _definitions.StyleGroupsById[groupContext.Id];
                groupContext.CurrentExp = _sharedLogicCore.Context.StyleModule.GetStyleGroupExp(styleGroupDef.Id);
                // The locker and quest contexts carry their models through Model; those models are
                // updated here rather than replaced.
                var lockerModel = (LockerModel) groupContext.Locker.Model;
                lockerModel.Update(styleGroupDef.LockerId);

                bool hasQuest = questStates.Any(x => x.Id == styleGroupDef.QuestId);
                if (hasQuest)
                {
                    if (groupContext.Quest != null)
                    {
                        var questModel = (QuestModel) groupContext.Quest.Model;
                        questModel.Update();
                    }
                    else
                    {
                        var questModel = new QuestModel(styleGroupDef.QuestId);
                        _questModels.Add(questModel);
                        groupContext.Quest = questModel.ViewModel;
                    }
                }
                else
                {
                    if (groupContext.Quest != null)
                    {
                        // When a quest no longer has a state, its model is dropped from
                        // _questModels so locale changes stop refreshing it.
                        _questModels.Remove((QuestModel) groupContext.Quest.Model);
                        groupContext.Quest = null;
                    }
                }

                groupContext.HasQuest = groupContext.Quest != null;

                var currentStyle = _sharedLogicCore.Context.StyleModule.CurrentStyleInGroup(styleGroupDef.Id);
                // Each group holds only the style LoadData added, so slot 0 is that style; if the
                // group's current style has changed since then, its fields are overwritten in
                // place below.
                var styleContext = groupContext.Styles.GetItem(0);
                var styleLockerModel = (LockerModel) styleContext.Locker.Model;
                styleLockerModel.Update(currentStyle.LockerId);
                var stylePropertyModel = (PropertyModel) styleContext.Property.Model;
                stylePropertyModel.Update(currentStyle.PropertyId);

                // Example: group exp 1500 and the current style's MinExp 1000 give CurrentDeltaExp
                // 500, shown against TotalDeltaExp = MaxExp - MinExp.
                styleContext.CurrentDeltaExp = groupContext.CurrentExp - currentStyle.MinExp;
                var isUnlockedAction = !styleContext.Locker.Locked && styleContext.Property.Owned;
                styleContext.Interactable = isUnlockedAction;


                if (styleContext.StyleId != currentStyle.Id)
                {
                    styleContext.Name = currentStyle.Name;
                    styleContext.Description = currentStyle.Description;
                    styleContext.StyleId = currentStyle.Id;
                    styleContext.MinExp = currentStyle.MinExp;
                    styleContext.MaxExp = currentStyle.MaxExp;
                    styleContext.TotalDeltaExp = currentStyle.MaxExp - currentStyle.MinExp;
                    styleContext.Locked = false;
                }

                // Action contexts are matched to the current style's actions by position; a
                // context is re-described only when its type at that index differs, while
                // IsUnlocked and IsLearned are refreshed for every action.
                for (var i = 0; i < currentStyle.Actions.Length; i++)
                {
                    S.BattleActionType battleActionType = currentStyle.Actions[i];
                    var action = styleContext.Actions.GetItem(i);
                    action.IsUnlocked = isUnlockedAction;
                    action.IsLearned = _sharedLogicCore.Context.TutorialModule.IsActionLearned(battleActionType);
                    if (action.Type != battleActionType)
                    {
                        action.Type = battleActionType;
                        var battleActionDef = _definitions.ActionDefs.First(x => x.Type == battleActionType);
                        action.TypeString = battleActionType.ToString().Replace("Mastered",string.Empty);
                        action.Name = battleActionDef.Name;
                        action.Description = battleActionDef.Description;
                        action.Mastered = battleActionDef.Mastered;
                    }
                }

                if (groupContext.Styles.SelectedItem == null)
                {
                    groupContext.Styles.SelectItem(0);
                }
                groupContext.IsNew = !groupContext.Locker.Locked && !_sharedLogicCore.Context.PlayerIdentity.IsItemSpotted(groupContext.Id);
                // Runs on every group iteration, so the Activated flags are recomputed after each
                // group is refreshed.
                OnStyleChanged();
            }
        }

        /// <summary>
        /// Bound to the UI: it shows the loading state at once and starts training the selected
        /// action on the next frame. IsLoading is set back to false in OnShowInternal.
        /// </summary>
        [BindableMethod]
        public void TrainAction()
        {
            viewModel.IsLoading = true;
            StartCoroutine(DoTrainAction());
        }

        private IEnumerator DoTrainAction()
        {
            // Waits one frame so the loading state is set before Train runs.
            yield return null;
            // Trains the selected action of the selected style in the selected group, so all three
            // selections must be set.
            viewModel.StyleGroups.SelectedItem.Styles.SelectedItem.Actions.SelectedItem.Train();
        }

        /// <summary>
        /// Selects the first group and style whose StyleId matches and stops there; if no style
        /// matches, both selections are left as they are.
        /// </summary>
        public void FocusOnStyle(string styleId)
        {
            for (var index = 0; index < viewModel.StyleGroups.Count; index++)
            {
                GroupContext groupContext = viewModel.StyleGroups.GetItem(index);
                for (int i = 0; i < groupContext.Styles.Count; i++)
                {
                    StyleContext styleContext = groupContext.Styles.GetItem(i);
                    if (styleContext.StyleId==styleId)
                    {
                        viewModel.StyleGroups.SelectItem(index);
                        groupContext.Styles.SelectItem(i);
                        return;
                    }
                }
            }
        }

        private void OnDestroy()
        {
            _sharedLogicCore.Context.StyleModule.OnStyleChanged -= OnStyleChanged;
            _gambBbMediator.OnReturnFromBattle -= GambBbMediatorOnOnReturnFromBattle;
            _localization.OnChangeLocale -= OnChangeLocale;
            viewModel.StyleGroups.OnSelectionChange -= StyleGroupsOnOnSelectionChange;
        }

        /// <summary>
        /// Clears the unlock animation only on the group with the given id, leaving the other
        /// groups untouched.
        /// </summary>
        private void DisableUnlockAnimation(string selectedStyleGroupId)
        {
            foreach (GroupContext item in viewModel.StyleGroups.Items)
            {
                if (item.Id==selectedStyleGroupId)
                {
                    item.AnimUnlock = false;
                }
            }
        }

        /// <summary>
        /// Clears the unlock particles on every group; this runs on hide and on GoBack.
        /// </summary>
        private void DisableUnlockParticles()
        {
            foreach (GroupContext item in viewModel.StyleGroups.Items)
            {
                item.ParticlesUnlock = false;
            }
        }
        /// <summary>
        /// Turns on both the unlock animation and the particles for the matching group; SwitchInfo,
        /// GoBack and hide later turn them off again.
        /// </summary>
        private void SetFirstTimeUnlockTrue(string groupId)
        {
            foreach (GroupContext item in viewModel.StyleGroups.Items)
            {
                if (item.Id == groupId)
                {
                    item.AnimUnlock = true;
                    item.ParticlesUnlock = true;
                }
            }
        }

        /// <summary>
        /// Returns the position of the group in StyleGroups, or -1 when no group has that id.
        /// </summary>
        private int GetGroupIndex(string groupId)
        {
            for (int i = 0; i < viewModel.StyleGroups.Count; i++)
            {
                if (groupId==viewModel.StyleGroups.GetItem(i).Id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Converts a group slot's local x into a 0..1 scroll value. Example: container 1000 wide
        /// and mask 400 give a range of 600; a slot at x 0 gives (0+300)/600 = 0.5, at -300 gives 0
        /// and at 300 gives 1.
        /// </summary>
        private void ScrollToGroup(string groupId)
        {
            var aligner = _slotItemAligner.Slots[GetGroupIndex(groupId)] as RectTransform;
            var showesPosition = aligner.transform.localPosition.x;
            var scrollRectMaximum = _slotsContainer.rect.width - _slotsContainerMask.rect.width;
            // The value is only stored here and is pushed to the view model on the next show.
            _showesPositionNormalize = ((showesPosition + scrollRectMaximum / 2) / scrollRectMaximum);
        }

        /// <summary>
        /// Resolves the style's group from the definitions and marks that group as first unlocked.
        /// </summary>
        public void SetFirstTimeUnlockStyle(string styleId)
        {
            var groupId = _definitions.Styles.FirstOrDefault(x=>x.Id==styleId).GroupId;
            SetFirstTimeUnlockGroup(groupId);
        }

        /// <summary>
        /// Marks the group for the unlock animation and particles and queues the scroll to it; a
        /// null id only logs an error.
        /// </summary>
        public void SetFirstTimeUnlockGroup(string groupId)
        {
            if (groupId!=null)
            {
                SetFirstTimeUnlockTrue(groupId);
                ScrollToGroup(groupId);
            }
            else
            {
                Debug.LogError("groupId may be empty");
            }
        }

        [BindableMethod]
        public void GoBack()
        {
            _Gui.GoBack();
            DisableUnlockParticles();
        }

        [BindableMethod]
        public void SwitchInfo()
        {
            // Toggles the info panel. The selected group's unlock animation is switched off
            // whichever way the panel goes.
            viewModel.InfoVisible = viewModel.InfoVisible==false;
            DisableUnlockAnimation(viewModel.StyleGroups.SelectedItem.Id);
        }
        [BindableMethod]
        public void SetActionSelected()
        {
            // Selects the first action of the current style, so the style must have at least one
            // action.
            viewModel.StyleGroups.SelectedItem.Styles.SelectedItem.Actions.SelectItem(0);
        }

        public void ShowInfo()
        {
            viewModel.InfoVisible = true;
        }

        public void Show(GuiScreenType type)
        {
            _Gui.Show<StylesGroupsScreen>(type);
        }

        /// <summary>
        /// Sets the group's first-unlock state before showing, so OnShowInternal picks up the
        /// scroll target set by ScrollToGroup.
        /// </summary>
        public void ShowFirstTimeGroup(string idGroup, GuiScreenType type = GuiScreenType.Popup)
        {
            SetFirstTimeUnlockGroup(idGroup);
            Show(type);
        }

        public void ShowFirstTimeStyle(string idStyle, GuiScreenType type = GuiScreenType.Popup)
        {
            SetFirstTimeUnlockStyle(idStyle);
            Show(type);
        }
        
        /// <summary>
        /// Replays the first-unlock effects on the selected group and opens the screen with the
        /// info panel already visible.
        /// </summary>
        public void ShowAfterLearnAction()
        {
            SetFirstTimeUnlockGroup(viewModel.StyleGroups.SelectedItem.Id);
            ShowInfo();
            Show(GuiScreenType.Popup);
        }

        /// <summary>
        /// Marks as Activated exactly those styles whose StyleId equals the player's current style;
        /// it is subscribed to the style module and also called after loads and updates.
        /// </summary>
        private void OnStyleChanged()
        {
            var currentId = _sharedLogicCore.Context.StyleModule.CurrentStyle;
            for (var index = 0; index < viewModel.StyleGroups.Count; index++)
            {
                var item = viewModel.StyleGroups.GetItem(index);
                for (int i = 0; i < item.Styles.Count; i++)
                {
                    var style = item.Styles.GetItem(i);
                    style.Activated = style.StyleId == currentId;
                }
            }
        }

        public void OnScreenEvent(ScreenEvent evt)
        {
            switch (evt)
            {
                case ScreenEvent.ShowScreen:
                    OnShowInternal();
                    break;
                case ScreenEvent.HideScreen:
                    ONHideInternal();
                    break;
            }
        }

        private void ONHideInternal()
        {
            DisableUnlockParticles();
            viewModel.ScrollFocuseNormalize = 0;
        }

        /// <summary>
        /// On show: clears loading, refreshes data, applies and consumes the pending scroll target,
        /// asks the tutorial for screen info, and records the first visit to this menu with a
        /// command.
        /// </summary>
        private void OnShowInternal()
        {
            viewModel.IsLoading = false;
            UpdateData();
            viewModel.ScrollFocuseNormalize = _showesPositionNormalize;
            _showesPositionNormalize = 0f;
            _tutorialInfoDispatcher.DetectScreenAndShowInfo(true);
            if (!_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("StyleGroups"))
            {
                ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(new S.CommandSetMenuVisited() {MenuId = "StyleGroups"});
            }
        }
    }
}
