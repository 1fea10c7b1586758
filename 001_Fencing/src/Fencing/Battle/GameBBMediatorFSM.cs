using System.Collections.Generic;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The game's flow between menu and arena. Each state calls its step on GameBBMediator; the
    /// mediator's events move it on: ToBattle prepares a battle, BattlePrepared starts a round,
    /// RoundPrepared starts the fight, the round's end (IsRoundEnded) ends it, EndOfRound starts
    /// the next round or, at max points (IsMaxPoints), shows the result, ExitBattle cleans up and
    /// goes back to the menu, RestartBattle prepares the battle again.
    /// </summary>
    public class GameBBMediatorFSM
    {
        public enum FsmState
        {
            Init,
            InitMainMenu,
            Menu,
            PrepareForBattle,
            StartRound,
            Fight,
            RoundEnd,
            BattleResult,
            CleanUpBattle
        }

        private enum FsmEvent
        {
            ToBattle,
            BattlePrepared,
            RoundPrepared,
            EndOfRound,
            ExitBattle,
            RestartBattle,
            ToMainMenu
        }

        private readonly Queue<FsmEvent> _events = new Queue<FsmEvent>();
        private GameBBMediator _mediator;
        private bool _isProcessing;

        public FsmState state { get; private set; }

        public bool IsRoundEnded { get; set; }

        public bool IsMaxPoints { get; set; }

        private bool IsInArena
        {
            get { return state > FsmState.Menu && state < FsmState.CleanUpBattle; }
        }

        /// <summary>
        /// Starts the flow: the mediator initializes and shows the main menu.
        /// </summary>
        public void Start(GameBBMediator mediator)
        {
            _mediator = mediator;
            _mediator.ToBattle += () => Process(FsmEvent.ToBattle);
            _mediator.BattlePrepared += () => Process(FsmEvent.BattlePrepared);
            _mediator.RoundPrepared += () => Process(FsmEvent.RoundPrepared);
            _mediator.EndOfRound += () => Process(FsmEvent.EndOfRound);
            _mediator.ExitBattle += () => Process(FsmEvent.ExitBattle);
            _mediator.RestartBattle += () => Process(FsmEvent.RestartBattle);
            _mediator.ToMainMenu += () => Process(FsmEvent.ToMainMenu);

            Run(() =>
            {
                Enter(FsmState.Init);
                Enter(FsmState.InitMainMenu);
                Enter(FsmState.Menu);
            });
        }

        /// <summary>
        /// A finished round is noticed on the next frame, after the hit that ended it is handled.
        /// </summary>
        public void Update()
        {
            if (state == FsmState.Fight && IsRoundEnded)
            {
                Run(() => Enter(FsmState.RoundEnd));
            }
        }

        private void Process(FsmEvent evt)
        {
            _events.Enqueue(evt);
            Run(null);
        }

        // A step may raise events (a scene that loads at once, a tutorial that leaves at once);
        // they are handled after it, in order.
        private void Run(System.Action step)
        {
            if (_isProcessing)
            {
                if (step != null)
                {
                    step();
                }
                return;
            }
            _isProcessing = true;
            try
            {
                if (step != null)
                {
                    step();
                }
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

        private void Handle(FsmEvent evt)
        {
            switch (evt)
            {
                case FsmEvent.ToBattle:
                    if (state == FsmState.Menu || state == FsmState.InitMainMenu)
                    {
                        Enter(FsmState.PrepareForBattle);
                    }
                    break;
                case FsmEvent.BattlePrepared:
                    if (state == FsmState.PrepareForBattle)
                    {
                        Enter(FsmState.StartRound);
                    }
                    break;
                case FsmEvent.RoundPrepared:
                    if (state == FsmState.StartRound)
                    {
                        Enter(FsmState.Fight);
                    }
                    break;
                case FsmEvent.EndOfRound:
                    if (state == FsmState.RoundEnd)
                    {
                        Enter(IsMaxPoints ? FsmState.BattleResult : FsmState.StartRound);
                    }
                    break;
                case FsmEvent.ExitBattle:
                    if (IsInArena)
                    {
                        Enter(FsmState.CleanUpBattle);
                        Enter(FsmState.Menu);
                    }
                    break;
                case FsmEvent.RestartBattle:
                    if (IsInArena)
                    {
                        Enter(FsmState.PrepareForBattle);
                    }
                    break;
                case FsmEvent.ToMainMenu:
                    if (!IsInArena)
                    {
                        Enter(FsmState.Menu);
                    }
                    break;
            }
        }

        private void Enter(FsmState newState)
        {
            state = newState;
            switch (newState)
            {
                case FsmState.Init:
                    _mediator.Initialize();
                    break;
                case FsmState.InitMainMenu:
                    _mediator.ShowMainMenu();
                    break;
                case FsmState.Menu:
                    _mediator.EnteredMenu();
                    break;
                case FsmState.PrepareForBattle:
                    _mediator.PrepareForBattle();
                    break;
                case FsmState.StartRound:
                    _mediator.StartRound();
                    break;
                case FsmState.Fight:
                    _mediator.Fight();
                    break;
                case FsmState.RoundEnd:
                    _mediator.RoundEnd();
                    break;
                case FsmState.BattleResult:
                    _mediator.BattleResult();
                    break;
                case FsmState.CleanUpBattle:
                    _mediator.CleanUpBattle();
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the mediator's flow on the mediator's object: it starts the flow when first enabled
    /// (the mediator enables it once start-up is complete) and ticks it every frame.
    /// </summary>
    public class GameBBMediatorFSMHolder : MonoBehaviour
    {
        private readonly GameBBMediatorFSM _fsm = new GameBBMediatorFSM();
        private bool _isStarted;

        public GameBBMediatorFSM Fsm
        {
            get { return _fsm; }
        }

        private void OnEnable()
        {
            if (_isStarted)
            {
                return;
            }
            var mediator = GetComponent<GameBBMediator>();
            if (mediator == null)
            {
                return;
            }
            _isStarted = true;
            _fsm.Start(mediator);
        }

        private void Update()
        {
            _fsm.Update();
        }
    }
}
