using System;
using PestelLib.SharedLogic.Defs;
using S;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// What the bot decides while its AILogic runs: the distance it fights at, which attack it
    /// makes and when, whether and when it parries. It answers the logic through the bot's Toggle
    /// and Approve calls. Made anew every round from the bot's presets and disposed at its end.
    /// </summary>
    public abstract class AIDecisionBase : IDisposable
    {
        protected readonly AISportsman Ai;
        protected readonly AISettingsDef Settings;
        protected readonly AIBehaviorDef OriginalBehavior;
        protected readonly AIBehaviorDef Behavior;

        private Action _pending;
        private float _pendingLeft;

        protected AIDecisionBase(AISportsman ai, AISettingsDef settings, AIBehaviorDef originalBehavior, AIBehaviorDef behavior)
        {
            Ai = ai;
            Settings = settings;
            OriginalBehavior = originalBehavior;
            Behavior = behavior;
        }

        /// <summary>
        /// The bot closes in or backs off to be nearer than this before it attacks.
        /// </summary>
        public abstract float DesiredDistance { get; }

        /// <summary>
        /// And farther than this, unless it is pressed back against its end of the track.
        /// </summary>
        public abstract float MinimalDesiredDistance { get; }

        public abstract void OnEnteredIdle();
        public abstract void OnEnteredDefence();
        public abstract void ChooseAttack();
        public abstract void RequestAttackActionApprove();
        public abstract void ExecuteAttackAction();
        public abstract void ChooseDefenceAction(BattleAction opponentAction);
        public abstract void AwaitForDefenceAction();
        public abstract void ExecuteDefenceAction();
        public abstract void SetProvokeBehaviour();
        public abstract void OnActionPerformed(BattleAction action);
        public abstract void OnBackJumpComplete();

        public virtual void Update()
        {
            if (_pending == null)
            {
                return;
            }
            _pendingLeft -= Time.deltaTime;
            if (_pendingLeft > 0f)
            {
                return;
            }
            var action = _pending;
            _pending = null;
            action();
        }

        /// <summary>
        /// Draws the distance the bot wants to fight at, in front of it.
        /// </summary>
        public void DrawDebugInfo()
        {
            var position = Ai.transform.position;
            Gizmos.color = Color.red;
            Gizmos.DrawLine(position, position + Ai.transform.forward * DesiredDistance);
        }

        public virtual void Dispose()
        {
            _pending = null;
        }

        /// <summary>
        /// Does the action after the given seconds of game time, replacing one not yet done.
        /// </summary>
        protected void After(float seconds, Action action)
        {
            _pendingLeft = seconds;
            _pending = action;
        }

        protected void CancelPending()
        {
            _pending = null;
        }
    }

    /// <summary>
    /// A plain bot: after a pause it attacks with its attack action, every third time with its
    /// special one; it parries an attack that comes within its preset's defence distance after a
    /// short reaction time, and after each exchange it thinks again. A preset that can neither move
    /// nor defend is a dummy that only stands.
    /// </summary>
    public class AIDecisionSimple : AIDecisionBase
    {
        private const float ThinkTime = 0.5f;
        private const float WindUpTime = 0.2f;
        private const float ReactionTime = 0.15f;
        private const float DefenceTime = 1f;
        private const int SpecialEvery = 3;

        private BattleActionSlot _attackSlot = BattleActionSlot.SlotAttack;
        private bool _isParrying;
        private int _attacks;

        public AIDecisionSimple(AISportsman ai, AISettingsDef settings, AIBehaviorDef originalBehavior, AIBehaviorDef behavior)
            : base(ai, settings, originalBehavior, behavior)
        {
        }

        public override float DesiredDistance
        {
            get { return 2.2f; }
        }

        public override float MinimalDesiredDistance
        {
            get { return 1.6f; }
        }

        private bool IsDummy
        {
            get { return !Behavior.IsCanMove && Behavior.MaxDefenceDistance <= 0f; }
        }

        public override void OnEnteredIdle()
        {
            if (IsDummy)
            {
                CancelPending();
                return;
            }
            // Pressed into its corner, the bot attacks at once instead of waiting.
            After(Ai.IsInCornerAndDefending ? 0f : ThinkTime, Ai.ToggleAttackBehaviour);
        }

        public override void OnEnteredDefence()
        {
            After(DefenceTime, Ai.ToggleIdleBehaviour);
        }

        public override void ChooseAttack()
        {
            _attacks++;
            _attackSlot = Settings.SpecialAction != BattleActionType.Null && _attacks % SpecialEvery == 0
                ? BattleActionSlot.SlotFeint
                : BattleActionSlot.SlotAttack;
        }

        public override void RequestAttackActionApprove()
        {
            After(WindUpTime, Ai.ApproveAttackAction);
        }

        public override void ExecuteAttackAction()
        {
            Ai.PerformAction(_attackSlot);
        }

        public override void ChooseDefenceAction(BattleAction opponentAction)
        {
            _isParrying = opponentAction != null && Settings.DefenceAction != BattleActionType.Null &&
                          Ai.RealDistance <= Behavior.MaxDefenceDistance;
        }

        public override void AwaitForDefenceAction()
        {
            if (_isParrying)
            {
                After(ReactionTime, Ai.ApproveDefenceAction);
            }
            else
            {
                After(0f, Ai.ToggleIdleBehaviour);
            }
        }

        public override void ExecuteDefenceAction()
        {
            Ai.PerformAction(BattleActionSlot.SlotParry);
        }

        /// <summary>
        /// A feint to draw the opponent's parry.
        /// </summary>
        public override void SetProvokeBehaviour()
        {
            Ai.PerformAction(BattleActionSlot.SlotFeint);
        }

        public override void OnActionPerformed(BattleAction action)
        {
            _isParrying = false;
        }

        public override void OnBackJumpComplete()
        {
        }
    }
}
