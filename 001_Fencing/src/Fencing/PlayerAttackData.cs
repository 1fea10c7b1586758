/*
 * Holds the state of one running battle action. It listens to the sportsman's animation events,
 * forwards hit, block, interrupt and completion events to the owning PlayerAttack, and keeps the
 * flags PlayerAttack reads for blocking, counter-attacks and interruption. The constructor picks
 * the event set from the action's subset, or the block set whenever the sabre state is DEFENDING.
 * PlayerAttack calls CleanUp through ClearCurrentAction before replacing or dropping an instance,
 * so a stale instance stops reacting.
 */
using System;
using PestelLib.MecanimExtensions;
using S;
using UnityEngine;

namespace Fencing
{
	public class PlayerAttackData
	{
		public readonly BattleAction CurrentAction;

		public readonly float BeginTimestamp;

		private readonly AnimEventProcessor _eventProcessor;

		private readonly AnimEventDispatcher _animEventDispatcher;

		private readonly PlayerAttack _playerAttack;

		public PlayerAttackData(BattleAction action, PlayerAttack playerAttack, AnimEventDispatcher animEventDispatcher)
		{
			this.CurrentAction = action;
			this.BeginTimestamp = Time.time;
			this._playerAttack = playerAttack;
			// Special attacks allow two hit windows and every other action allows one; see
			// IsLastAttack.
			this._maxAttacksPerAction = ((action.Type == BattleActionType.SpecialAttack || action.Type == BattleActionType.FleshSpecialAttack) ? 2 : 1);
			this._animEventDispatcher = animEventDispatcher;
            if (playerAttack.CurSabreState != PlayerAttack.SabreState.DEFENDING)
            {
                if (action.Def.Subset == BattleActionSubset.Defence)
                {
                    this.SubscribeOnBlockEvents();
                }
                else if (action.Def.Subset == BattleActionSubset.Attack)
                {
                    this.SubscribeOnAttackEvents();
                }
                else if (action.Def.Subset == BattleActionSubset.SafeAttack)
                {
                    this.SubscribeOnSafeAttackEvents();
                }
                else
                {
                    Debug.LogError("Action " + action.Type + " subset is None");
                }
            }
            else
            {
                SubscribeOnBlockEvents();
            }
		}

		public bool CounterAttackAllowed { get; private set; }

		public bool IsWaitingAttackEnd { get; private set; }

		public bool IsInBlock { get; private set; }

		public bool IsCanInterruptByAction { get; private set; }

		/// <summary>
		/// True once HitStart has fired as often as the action allows; for a special attack the
		/// first hit gives 1 of 2 (false) and the second gives 2 of 2 (true).
		/// </summary>
		public bool IsLastAttack
		{
			get
			{
				return this._currentAttackNum >= this._maxAttacksPerAction;
			}
		}

		public void CleanUp()
		{
			this.UnsubscribeFromEvents();
		}

		/// <summary>
		/// Ignored after ForceResetBlock, so a broken block cannot restart within the same action.
		/// </summary>
		private void OnBlockStarted()
		{
			if (!this._isBlockAvailable)
			{
				return;
			}
			this.IsInBlock = true;
		}

		/// <summary>
		/// Opens the counter-attack window and closes the interrupt window, so from here only
		/// CounterAttackAllowed keeps PlayerAttack's IsActionActive false.
		/// </summary>
		public void OnBlockSuccessfull()
		{
			this.CounterAttackAllowed = true;
			this.IsCanInterruptByAction = false;
		}

		private void OnBlockEnded()
		{
			this.IsInBlock = false;
		}

		public void ForceResetBlock()
		{
			this._isBlockAvailable = false;
			this.IsInBlock = false;
		}

		private void OnCanInterruptByAction()
		{
			this.IsCanInterruptByAction = true;
			this._playerAttack.ActionCanBeInterrupted();
		}

		/// <summary>
		/// Marks the data as waiting for AttackComplete before forwarding;
		/// PlayerAttack.OnAttackComplete ignores completion without this flag.
		/// </summary>
		private void OnHitEnd()
		{
			this.IsWaitingAttackEnd = true;
			this._playerAttack.OnHitEnd();
		}

		/// <summary>
		/// Counts the hit window before forwarding, so IsLastAttack is current when OnIntersect
		/// checks it.
		/// </summary>
		private void OnHitStart(float timestamp)
		{
			this._currentAttackNum++;
			this._playerAttack.OnHitStart(timestamp);
		}

		private void OnAttackComplete()
		{
			this._playerAttack.OnAttackComplete();
			this.UnsubscribeFromEvents();
		}

		private void OnBlockComplete()
		{
			this._playerAttack.OnBlockComplete();
			this.UnsubscribeFromEvents();
		}

		private void SubscribeOnAttackEvents()
		{
			this._animEventDispatcher.OnHitStart += this.OnHitStart;
			this._animEventDispatcher.OnHitEnd += this.OnHitEnd;
			this._animEventDispatcher.OnAttackComplete += this.OnAttackComplete;
		}

		private void SubscribeOnSafeAttackEvents()
		{
			this.SubscribeOnAttackEvents();
			this._animEventDispatcher.OnBlockStart += this.OnBlockStarted;
			this._animEventDispatcher.OnBlockEnd += this.OnBlockEnded;
		}

		private void SubscribeOnBlockEvents()
		{
			this._animEventDispatcher.OnBlockComplete += this.OnBlockComplete;
			this._animEventDispatcher.OnBlockStart += this.OnBlockStarted;
			this._animEventDispatcher.OnBlockEnd += this.OnBlockEnded;
			this._animEventDispatcher.OnCanInterruptByAction += this.OnCanInterruptByAction;
		}

		/// <summary>
		/// Clears the processor's queued named events and detaches every handler that any subscribe
		/// method may have added, whichever subset was used.
		/// </summary>
		private void UnsubscribeFromEvents()
		{
			AnimEventProcessor animEventProcessor = this._animEventDispatcher.AnimEventProcessor;
			animEventProcessor.RemoveEvents("StartSecondPartTimer");
			animEventProcessor.RemoveEvents("HitStart");
			animEventProcessor.RemoveEvents("HitEnd");
			animEventProcessor.RemoveEvents("AttackComplete");
			animEventProcessor.RemoveEvents("BlockComplete");
			animEventProcessor.RemoveEvents("BlockStart");
			animEventProcessor.RemoveEvents("BlockEnd");
			animEventProcessor.RemoveEvents("CanInterruptByAction");
			this._animEventDispatcher.OnHitStart -= this.OnHitStart;
			this._animEventDispatcher.OnHitEnd -= this.OnHitEnd;
			this._animEventDispatcher.OnAttackComplete -= this.OnAttackComplete;
			this._animEventDispatcher.OnBlockComplete -= this.OnBlockComplete;
			this._animEventDispatcher.OnBlockStart -= this.OnBlockStarted;
			this._animEventDispatcher.OnBlockEnd -= this.OnBlockEnded;
			this._animEventDispatcher.OnCanInterruptByAction -= this.OnCanInterruptByAction;
		}

		private int _currentAttackNum;

		private int _maxAttacksPerAction;

		private bool _isBlockAvailable = true;
	}
}
