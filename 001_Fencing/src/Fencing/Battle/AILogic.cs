/*
 * Events come in through AILogicHolder.ProcessEvent, which drops them while the holder is
 * disabled. AILogic queues them and handles them one at a time. Each event changes the state only
 * when the current state allows it, and entering a state calls the matching method on the opponent
 * AISportsman. Every frame, Update drives the two open-ended states: attack behaviour closes the
 * distance and then asks once for an attack, and defence behaviour holds the distance. The bot is
 * resolved on RESTART or OnAIStart. Until then, states still change but nothing is called on the
 * bot.
 */
using System.Collections.Generic;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The bot's behaviour state machine. Its states call the bot (AISportsman), whose decision
    /// logic chooses what to do and answers with the events below: idle, attack behaviour (close in,
    /// choose, wait for approval, attack), defence behaviour (hold the distance), reaction to an
    /// attack (choose, wait, parry), counter attack, provoking, back jump.
    /// </summary>
    public class AILogic
    {
        public enum FsmEvent
        {
            /// <summary>
            /// Handled like OnAIStart: the bot is resolved again and the machine goes to Idle from
            /// any state.
            /// </summary>
            RESTART,
            OnAIStart,
            OnIdle,
            OnAttackBehaviour,
            OnAttackActionApprove,
            OnActionStarted,
            OnActionExecuted,
            OnDefenceBehaviour,
            OnOpponentAttack,
            OnDefenceAction,
            OnDefenceActionApprove,
            OnCounterAttackAwait,
            OnCounterAttack,
            OnProvokeBehaviour,
            OnBackJump,
            OnBackJumpComplete
        }

        public enum FsmState
        {
            /// <summary>
            /// As the first member, Idle is also the state of a new AILogic before any event
            /// arrives.
            /// </summary>
            Idle,
            AttackBehaviour,
            AttackAction,
            DefenceBehaviour,
            DefenceChoose,
            DefenceAction,
            CounterAttackAwait,
            CounterAttack,
            ProvokeBehaviour,
            BackJump
        }

        private readonly Queue<FsmEvent> _events = new Queue<FsmEvent>();
        private AISportsman _ai;
        /// <summary>
        /// While true, a nested ProcessEvent call only enqueues. An event the bot raises from
        /// inside a handler therefore runs after the current one finishes, not in the middle of it.
        /// </summary>
        private bool _isProcessing;
        /// <summary>
        /// Keeps Update from choosing an attack again every frame while approval is pending. It is
        /// cleared each time AttackBehaviour is entered.
        /// </summary>
        private bool _isAttackRequested;

        public FsmState state { get; private set; }

        /// <summary>
        /// Both distance flags are set from outside and read every frame by Update.
        /// </summary>
        public bool IsAttackDistanceValid { get; set; }

        public bool IsDefenceDistanceValid { get; set; }

        /// <summary>
        /// In these mid-action states, the four behaviour events (attack, defence, opponent attack,
        /// provoke) are ignored. OnIdle, OnActionExecuted, OnBackJump and the counter-attack events
        /// still switch.
        /// </summary>
        private bool IsBusy
        {
            get
            {
                return state == FsmState.AttackAction || state == FsmState.DefenceAction ||
                       state == FsmState.CounterAttack || state == FsmState.BackJump;
            }
        }

        /// <summary>
        /// Events raised while one is handled (the bot answering at once) wait their turn.
        /// </summary>
        public void ProcessEvent(FsmEvent evt)
        {
            _events.Enqueue(evt);
            if (_isProcessing)
            {
                return;
            }
            _isProcessing = true;
            // The finally block clears the flag even if a handler throws. Without it, every later
            // event would only be enqueued and never handled. Events left in the queue run on the
            // next call.
            try
            {
                while (_events.Count > 0)
                {
                    Handle(_events.Dequeue());
                }
            }
            finally
            {
                _isProcessing = false;
            }
        }

        public void Update()
        {
            if (_ai == null)
            {
                return;
            }

            switch (state)
            {
                case FsmState.AttackBehaviour:
                    // AttackUpdate runs every frame in this state, even while waiting for
                    // approval.
                    _ai.AttackUpdate();
                    // After the request, the machine waits for OnAttackActionApprove to move it to
                    // AttackAction.
                    if (_isAttackRequested)
                    {
                        return;
                    }
                    if (IsAttackDistanceValid)
                    {
                        _isAttackRequested = true;
                        // The bot stops first so it does not drift while the decision logic picks
                        // the attack and its approval delay runs.
                        _ai.StopMovement();
                        _ai.ChooseAttack();
                        _ai.RequestAttackActionApprove();
                    }
                    else
                    {
                        _ai.CorrectDistance();
                    }
                    break;
                case FsmState.DefenceBehaviour:
                    // Defence behaviour requests nothing itself. It only holds the distance until
                    // an event moves it on.
                    _ai.UpdateDefence();
                    if (IsDefenceDistanceValid)
                    {
                        _ai.StopMovement();
                    }
                    else
                    {
                        _ai.CorrectDistance();
                    }
                    break;
            }
        }

        private void Handle(FsmEvent evt)
        {
            switch (evt)
            {
                case FsmEvent.RESTART:
                case FsmEvent.OnAIStart:
                    // The bot is looked up by the name "Opponent" on every restart, so a newly
                    // registered opponent is picked up.
                    _ai = ContainerHolder.Container.Resolve<AISportsman>("Opponent");
                    Enter(FsmState.Idle);
                    break;
                case FsmEvent.OnIdle:
                // OnIdle and OnActionExecuted go to Idle from any state, even a busy one.
                case FsmEvent.OnActionExecuted:
                    Enter(FsmState.Idle);
                    break;
                case FsmEvent.OnBackJumpComplete:
                    // A back-jump completion that arrives after another event has already left
                    // BackJump is ignored.
                    if (state == FsmState.BackJump)
                    {
                        Enter(FsmState.Idle);
                    }
                    break;
                case FsmEvent.OnAttackBehaviour:
                    if (!IsBusy)
                    {
                        Enter(FsmState.AttackBehaviour);
                    }
                    break;
                case FsmEvent.OnAttackActionApprove:
                    // Approval only counts while still in AttackBehaviour. For example, if an
                    // opponent attack moved the bot to DefenceChoose first, the late approval is
                    // dropped.
                    if (state == FsmState.AttackBehaviour)
                    {
                        Enter(FsmState.AttackAction);
                    }
                    break;
                case FsmEvent.OnDefenceBehaviour:
                    if (!IsBusy)
                    {
                        Enter(FsmState.DefenceBehaviour);
                    }
                    break;
                case FsmEvent.OnOpponentAttack:
                    if (!IsBusy)
                    {
                        Enter(FsmState.DefenceChoose);
                    }
                    break;
                case FsmEvent.OnDefenceAction:
                case FsmEvent.OnDefenceActionApprove:
                    // A parry may start straight from DefenceBehaviour as well as after
                    // DefenceChoose.
                    if (state == FsmState.DefenceChoose || state == FsmState.DefenceBehaviour)
                    {
                        Enter(FsmState.DefenceAction);
                    }
                    break;
                // The counter-attack and back-jump events switch unconditionally, even out of a
                // busy state.
                case FsmEvent.OnCounterAttackAwait:
                    Enter(FsmState.CounterAttackAwait);
                    break;
                case FsmEvent.OnCounterAttack:
                    Enter(FsmState.CounterAttack);
                    break;
                case FsmEvent.OnProvokeBehaviour:
                    if (!IsBusy)
                    {
                        Enter(FsmState.ProvokeBehaviour);
                    }
                    break;
                case FsmEvent.OnBackJump:
                    Enter(FsmState.BackJump);
                    break;
            }
        }

        private void Enter(FsmState newState)
        {
            // The state is set before the bot is called, so any event the bot raises during the
            // call is queued and judged against the new state.
            state = newState;
            if (_ai == null)
            {
                return;
            }

            switch (newState)
            {
                case FsmState.Idle:
                    _ai.OnIdle();
                    break;
                case FsmState.AttackBehaviour:
                    // Reset so this round of attack behaviour can choose an attack again.
                    _isAttackRequested = false;
                    _ai.OnAttack();
                    break;
                case FsmState.AttackAction:
                    _ai.StopMovement();
                    _ai.PerformAttack();
                    break;
                case FsmState.DefenceBehaviour:
                    _ai.OnDefence();
                    break;
                case FsmState.DefenceChoose:
                    _ai.StopMovement();
                    _ai.ChooseDefenceAction();
                    _ai.AwaitForDefenceAction();
                    break;
                case FsmState.DefenceAction:
                    _ai.DefenceAction();
                    break;
                case FsmState.CounterAttack:
                    // A counter attack uses the feint slot. CounterAttackAwait has no entry action
                    // and only marks the wait.
                    _ai.PerformAction(S.BattleActionSlot.SlotFeint);
                    break;
                case FsmState.ProvokeBehaviour:
                    _ai.SetProvokeBehaviour();
                    break;
                case FsmState.BackJump:
                    // The bot only stops here. It leaves BackJump through OnBackJumpComplete or
                    // one of the unconditional events.
                    _ai.StopMovement();
                    break;
            }
        }
    }

    /// <summary>
    /// Runs the bot's AILogic: enabled while the bot fights, it updates the logic every frame; a
    /// disabled holder ignores events.
    /// </summary>
    public class AILogicHolder : MonoBehaviour
    {
        private readonly AILogic _fsm = new AILogic();

        public AILogic Fsm
        {
            get { return _fsm; }
        }

        public void ProcessEvent(AILogic.FsmEvent evt)
        {
            // Events sent to a disabled holder are lost, not delayed.
            if (enabled)
            {
                _fsm.ProcessEvent(evt);
            }
        }

        private void Update()
        {
            // Unity calls Update only while the holder is enabled, so the bot's movement and
            // attack requests pause with it.
            _fsm.Update();
        }
    }
}
