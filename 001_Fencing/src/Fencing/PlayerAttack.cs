/*
 * Turns player or AI input slots into battle actions for one sportsman, plays them through the
 * animation state machine and tracks per-action cooldowns, hits, blocks and counter-attacks. Input
 * arrives through OnReceiveInput and passes the checks in TryExecuteAction. RunAction then starts
 * it and builds a PlayerAttackData, which listens to animation events and calls back into
 * OnHitStart, OnHitEnd, OnAttackComplete, OnBlockComplete and ActionCanBeInterrupted. An
 * intersection reported by the Damager drives OnIntersect, which asks the round's interaction
 * rules for a result and sends quest commands for the main player. Round and battle events from
 * the game mediator reset cooldowns, remembered input and counters.
 */
using System.Collections.Generic;
using System.Linq;
using PestelLib.MecanimExtensions;
using PestelLib.SharedLogicClient;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class PlayerAttack : InitableMonoBehaviour
	{
		[Dependency]
		private CommandProcessor _commandProcessor;

		[Dependency]
		private Sportsman _sportsman;

		[Dependency]
		private SportsmanConstructor _sportsmanConstructor;

		[Dependency]
		private CompositeInput _playerInput;

		[Dependency]
		private GameBBMediator _gameManager;

		[Dependency]
		private Damager _damager;

		[Dependency]
		private PlayerBackJump _backJump;

		[Dependency]
		private GamePause _gamePause;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency]
		private PestelLib.UI.Gui _gui;

		[Dependency]
		private PestelLib.SharedLogic.SharedLogicCore _sharedCore;

		[SerializeField]
		private CharacterFSMHolder _characterAnimFsm;

		[SerializeField]
		private bool _isDebugLog;

		private GameObject _damageTrigger;

		[SerializeField]
		private Material _hitMaterial;

		[SerializeField]
		private Material _missMaterial;

        /// <summary>
        /// Minimum seconds after a dealt hit during which IsInCooldown reports true.
        /// </summary>
        [SerializeField]
        private float _cooldown = 0.15f;

        /// <summary>
        /// Window in seconds in which a refused input can still be replayed once the current action
        /// can be interrupted or ends; input at 5.0 is replayed at 5.2 but dropped at 5.4.
        /// </summary>
        private float DELAY_TO_REMEMBER_INPUT = 0.3f;
        
		/// <summary>
		/// Each event starts with an empty handler, so it can be raised without a null check.
		/// </summary>
		public event System.Action<BattleAction> OnPreActionRun = act => {
		};

		public event System.Action<BattleAction> OnActionRun = act => {
		};

		public event System.Action OnMissTarget = () => {
		};

		public event System.Action OnCanCounterAttack = () => {
		};

		public event System.Action OnIntersectTarget = () => {
		};

		public event System.Action OnPreBlock = () => {
		};

		public event System.Action OnHitBlocked = () => {
		};

		public event System.Action OnHitApproved = () => {
		};

		public event System.Action OnActionExecute = () => {
		};

		public event System.Action OnActionRestart = () => {
		};

		public event System.Action OnActionEnd = () => {
		};

		public event System.Action OnBlockBroken = () => {
		};

		public event System.Action OnSideStep = () => {
		};

		public event System.Action OnAbortAction = () => {
		};

		public event System.Action OnDamagerDisabled = () => {
		};

		public event System.Action<BattleAction, Collider> OnDealDamage = (act, c) => {
		};

		public event System.Action<HitResult> OnHitResult = h => {
		};

		private AnimEventDispatcher _animEventDispatcher
		{
			get
			{
				return this._sportsmanConstructor.AnimEventDispatcher;
			}
		}

		public PlayerAttackData CurrentActionData
		{
			get;
			private set;
		}

		public bool IsInterruptDisabled
		{
			get;
			set;
		}

		/// <summary>
		/// Invoked by StartCooldown when an action with a positive def cooldown begins;
		/// OnUpdateCooldown below receives the remaining seconds from SafeUpdate on each fight
		/// frame.
		/// </summary>
		public System.Action<BattleAction> OnStartCooldown = act => {
		};

		public System.Action<BattleAction, float> OnUpdateCooldown = (act, cool) => {
		};

		public BattleAction CurrentAction
		{
			get
			{
				if (this.CurrentActionData == null)
				{
					return null;
				}
				return this.CurrentActionData.CurrentAction;
			}
		}

		private RoundLogicBase RoundLogic
		{
			get
			{
				return this._gameManager.RoundLogic;
			}
		}

		/// <summary>
		/// True while fewer than _cooldown seconds have passed since OnIntersect last stamped a
		/// hit; with 0.15 and a hit at 10.0, it is true at 10.1 and false at 10.2.
		/// </summary>
		public bool IsInCooldown
		{
			get
			{
				return this._cooldown > Time.time - this._lastIntersectTimestamp;
			}
		}

		public bool IsInBlock
		{
			get
			{
				return this.CurrentActionData != null && this.CurrentActionData.IsInBlock;
			}
		}

		public bool IsInvulnerable
		{
			get;
			set;
		}

		public bool CounterAttackAllowed
		{
			get
			{
				return this.CurrentActionData != null && this.CurrentActionData.CounterAttackAllowed;
			}
		}

		/// <summary>
		/// Stays true until the first approved hit of a battle, so the quest command flags only
		/// that hit as first; CleanUpAfterBattle sets it back.
		/// </summary>
		private bool _isFirstIntersectionInBattle = true;

		/// <summary>
		/// Distinct action types that landed a hit this round; OnRoundPrepare clears it.
		/// </summary>
		private HashSet<BattleActionType> _hitActions = new HashSet<BattleActionType>();

		/// <summary>
		/// Cooldown entries that SafeUpdate ticks down; TryExecuteAction refuses an action while
		/// any entry holds it.
		/// </summary>
		private readonly List<PlayerAttack.BattleActionCooldown> _activeActionCooldowns = new List<PlayerAttack.BattleActionCooldown>();

		/// <summary>
		/// A running action blocks new input unless it has opened a counter-attack window or an
		/// interrupt window.
		/// </summary>
		private bool IsActionActive
		{
			get
			{
				return this.CurrentAction != null && !this.CounterAttackAllowed && !this.CurrentActionData.IsCanInterruptByAction;
			}
		}

		/// <summary>
		/// Wires input, damager intersection, round, battle and cleanup events; body animation
		/// events are hooked in SubscribeOnBodyEvents, which runs when the model changes.
		/// </summary>
		protected override void SafeStart()
		{
			this._sportsmanConstructor.SubscribeOnModelChanged(new System.Action(this.SubscribeOnBodyEvents));
			this._sportsman.OnCleanUpAfterBattle += this.CleanUpAfterBattle;
			this._playerInput.ActionSelected += this.OnReceiveInput;
			this.Damager.OnIntersect += this.OnIntersect;
			this._gameManager.OnRoundPrepare += this.OnRoundPrepare;
			this._gameManager.OnRoundFinish += this.OnRoundFinish;
			this._commandCountBlocks = 0;
			this._gameManager.OnBattleEnd += this.OnBattleEnd;
			this._log = new PestelLib.Log.Sources.Log("PlayerAttack");
		}

		private void SubscribeOnBodyEvents()
		{
			this._animEventDispatcher.OnAnimatorStateEnterEvent += this.AnimEventDispatcherOnOnAnimatorStateEnterEvent;
		}

		/// <summary>
		/// Entering an animator state tagged JumpBack ends any running action, so its queued hit
		/// events cannot fire during the jump.
		/// </summary>
		private void AnimEventDispatcherOnOnAnimatorStateEnterEvent(AnimationStateInfo stateInfo)
		{
			if (stateInfo.Tag == "JumpBack" && this.CurrentActionData != null)
			{
				this.CancelAttack();
			}
		}

		private void OnDestroy()
		{
			if (this._animEventDispatcher != null)
			{
				this._animEventDispatcher.OnAnimatorStateEnterEvent -= this.AnimEventDispatcherOnOnAnimatorStateEnterEvent;
			}
			if (this._playerInput != null)
			{
				this._playerInput.ActionSelected -= this.OnReceiveInput;
			}
			if (this._gameManager != null)
			{
				this._gameManager.OnRoundPrepare -= this.OnRoundPrepare;
				this._gameManager.OnRoundFinish -= this.OnRoundFinish;
				this._gameManager.OnBattleEnd -= this.OnBattleEnd;
			}
			if (this._sportsmanConstructor != null)
			{
				this._sportsmanConstructor.UnsubscribeOnModelChanged(new System.Action(this.SubscribeOnBodyEvents));
			}
			if (this._sportsman != null)
			{
				this._sportsman.OnCleanUpAfterBattle -= this.CleanUpAfterBattle;
			}
			this._log.Dump();
			this._log = null;
		}

		/// <summary>
		/// Resets the battle-wide hit flag and drops a remembered input before cancelling, so
		/// nothing is replayed into the next battle.
		/// </summary>
		private void CleanUpAfterBattle()
		{
			this._isFirstIntersectionInBattle = true;
			this._inputInMemory = null;
			this.CancelAttack();
		}

		/// <summary>
		/// Per-round reset: the next action counts as the first for stats, landed hit types are
		/// forgotten, the action and any pending back jump are dropped and cooldowns are zeroed.
		/// </summary>
		private void OnRoundPrepare()
		{
			this._isFirstActionInBattle = true;
			this._hitActions.Clear();
			this.ClearCurrentAction();
			this._backJump.Clear();
			this.ResetActionCooldowns();
		}

		private void OnRoundFinish()
		{
			this.ResetActionCooldowns();
		}

		/// <summary>
		/// Each entry is set to zero before the list is cleared, so its setter pushes a zero
		/// fraction to the action through UpdateCooldown.
		/// </summary>
		private void ResetActionCooldowns()
		{
			this._activeActionCooldowns.ForEach(delegate(PlayerAttack.BattleActionCooldown cooldownInfo)
			{
				cooldownInfo.CooldownLeft = 0f;
			});
			this._activeActionCooldowns.Clear();
		}

		public HitResult LastHitResult
		{
			get;
			private set;
		}

		public void DebugInputAction(BattleActionSlot input)
		{
			this.TryExecuteAction(input);
		}

		/// <summary>
		/// A refused input is remembered only for the main player, outside tutorials and while an
		/// action is active, so that TryExecuteRememberedAction can replay it later.
		/// </summary>
		private void OnReceiveInput(BattleActionSlot input)
		{
			bool flag = this.TryExecuteAction(input);
			if (this._sportsman.IsMainPlayer && !flag && this.IsActionActive && !this._gameManager.RoundLogic.IsTutorial())
			{
				this._inputInMemory = new PlayerAttack.RememberedInput(input);
			}
		}

		/// <summary>
		/// Checks run in this order: fight or training and no pause, no blocking action, no back
		/// jump, a dispatcher action for the slot, an optional counter-attack swap, a type
		/// different from the running action, and no active cooldown. Returns true only when
		/// RunAction was called.
		/// </summary>
		private bool TryExecuteAction(BattleActionSlot input)
		{
			string text = this._sportsman.IsMainPlayer ? "Player" : "AI";
			if ((!this._gameManager.IsInFight && !this._gameManager.IsInTraining) || this._gamePause.IsSinglePlayerPause)
			{
				return false;
			}
			if (this.IsActionActive)
			{
				GameBBMediator.BattleEventsLog.Message(string.Concat(new object[]
				{
					text,
					" ",
					input,
					" rejected, because ",
					this.CurrentAction.Type,
					" is active"
				}));
				this._log.Message(string.Concat(new object[]
				{
					"Input ",
					input,
					" rejected, because ",
					this.CurrentAction.Type,
					" is active"
				}));
				return false;
			}
			if (this.BackJump.IsJumpingBack)
			{
				GameBBMediator.BattleEventsLog.Message(string.Concat(new object[]
				{
					text,
					" ",
					input,
					" rejected, because jump back is active"
				}));
				return false;
			}
			BattleAction action = this.RoundLogic.BattleActionDispatcher.GetActionBySlot(this._sportsman, input);
			if (action == null)
			{
				return false;
			}
			// In an open counter-attack window during a Parry animation, a feint input is replaced
			// by the sportsman's action whose type is the dispatched action's CounterAttackAction;
			// First throws if there is none. In any non-NULL sabre state the swap is refused.
			if (this.CounterAttackAllowed && input == BattleActionSlot.SlotFeint && this._animEventDispatcher.AnimTag == "Parry")
			{
                if (this.CurSabreState != SabreState.NULL)
                {
                    return false;
                }

                GameBBMediator.BattleEventsLog.Message(string.Concat(new object[]
                {
                    text,
                    " ",
                    input,
                    " is counter attack"
                }));
				action = this._sportsman.AllActions.First((BattleAction x) => x.Type == action.Def.CounterAttackAction);
			}
			// Keeps the action type that is already playing from restarting.
			if (this.CurrentAction != null && this.CurrentAction.Type == action.Type)
			{
				this._log.Message("Input " + input + " rejected; same action is playing now");
				return false;
			}
			if (this._activeActionCooldowns.Any((PlayerAttack.BattleActionCooldown cooldownInfo) => cooldownInfo.Action == action))
			{
				return false;
			}
			this.RunAction(action);
			return true;
		}

		/// <summary>
		/// Cancels any running action and starts SideStep directly, skipping the gating and
		/// cooldown checks of TryExecuteAction; First throws if the sportsman has no SideStep
		/// action.
		/// </summary>
		public void SideStep()
		{
			if (this.CurrentAction != null)
			{
				this.CancelAttack();
			}
			BattleAction act = this._sportsman.AllActions.First((BattleAction a) => a.Type == BattleActionType.SideStep);
			this.RunAction(act);
			this.OnSideStep();
		}

		/// <summary>
		/// Returns true when no SideStep cooldown entry is active.
		/// </summary>
		public bool IsSideStep()
		{
			if (!this._activeActionCooldowns.Any((PlayerAttack.BattleActionCooldown cooldownInfo) => cooldownInfo.Action.Type == BattleActionType.SideStep))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Usage stats are sent only for the main player, and tower levels report separately. The
		/// previous PlayerAttackData is cleaned up before the new one is built, so its animation
		/// handlers detach. _actionCancelled is reset so the new action's HitStart is honoured.
		/// </summary>
		private void RunAction(BattleAction action)
		{
			if(this._sportsman.IsMainPlayer)
			{
                if (this._isFirstActionInBattle)
                {
                    this._isFirstActionInBattle = false;
                    this._fencingStats.OnFirstActionUsed(action.Type);
                }

                if (this._gameManager.CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionMkTower)
                {
                    this._fencingStats.OnActionUsedTower(action.Type);
                }
                else
                {
                    this._fencingStats.OnActionUsed(action.Type);
                }
            }
            this.ClearCurrentAction();
			this.CurrentActionData = new PlayerAttackData(action, this, this._animEventDispatcher);
			this.BattleActionTypeName = action.Def.Type.ToString();
			this.OnPreActionRun(action);
			this._actionCancelled = false;

			// The state machine's action name depends on the sabre state: while DEFENDING an
			// attack slot plays Parry and a feint slot plays Remise, while ATTACKING every action
			// plays Jab, and otherwise the def's type name is used.
			if (this.CurSabreState == SabreState.DEFENDING)
			{
				string battleActionType;
				if (action.Def.Slot == BattleActionSlot.SlotAttack)
				{
					battleActionType = "Parry";
				}
				else if (action.Def.Slot == BattleActionSlot.SlotFeint)
				{
					battleActionType = "Remise";
				}
				else
				{
					battleActionType = action.Type.ToString();
				}
				this._characterAnimFsm.Fsm.BattleActionType = battleActionType;
			}
			else if (this.CurSabreState == SabreState.ATTACKING)
			{
				this._characterAnimFsm.Fsm.BattleActionType = "Jab";
			}
			else
			{
				this._characterAnimFsm.Fsm.BattleActionType = this.BattleActionTypeName;
			}

			// If the state machine is already in Attack, the new action is announced as a restart
			// rather than a fresh execution.
			if (this._characterAnimFsm.Fsm.state == CharacterFSM.FsmState.Attack)
			{
				this.OnActionRestart();
			}
			else
			{
				this.OnActionExecute();
			}
			this.StartCooldown(action, this._sportsman);

			// CooldownForSabreState yields zero outside the NULL state, and a zero entry drops out
			// on the next fight frame because its remaining time goes below zero.
			if (action.Def.Cooldown > 0f)
			{
				this._activeActionCooldowns.Add(new PlayerAttack.BattleActionCooldown(action, this.CooldownForSabreState(this.CurSabreState, action.Def.Cooldown)));
            }

			this.OnActionRun(action);
		}

        public enum SabreState
        {
	        NULL,
            ATTACKING,
            DEFENDING
        }

        public SabreState CurSabreState;

        /// <summary>
        /// Returns the given cooldown only in the NULL sabre state and zero otherwise; 2.0 stays
        /// 2.0 in NULL and becomes 0 while ATTACKING.
        /// </summary>
        private float CooldownForSabreState(SabreState sabreState, float cooldown)
        {
            if (sabreState != SabreState.NULL)
                cooldown = 0f;
            return cooldown;
        }

		private void StartCooldown(BattleAction action, Sportsman sportsman)
		{
			if (action.Def.Cooldown > 0f)
			{
				this._activeActionCooldowns.Add(new PlayerAttack.BattleActionCooldown(action, action.Def.Cooldown));
				this.OnStartCooldown(action);
			}
		}

		public string BattleActionTypeName
		{
			get;
			set;
		}

		public Damager Damager
		{
			get
			{
				return this._damager;
			}
		}

		public PlayerBackJump BackJump
		{
			get
			{
				return this._backJump;
			}
		}

		/// <summary>
		/// Cooldowns tick only in a fight without single-player pause, so they freeze in training
		/// and during pause. The loop runs backwards so that RemoveAt does not skip the next entry.
		/// An entry is dropped once it is strictly below zero, after one last OnUpdateCooldown with
		/// the negative value.
		/// </summary>
		public override void SafeUpdate()
		{
			base.SafeUpdate();
			if (!this._gameManager.IsInFight || this._gamePause.IsSinglePlayerPause)
			{
				return;
			}
			for (int i = this._activeActionCooldowns.Count - 1; i >= 0; i--)
			{
				this._activeActionCooldowns[i].CooldownLeft -= Time.deltaTime;
				this.OnUpdateCooldown(this._activeActionCooldowns[i].Action, this._activeActionCooldowns[i].CooldownLeft);
				if (this._activeActionCooldowns[i].CooldownLeft < 0f)
				{
					this._activeActionCooldowns.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Called by PlayerAttackData when the animation opens an interrupt window; a recent
		/// remembered input is replayed here.
		/// </summary>
		public void ActionCanBeInterrupted()
		{
			this.TryExecuteRememberedAction();
		}

		/// <summary>
		/// OnHitEnd runs first, while CurrentActionData is still set and _actionCancelled is still
		/// false, so a pending miss is reported and the damager is disabled. Queued animation
		/// events are then removed and _actionCancelled is set so a late HitStart is ignored.
		/// OnActionEnd fires only if an action was running; OnAbortAction fires on every call.
		/// </summary>
		public void CancelAttack()
		{
			this.OnHitEnd();
			this._log.Message("Canceling current action");
			this._sportsmanConstructor.Animator.ResetTrigger("ExecuteAction");

			AnimEventProcessor animEventProcessor = this._sportsmanConstructor.AnimEventProcessor;
			animEventProcessor.RemoveEvents("DisableCancel");
			animEventProcessor.RemoveEvents("HitStart");
			animEventProcessor.RemoveEvents("HitEnd");
			animEventProcessor.RemoveEvents("AttackComplete");
			this._actionCancelled = true;
			if (this.CurrentActionData != null)
			{
				this.ClearCurrentAction();
				this.OnActionEnd();
			}
			this.OnAbortAction();
		}

		/// <summary>
		/// Acts only after HitEnd has marked the data as waiting for the end. Closer than 1.7 to
		/// the opponent, outside SlideTap rounds, the sportsman jumps back, which cancels again and
		/// blocks input until the jump ends; otherwise a remembered input may run.
		/// </summary>
		public void OnAttackComplete()
		{
			if (this.CurrentActionData == null || !this.CurrentActionData.IsWaitingAttackEnd)
			{
				return;
			}
			this._log.Message("On Attack complete");
			this.ClearCurrentAction();
			this.OnActionEnd();
            if (this._sportsman.DistanceToOpponent < 1.7f && !(this._gameManager.RoundLogic is SlideTapRound))
            {
                this.BackJump.Jump();
            }
            else
            {
                this.TryExecuteRememberedAction();
            }
		}

		/// <summary>
		/// A remembered input is consumed whether or not it is still within DELAY_TO_REMEMBER_INPUT
		/// of when it was given.
		/// </summary>
		private void TryExecuteRememberedAction()
		{
			if (this._inputInMemory != null)
			{
				float num = Time.time - this._inputInMemory.Timestamp;
				if (num < this.DELAY_TO_REMEMBER_INPUT)
				{
					this.TryExecuteAction(this._inputInMemory.Slot);
				}
				this._inputInMemory = null;
			}
		}

		/// <summary>
		/// LastHitResult starts as MISS for each hit window and only OnIntersect overwrites it, so
		/// OnHitEnd reports a miss when nothing was struck.
		/// </summary>
		public void OnHitStart(float timestamp)
		{
			if (this._actionCancelled)
			{
				return;
			}
			this._log.Message("OnHit Start");
			this.Damager.UsedBattleAction = this.CurrentAction;
			this.Damager.Activate(timestamp);
			this.LastHitResult = HitResult.MISS;
		}

		/// <summary>
		/// Raises OnBlockBroken and disables blocking for the rest of the current action.
		/// </summary>
		public void ForceRemoveBlock()
		{
			if (this.CurrentActionData != null)
			{
				this.OnBlockBroken();
				this.CurrentActionData.ForceResetBlock();
			}
		}

		public void PreBlock()
		{
			this.OnPreBlock();
		}

		/// <summary>
		/// Sends the main player's block count for the battle as one command, then restarts the
		/// count.
		/// </summary>
		private void OnBattleEnd()
		{
			if(this._sportsman.IsMainPlayer)
			{
				var command = new CommandRegisterBlock
				{
					LevelId = this._gameManager.CurrentLevelId,
					CountOfBlocks = this._commandCountBlocks
				};
				this._commandProcessor.ExecuteCommand(command , null);
				this._commandCountBlocks = 0;
			}
		}

		private bool _actionCancelled;
		private float _lastIntersectTimestamp;
		private bool _isFirstActionInBattle;
		private int _commandCountBlocks = 0;
		private PestelLib.Log.Sources.Log _log;
		private PlayerAttack.RememberedInput _inputInMemory;

		/// <summary>
		/// Each successful block adds to the main player's battle block count and to the
		/// sportsman's Blocks total. After a Parry or SideStep the data opens a counter-attack
		/// window and a feint input is tried at once; TryExecuteAction turns it into the
		/// counter-attack when the animation tag is Parry.
		/// </summary>
		public void OnBlockSuccessful()
		{
			this._log.Message("On Block success");
			if(this._sportsman.IsMainPlayer)
			{
				this._commandCountBlocks++;
			}
			GameBBMediator.BattleEventsLog.Message(this.transform.root.name + " successfully blocked hit");
			this.OnHitBlocked();
			this._sportsman.Blocks++;
			this._sportsmanConstructor.Animator.SetTrigger("DefenceSuccess");
			if (this.CurrentAction == null)
			{
				return;
			}
			if (this.CurrentAction.Type == BattleActionType.Parry || this.CurrentAction.Type == BattleActionType.SideStep)
			{
				this.CurrentActionData.OnBlockSuccessfull();
				this.OnCanCounterAttack();
				this.TryExecuteAction(BattleActionSlot.SlotFeint);
			}
		}

		/// <summary>
		/// Ends the block action and may replay a remembered input.
		/// </summary>
		public void OnBlockComplete()
		{
			this.ClearCurrentAction();
			this.OnActionEnd();
			this.TryExecuteRememberedAction();
		}

		/// <summary>
		/// Runs when the damager touches a collider during a hit window. The rules compare this
		/// action with the opponent's PlayerAttack. A non-hit result jumps back only on the
		/// action's last attack, so the second swing of a special attack still plays.
		/// </summary>
		private void OnIntersect(Collider hitBox)
		{
			this.OnIntersectTarget();
			HitResult hitResult = this.RoundLogic.MovesInteractionRules.ProcessHit(this.CurrentAction.Type, this, this._sportsman.Opponent.GetComponent<PlayerAttack>());
			this.LastHitResult = hitResult;
			this.OnHitResult(hitResult);
			if (hitResult != HitResult.HIT)
			{
				if (this.CurrentActionData.IsLastAttack)
				{
					this.BackJump.Jump();
				}
				return;
			}
			// Quest progress: the first approved hit of the battle is flagged. When the round's
			// third distinct action type lands, the non-stop attack quest command is sent; the set
			// only grows during a round, so its count reaches 3 just once.
			if(this._sportsman.IsMainPlayer)
			{
				var command = new CommandQuestRegisterBattleAction
				{
					ActionType = this.CurrentAction.Type,
					LevelId = this._gameManager.CurrentLevelId,
					IsFirst = this._isFirstIntersectionInBattle
				};
				this._commandProcessor.ExecuteCommand(command , null);
				this._isFirstIntersectionInBattle = false;
			}
			this._hitActions.Add(this.CurrentAction.Type);
			if (this._hitActions.Count == 3 && this._sportsman.IsMainPlayer)
			{
				this._commandProcessor.ExecuteCommand(new CommandRegisterQuestNonStopAttack(), null);
			}
			this._log.Message("On Intersect");
			GameBBMediator.BattleEventsLog.Message(this.transform.root.name + " deals hit");
			// Stamps the IsInCooldown window, reports the damage with the damager's action, and
			// pushes both sportsmen apart with back jumps.
			this._lastIntersectTimestamp = Time.time;
			this.OnDealDamage(this.Damager.UsedBattleAction, hitBox);
			this.BackJump.Jump();
			this._sportsman.Opponent.GetComponent<PlayerBackJump>().Jump();
		}

		public void ConfirmHit()
		{
			this.OnHitApproved();
		}

		/// <summary>
		/// Reports a miss when no hit was approved, then disables the damager unless it is already
		/// off or the action was cancelled.
		/// </summary>
		public void OnHitEnd()
		{
			if (this.CurrentActionData == null)
			{
				return;
			}
			if (this.LastHitResult == HitResult.MISS)
			{
				this.OnMissTarget();
				this.OnHitResult(HitResult.MISS);
			}
			this._log.Message("On hit end");
			if (!this.Damager.enabled)
			{
				return;
			}
			if (this._actionCancelled)
			{
				return;
			}
			this.Damager.UsedBattleAction = null;
			this.Damager.enabled = false;
			this.OnDamagerDisabled();
		}

		/// <summary>
		/// CleanUp detaches the data's animation handlers before the reference is dropped, so stale
		/// data cannot react to later events.
		/// </summary>
		private void ClearCurrentAction()
		{
			if (this.CurrentActionData != null)
			{
				this.CurrentActionData.CleanUp();
			}
			this.CurrentActionData = null;
		}

		/// <summary>
		/// The slot together with the Time.time at which it was refused, used for the replay
		/// window.
		/// </summary>
		private class RememberedInput
		{
			public RememberedInput(BattleActionSlot slot)
			{
				this.Slot = slot;
				this.Timestamp = Time.time;
			}

			public readonly BattleActionSlot Slot;

			public readonly float Timestamp;
		}

		/// <summary>
		/// Tracks the seconds left for one action, and every set forwards the remaining fraction to
		/// the action; 0.5 left of a 2.0 cooldown gives 0.25. Entries are created only for defs
		/// with a positive cooldown, so the division never uses zero.
		/// </summary>
		private class BattleActionCooldown
		{
			public BattleActionCooldown(BattleAction action, float cooldown)
			{
				this.Action = action;
				this.CooldownLeft = cooldown;
			}

			public BattleAction Action { get; private set; }

			public float CooldownLeft
			{
				get
				{
					return this._cooldownLeft;
				}
				set
				{
					this._cooldownLeft = value;
					this.Action.UpdateCooldown(this._cooldownLeft / this.Action.Def.Cooldown);
				}
			}

			private float _cooldownLeft;
		}
	}
}
