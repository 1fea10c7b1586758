/*
 * Runs a scored mini-battle in which each hit ends the current round. RepeatsToComplete is fixed
 * at 1. A player hit below the target sets ContinueToNextRound and calls OnComplete directly
 * without counting a repeat. The hit that reaches the target counts the repeat and clears
 * ContinueToNextRound. An opponent hit always continues. Activate zeroes the scores unless it is
 * continuing, and switches the opponent to a different preset when it is one point from the
 * target.
 */
using S;

namespace Fencing
{
    public class TutorialRoundStepScoreHits : TutorialRoundStepBase
    {
        private readonly int _totalBattleHits;

        public TutorialRoundStepScoreHits(TutorialRoundBase owner, int totalBattleHits, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted)
            : base(owner, 1, allowedSlots, isMovementRestricted)
        {
            _totalBattleHits = totalBattleHits;
        }

        public override void Activate()
        {
            base.Activate();

            // If an earlier hit on this instance left ContinueToNextRound true, the points carry
            // over. Otherwise every counter starts from zero.
            if (!ContinueToNextRound)
            {
                Player.TotalBattleHits = Player.Hits = Player.Points = 0;
                Opponent.TotalBattleHits = Opponent.Hits = Opponent.Points = 0;
            }

            // Example: with _totalBattleHits 3, the switch happens once the opponent has 2 points.
            if (Opponent.Points >= _totalBattleHits - 1)
            {
                Opponent.SetBehaviourById("tutorial_battle_whipping_boy");
                Opponent.RestartBrain();
            }
        }

        public override void OnPlayerDealDamage(BattleAction action)
        {
            Player.Points++;
            // Example: with a target of 3, hits one and two continue the round, and hit three
            // counts the repeat and finishes.
            if (Player.Points >= _totalBattleHits)
            {
                ContinueToNextRound = false;
                CurrentRepeats++;
            }
            else
            {
                ContinueToNextRound = true;
                OnComplete();
            }
        }

        public override void OnOpponentDealDamage(BattleAction action)
        {
            Opponent.Points++;
            ContinueToNextRound = true;
            OnComplete();
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }
    }
}
