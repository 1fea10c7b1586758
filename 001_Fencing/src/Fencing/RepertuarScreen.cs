/*
 * Builds the pre-battle screen that lists the player's and opponent's battle actions per slot, and
 * starts the battle through a fade. The first enable injects dependencies and builds a
 * RepertuarContext, filling Slots and OpponentSlots through PopulateSlotsWithActions. Later
 * enables reuse that context and only refresh names, visibility and animation. StartBattle sets
 * Loading, waits for the fade-in and then closes the screen through OnCloseClick. Loading is
 * cleared by the mediator's return-from-battle event or by OnLoadingComplete.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Action = System.Action;
using Money = Fencing.Money;

namespace Fencing
{
    public class RepertuarScreen : MonoBehaviour
    {
        [Dependency] private readonly FadeEffect _fadeEffect = null;
        [Dependency] private readonly Money _money = null;
        [Dependency("Player")] protected readonly Player _player = null;
        [Dependency("Opponent")] private readonly AISportsman _opponent = null;
        [Dependency] protected readonly Gui _Gui = null;
        [Dependency] protected readonly GameBBMediator _gameBbMediator = null;
        [Dependency] private readonly DefinitionsComponent _defs = null;
        [Dependency] private readonly SportsmenRoom _sportsmenRoom = null;
        [Dependency] private readonly SharedLogicCore _sharedLogicCore = null;
        [Dependency] private readonly FacebookFriendProfileHolder _facebookFriendProfileHolder = null;
        
        /// <summary>
        /// Only these three slot types get a RepertuarSlot. The built slots follow the enum's
        /// declaration order, not this array's order, because population iterates Enum.GetValues.
        /// </summary>
        public static readonly S.BattleActionSlot[] VisibleSlots = { S.BattleActionSlot.SlotAttack, S.BattleActionSlot.SlotFeint, S.BattleActionSlot.SlotParry };

        /// <summary>
        /// The empty default lets DelayedStartBattle call this without a null check; the events
        /// below start with empty handlers for the same reason.
        /// </summary>
        public System.Action<RepertuarScreen> OnCloseClick = t => { };
        public event System.Action OnNextAction = () => { };
        public event System.Action OnPrevAction = () => { };
        public event System.Action OnChangeSlot = () => { };

        public bool ActionsVisible;

        private RepertuarContext _viewModel;

        public string SelectedActionIconName
        {
            get
            {
                // Needs a selected slot with a selected action. Every occurrence of "Mastered" is
                // removed, so "XMastered" yields "X".
                return _viewModel.Slots.SelectedItem.Actions.SelectedItem.TypeString.Replace("Mastered", string.Empty);
            }
        }

        public bool PlayAnim { get; set; }

        public RepertuarContext ViewModel
        {
            get { return _viewModel; }
        }

        protected virtual void OnEnable()
        {
            // Must run before SetContext, because the context is created inside InitViewModel on
            // the first enable.
            InitViewModel();
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
            if (PlayAnim)
            {
                StartCoroutine(PlayAnimation());
            }

            ViewModel.ActionsVisible = ActionsVisible;
            
            PlayRoomAnim();

            _gameBbMediator.OnReturnFromBattle += GameBbMediatorOnOnReturnFromBattle;

            _viewModel.PlayerName = _player.ViewModel.Name;
            _viewModel.OpponentName = _opponent.ViewModel.Name;
            var opponentLevel = 0;
            // Both PvP modes take experience from the friend profile holder. Every other mode
            // reads SportsmanExperience from the level definition whose Id matches CurrentLevelId.
            if (_gameBbMediator.CurrentGameMode == GameMode.PvpTournament || _gameBbMediator.CurrentGameMode == GameMode.PvpFacebook)
            {
                opponentLevel = _facebookFriendProfileHolder.State.Experience;
            }
            else
            {
                opponentLevel = _defs.Defs.LevelDefs.FirstOrDefault(x => x.Id == _gameBbMediator.CurrentLevelId).SportsmanExperience;
            }
        }

        private void OnDestroy()
        {
            _gameBbMediator.OnReturnFromBattle -= GameBbMediatorOnOnReturnFromBattle;
        }

        private void GameBbMediatorOnOnReturnFromBattle()
        {
            ViewModel.Loading = false;            
        }

        protected virtual void PlayRoomAnim()
        {
            _sportsmenRoom.Animator.SetTrigger("Left");
        }

        public virtual void InitViewModel()
        {
            // Runs its body only once per component; later calls keep the existing context, so
            // slots are not rebuilt on re-enable.
            if (_viewModel != null)
            {
                return;
            }
            
            // Injects the [Dependency] fields, which must happen before _player and _opponent are
            // read below.
            ContainerHolder.Container.BuildUp(this);

            _viewModel = new RepertuarContext(this);

            // The player sees actions that pass FilterActions. The opponent sees an action only if
            // an action of the same Type is in OpenedActions.
            PopulateSlotsWithActions(_player.AllActions, _viewModel.Slots, FilterActions);
            PopulateSlotsWithActions(_opponent.AllActions, _viewModel.OpponentSlots,
                action => _opponent.OpenedActions.Count(x => action.Type == x.Type) > 0);

            _viewModel.Slots.OnSelectionChange += () => OnChangeSlot.Invoke();

            _viewModel.TrainingInProgress = false;
        }

        /// <summary>
        /// The selected index is counted over all of a slot's actions before filtering. Example: [A
        /// locked, B activated, C] gives index 1; A is dropped, B is added first and selected, and
        /// C goes into both Actions and InactiveActions. If the activated action fails the filter,
        /// SelectItem is never called for that slot.
        /// </summary>
        private void PopulateSlotsWithActions(List<BattleAction> sportsmanActions, UiData.Collection<RepertuarSlot> slotsCollection, System.Func<BattleAction, bool> filter)
        {
            slotsCollection.Clear();

            foreach (var slotType in (S.BattleActionSlot[]) System.Enum.GetValues(typeof (S.BattleActionSlot)))
            {
                if (System.Array.IndexOf(VisibleSlots, slotType) == -1) continue;
                var slot = new RepertuarSlot();
                var actions = sportsmanActions.Where(action => action.Def.Slot == slotType).ToArray();
                var index = IndexOfSelectedAction(actions);

                for (var i = 0; i < actions.Length; i++)
                {
                    if (filter(actions[i]))
                    {
                        actions[i].UpdateViewModel();
                        slot.Actions.Add(actions[i].ViewModel);
                        if (index == i) slot.Actions.SelectItem(slot.Actions.Count - 1);
                        else slot.InactiveActions.Add(actions[i].ViewModel);
                    }
                }

                slotsCollection.Add(slot);
                slot.Icon = slotType.ToString();

                // Picking an inactive action calls SetAsActive, then rebuilds every slot in this
                // collection, so selection is recomputed from IsActivated.
                slot.InactiveActions.OnSelectionChange += () =>
                {
                    var actionContext = slot.InactiveActions.SelectedItem;
                    var action = (BattleAction) actionContext.Model;
                    action.SetAsActive();

                    // Rebuilds from a fresh read of the chosen action's own sportsman.
                    PopulateSlotsWithActions(action.Owner.AllActions, slotsCollection, filter);
                    
                    slot.SelectionActive = false;
                };
            }
        }

        /// <summary>
        /// The default keeps actions that are unlocked and owned; subclasses can override it.
        /// </summary>
        protected virtual bool FilterActions(BattleAction action)
        {
            return (!action.ViewModel.Locker.Locked && action.ViewModel.Property.Owned);
        }

        /// <summary>
        /// Returns the first activated index, or 0 when none is activated or the array is empty. An
        /// empty array adds an empty slot.
        /// </summary>
        protected virtual int IndexOfSelectedAction(BattleAction[] actions)
        {
            for (var i = 0; i < actions.Length; i++)
            {
                if (actions[i].IsActivated) return i;
            }

            return 0;
        }

        [BindableMethod]
        public void ShowDesc()
        {
            _viewModel.IsDescriptionVisible = true;
        }

        [BindableMethod]
        public void HideDesc()
        {
            _viewModel.IsDescriptionVisible = false;
        }

        [BindableMethod]
        public void StartBattle()
        {
            // Prevents a second start while the fade or the battle load is pending.
            if (ViewModel.Loading)
            {
                return;
            }
            ViewModel.Loading = true;
            
            // DoStartBattle unsubscribes itself, so it runs once per StartBattle.
            _fadeEffect.OnFadeComplete += DoStartBattle;
            _fadeEffect.FadeIn(0.2f, false);
        }

        /// <summary>
        /// Runs after the 0.2 s fade-in: waits 0.1 s, starts a 0.5 s fade-out and invokes
        /// OnCloseClick, leaving Loading true.
        /// </summary>
        private IEnumerator DelayedStartBattle()
        {
            yield return new WaitForSeconds(0.1f);
            _fadeEffect.FadeOut(0.5f, false);
            OnCloseClick(this);
            ViewModel.Loading = true;
        }

        private void DoStartBattle()
        {
            _fadeEffect.OnFadeComplete -= DoStartBattle;
            StartCoroutine(DelayedStartBattle());
        }

        [BindableMethod]
        public virtual void GoBack()
        {
            _Gui.Show<MainMenuScreen>(GuiScreenType.Popup, false);
        }

        [BindableMethod]
        public void OpenBattleActionsTree()
        {
            _Gui.Show<BattleActionsTreeScreen>(GuiScreenType.Popup, false);
        }

        [BindableMethod]
        public void ClearSelection()
        {
            // Clears SelectionActive on player slots only.
            for (var i = 0; i < _viewModel.Slots.Count; i++)
            {
                _viewModel.Slots.GetItem(i).SelectionActive = false;
            }
        }

        private IEnumerator PlayAnimation()
        {
            // wait until all the UI elements are shown
            yield return new WaitForEndOfFrame();
            // Play animations for all elements.
            var animators = transform.GetComponentsInChildren<Animator>(true);
            // The true argument includes inactive children, so hidden elements' animators are
            // enabled too.
            foreach (var anim in animators)
            {
                anim.enabled = true;
            }
        }

        public void OnLoadingComplete()
        {
            ViewModel.Loading = false;
        }
    }
}
