using System;
using PestelLib.Localization;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The numbers a battle mode is played to: points that win the battle (0: only the clock ends it),
    /// hits that end a round (0: no cap) and seconds on the bout clock (float.MaxValue: no clock).
    /// </summary>
    public class BattleEventData
    {
        public int MaxPoints = 5;
        public int MaxHits = 1;
        public float RoundTime = 180f;
    }

    /// <summary>
    /// One battle of one mode: it holds both sides, counts their hits per round and points per battle,
    /// runs the bout clock, says which action a slot gives and which hit lands, and tells the mediator
    /// when a round is prepared and when it is finished.
    /// </summary>
    public abstract class RoundLogicBase : IDisposable
    {
        private readonly UpdateProvider _updateProvider;
        private bool _isRoundFinished = true;
        private int _countedPlayerHits;
        private int _countedOpponentHits;
        private Action _delayed;
        private float _delayLeft;

        public event Action OnRoundPrepared = () => { };
        public event Action OnRoundFinished = () => { };

        protected RoundLogicBase(CampaignEventType battleMode)
        {
            BattleMode = battleMode;
            Gui = Container.Resolve<Gui>();
            Player = Container.Resolve<Player>("Player");
            Opponent = Container.Resolve<AISportsman>("Opponent");
            PlayerAttack = Player.GetComponent<PlayerAttack>();
            OpponentAttack = Opponent.GetComponent<PlayerAttack>();
            _updateProvider = Container.Resolve<UpdateProvider>();

            // Tutorials and the debug mode have no clock: a lesson lasts as long as its steps.
            EventData = new BattleEventData();
            if (this is TutorialRoundBase || battleMode == CampaignEventType.CampaignEventTypeDebug)
            {
                EventData.RoundTime = float.MaxValue;
            }

            MovesInteractionRules = new MovesInteractionRules();
            BattleActionDispatcher = GetActionDispatcher();

            PlayerAttack.OnDealDamage += PlayerDealsDamage;
            OpponentAttack.OnDealDamage += OpponentDealsDamage;
            _updateProvider.OnUpdate += UpdateDelayed;
        }

        protected Container Container
        {
            get { return ContainerHolder.Container; }
        }

        protected Gui Gui { get; private set; }

        public CampaignEventType BattleMode { get; private set; }

        public Player Player { get; private set; }

        public AISportsman Opponent { get; private set; }

        protected PlayerAttack PlayerAttack { get; private set; }

        protected PlayerAttack OpponentAttack { get; private set; }

        public BattleEventData EventData { get; protected set; }

        public MovesInteractionRules MovesInteractionRules { get; protected set; }

        public BattleActionDispatcherBase BattleActionDispatcher { get; private set; }

        protected RoundTimer RoundTimer { get; set; }

        public int RoundIdx { get; private set; }

        public int MaxPoints
        {
            get { return EventData.MaxPoints; }
        }

        public int MaxHits
        {
            get { return EventData.MaxHits; }
        }

        public float RoundTime
        {
            get { return EventData.RoundTime; }
        }

        /// <summary>
        /// Seconds left on the bout clock; float.MaxValue when the mode has none.
        /// </summary>
        public float RemainTime
        {
            get { return RoundTimer != null ? RoundTimer.RemainTime : float.MaxValue; }
        }

        public bool IsEndedByTimeout
        {
            get { return RoundTimer != null && RoundTimer.RemainTime <= 0f; }
        }

        public bool IsMaxHits
        {
            get { return MaxHits > 0 && (Player.Hits >= MaxHits || Opponent.Hits >= MaxHits); }
        }

        public bool IsMaxPoints
        {
            get { return MaxPoints > 0 && (Player.Points >= MaxPoints || Opponent.Points >= MaxPoints); }
        }

        public virtual float FocusMultiplier
        {
            get { return 1f; }
        }

        public virtual bool ReplayAvailable
        {
            get { return true; }
        }

        public virtual bool IsJudgeVOEnabled()
        {
            return true;
        }

        public bool IsTutorial()
        {
            return this is TutorialRoundBase;
        }

        public bool IsFirstBattle()
        {
            return BattleMode == CampaignEventType.CampaignEventTypeTutorialFirstBattle;
        }

        /// <summary>
        /// The localized rules of the mode; some modes fill in their numbers.
        /// </summary>
        public virtual string GetDescription()
        {
            return Container.Resolve<LocalizationData>().Get("event_description_" + BattleMode);
        }

        public virtual int GetPlayerPoints()
        {
            return Player.Points;
        }

        public virtual int GetOpponentPoints()
        {
            return Opponent.Points;
        }

        public EloRatingGameResult GetResultCode()
        {
            if (Player.Points > Opponent.Points)
            {
                return EloRatingGameResult.GameResultWin;
            }
            return Player.Points < Opponent.Points ? EloRatingGameResult.GameResultLoose : EloRatingGameResult.GameResultDraw;
        }

        protected virtual BattleActionDispatcherBase GetActionDispatcher()
        {
            return new BattleActionDispatcherBase();
        }

        /// <summary>
        /// A new battle starts at round 0 with no points or blocks on either side.
        /// </summary>
        public virtual void PrepareForBattle()
        {
            RoundIdx = 0;
            Player.Points = Opponent.Points = 0;
            Player.Blocks = Opponent.Blocks = 0;
        }

        public virtual void PrepareForNewRound()
        {
            ConfirmRoundPrepared();
        }

        /// <summary>
        /// The sides are in place: the mediator may start the round.
        /// </summary>
        protected void ConfirmRoundPrepared()
        {
            _countedPlayerHits = _countedOpponentHits = 0;
            OnRoundPrepared();
        }

        public virtual void StartRound()
        {
            _isRoundFinished = false;
            if (RoundTimer != null)
            {
                RoundTimer.RunTimer();
            }
        }

        public virtual void StopRound()
        {
            if (RoundTimer != null)
            {
                RoundTimer.StopTimer();
            }
        }

        /// <summary>
        /// Freezes the fight (for a replay of the winning touch): the clock and the bot stop.
        /// </summary>
        public virtual void StopGame()
        {
            if (RoundTimer != null)
            {
                RoundTimer.StopTimer();
            }
            Opponent.PauseBrain();
        }

        /// <summary>
        /// Called once the round result has been shown; the next round gets the next index.
        /// </summary>
        public void EndRound()
        {
            RoundIdx++;
        }

        /// <summary>
        /// Ends the round once: the clock stops, both sides hear of it and so does the mediator.
        /// </summary>
        protected virtual void FinishRound()
        {
            if (_isRoundFinished)
            {
                return;
            }
            _isRoundFinished = true;
            if (RoundTimer != null)
            {
                RoundTimer.StopTimer();
            }
            Player.OnRoundFinished();
            Opponent.OnRoundFinished();
            OnRoundFinished();
        }

        /// <summary>
        /// Called by the mediator when the battle result is shown.
        /// </summary>
        public virtual void BattleFinished()
        {
            StopGame();
        }

        public void AddPlayerHit(BattleAction action)
        {
            Player.Hits++;
            Player.TotalBattleHits++;
            HitsOnChange();
        }

        public void AddOpponentHit(BattleAction action)
        {
            Opponent.Hits++;
            Opponent.TotalBattleHits++;
            HitsOnChange();
        }

        /// <summary>
        /// By default a touch ends the round and counts; a hit after the round has ended counts for
        /// nothing.
        /// </summary>
        protected virtual void HitsOnChange()
        {
            if (_isRoundFinished)
            {
                return;
            }
            UpdatePoints();
            FinishRound();
        }

        /// <summary>
        /// The hits of this round that are not counted yet become points; calling it again adds
        /// nothing.
        /// </summary>
        public void UpdatePoints()
        {
            Player.Points += Player.Hits - _countedPlayerHits;
            Opponent.Points += Opponent.Hits - _countedOpponentHits;
            _countedPlayerHits = Player.Hits;
            _countedOpponentHits = Opponent.Hits;
        }

        /// <summary>
        /// The bout clock ran out: the round ends; the mediator then sees the battle as over.
        /// </summary>
        protected virtual void OnTimeRunsOut()
        {
            FinishRound();
        }

        protected virtual void OnPlayerDealsDamage(BattleAction battleAction, Collider hitBox)
        {
            AddPlayerHit(battleAction);
        }

        protected virtual void OnOpponentDealsDamage(BattleAction battleAction, Collider hitBox)
        {
            AddOpponentHit(battleAction);
        }

        /// <summary>
        /// The debug win or loss from the pause screen: the result is given in points and the round
        /// ends.
        /// </summary>
        public void DbgFinishBattle(EloRatingGameResult result)
        {
            var points = Math.Max(MaxPoints, Math.Max(Player.Points, Opponent.Points) + 1);
            if (result == EloRatingGameResult.GameResultWin)
            {
                Player.Points = points;
            }
            else if (result == EloRatingGameResult.GameResultLoose)
            {
                Opponent.Points = points;
            }
            UpdatePoints();
            FinishRound();
        }

        /// <summary>
        /// Runs the action after the given seconds of game time, replacing one not yet run.
        /// </summary>
        protected void CallAfter(float seconds, Action action)
        {
            _delayLeft = seconds;
            _delayed = action;
        }

        public virtual void Dispose()
        {
            PlayerAttack.OnDealDamage -= PlayerDealsDamage;
            OpponentAttack.OnDealDamage -= OpponentDealsDamage;
            _updateProvider.OnUpdate -= UpdateDelayed;
            _delayed = null;
            if (RoundTimer != null)
            {
                RoundTimer.Dispose();
            }
        }

        private void PlayerDealsDamage(BattleAction action, Collider hitBox)
        {
            PlayerAttack.ConfirmHit();
            OnPlayerDealsDamage(action, hitBox);
        }

        private void OpponentDealsDamage(BattleAction action, Collider hitBox)
        {
            OpponentAttack.ConfirmHit();
            OnOpponentDealsDamage(action, hitBox);
        }

        private void UpdateDelayed()
        {
            if (_delayed == null)
            {
                return;
            }
            _delayLeft -= Time.deltaTime;
            if (_delayLeft > 0f)
            {
                return;
            }
            var action = _delayed;
            _delayed = null;
            action();
        }
    }
}
