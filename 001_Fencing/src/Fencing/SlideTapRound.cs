/*
 * Runs a solo timed round in which the opponent stands still and the player only has to land a hit
 * anywhere on the body. The constructor turns the opponent AI off, hooks both sportsman
 * constructors and creates the round timer. StartRound opens a TrainingProcessScreen: its
 * OnGameStarted starts the timer and its OnGameFailed counts a hit for the opponent. Reaching the
 * maximum hit count ends the round through HitsOnChange, while running out of time forces a player
 * win. Dispose restores the saved AI mode, the opponent's enabled state and the aligner flags,
 * then closes the screen.
 */
using PestelLib;
using S;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// Раунд логики режима [нет в сюжете]
    /// Сделайте удар в любое место тела!
    /// </summary>
    public class SlideTapRound : RoundLogicBase
    {
        [Dependency]
        private PestelLib.UI.Gui _gui;

        [Dependency("Player")]
        private SportsmanConstructor _playerConstructor;

        [Dependency("Opponent")]
        private SportsmanConstructor _opponentConstructor;

        private TrainingProcessScreen _screen;
        private AIMode _defaultAiMode;

        /// <summary>
        /// BuildUp comes first because the following lines read the injected constructors. The
        /// opponent's brain mode is saved so that Dispose can put it back after it is forced to Off
        /// here.
        /// </summary>
        public SlideTapRound(CampaignEventType battleMode)
            : base(battleMode)
        {
            Container.BuildUp(this);
            _defaultAiMode = Opponent.BrainMode;
            Opponent.BrainMode = AIMode.Off;

            _playerConstructor.SubscribeOnModelChanged(OnPlayerModelChanged);
            _opponentConstructor.SubscribeOnModelChanged(OnOpponentModelChanged);

            RoundTimer = new RoundTimer(RoundTime);
            RoundTimer.OnTimerRunnedOut += OnTimeRunsOut;
        }

        public override float FocusMultiplier
        {
            get { return 0; }
        }

        public override bool IsJudgeVOEnabled()
        {
            return false;
        }

        public override void StopGame()
        {
            base.StopGame();

            RoundTimer.StopTimer();
        }

        public override void PrepareForBattle()
        {
            base.PrepareForBattle();

            Player.PrepareForBattle();
            Opponent.PrepareForBattle();
            Opponent.ResetPosition();
        }

        protected override BattleActionDispatcherBase GetActionDispatcher()
        {
            return new BattleActionDispatcherSlideTap();
        }

        /// <summary>
        /// Base PrepareForNewRound is not called. This round only resets the player and the
        /// opponent position, points the camera at the player model and then confirms preparation
        /// itself.
        /// </summary>
        public override void PrepareForNewRound()
        {
            Player.PrepareForNewRound();
            Opponent.ResetPosition();

            var camera = Container.Resolve<FightingCameraSelector>().UsedCamera.GetComponent<DynamicCamera>();
            camera.SetFollowTarget(_playerConstructor.transform);

            ConfirmRoundPrepared();
        }

        public override void StartRound()
        {
            base.StartRound();

            // The timer stays stopped after the base start and runs only once the screen raises
            // OnGameStarted.
            RoundTimer.StopTimer();

            _screen = _gui.Show<TrainingProcessScreen>(PestelLib.UI.GuiScreenType.Dialog, false);
            _screen.Init(this);
            _screen.OnGameFailed += OnGameFailed;
            _screen.OnGameStarted += OnGameStarted;
        }

        public override void StopRound()
        {
            base.StopRound();

            // OnGameStarted is not removed here because that handler unsubscribes itself the first
            // time it fires.
            _screen.OnGameFailed -= OnGameFailed;

            _gui.Close<TrainingProcessScreen>();
        }

        protected override void HitsOnChange()
        {
            if (IsMaxHits)
            {
                UpdatePoints();
                FinishRound();
            }
        }

        private void OnGameStarted()
        {
            // Removing itself first means a repeated OnGameStarted cannot restart the timer.
            _screen.OnGameStarted -= OnGameStarted;
            RoundTimer.RunTimer();
        }

        private void OnGameFailed()
        {
            // A failed attempt counts as a hit for the opponent, with no battle action attached.
            AddOpponentHit(null);
            UpdatePoints();
        }

        protected override void OnTimeRunsOut()
        {
            base.OnTimeRunsOut();
            _screen.FinishGame();
            // Hit counts are overwritten before AddPlayerHit, so lasting until the timer ends is
            // scored as the player at the maximum and the opponent at zero.
            Player.Hits = MaxHits;
            Opponent.Hits = 0;
            AddPlayerHit(null);
            UpdatePoints();
        }

        private void OnPlayerModelChanged()
        {
            _playerConstructor.AnimatorAligner.IgnoreOpponent = true;
        }

        private void OnOpponentModelChanged()
        {
            _opponentConstructor.AnimatorAligner.IgnoreOpponent = true;
            // The opponent model is disabled every time it changes, so a model swap does not bring
            // it back. Dispose re-enables it.
            _opponentConstructor.SetEnabled(false);
        }

        public override void Dispose()
        {
            base.Dispose();

            Opponent.BrainMode = _defaultAiMode;

            RoundTimer.OnTimerRunnedOut -= OnTimeRunsOut;
            RoundTimer = null;

            // The screen is assigned only in StartRound, so it is still null if the round is
            // disposed before starting.
            if (_screen != null)
            {
                _screen.OnGameFailed -= OnGameFailed;
            }

            if (_playerConstructor != null)
            {
                _playerConstructor.AnimatorAligner.IgnoreOpponent = false;
                _playerConstructor.UnsubscribeOnModelChanged(OnPlayerModelChanged);
            }
            if (_opponentConstructor != null)
            {
                _opponentConstructor.UnsubscribeOnModelChanged(OnOpponentModelChanged);
                _opponentConstructor.AnimatorAligner.IgnoreOpponent = false;
                _opponentConstructor.SetEnabled(true);
            }

            _gui.Close<TrainingProcessScreen>();
        }
    }
}
