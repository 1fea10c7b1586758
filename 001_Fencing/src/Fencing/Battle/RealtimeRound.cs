using PestelLib.UI;
using S;

namespace Fencing
{
    /// <summary>
    /// A fight of both fencers in real time, on a bout clock: each round starts with both back on
    /// their start lines behind the round overlay, and the clock runs only while a round is fought.
    /// </summary>
    public class RealtimeRound : RoundLogicBase
    {
        /// <summary>
        /// Seconds the overlays stay up before the fight starts: StartBattleScreen hides after 2.5 s
        /// (1 s in a tutorial), later rounds take a second.
        /// </summary>
        private const float BattleOverlayTime = 2.5f;
        private const float TutorialOverlayTime = 1f;
        private const float RoundOverlayTime = 1f;

        private StartRoundScreen _roundScreen;

        public RealtimeRound(CampaignEventType battleMode)
            : base(battleMode)
        {
        }

        public override void PrepareForBattle()
        {
            base.PrepareForBattle();

            Player.PrepareForBattle();
            Opponent.PrepareForBattle();

            if (RoundTimer == null && RoundTime < float.MaxValue)
            {
                RoundTimer = new RoundTimer(RoundTime);
                RoundTimer.OnTimerRunnedOut += OnTimeRunsOut;
            }
        }

        /// <summary>
        /// Both sides go back to their lines; the first round shows the battle overlay, later rounds
        /// the round overlay, which puts the sides back again when its animation says so.
        /// </summary>
        public override void PrepareForNewRound()
        {
            Player.PrepareForNewRound();
            Opponent.PrepareForNewRound();

            float overlayTime;
            if (RoundIdx == 0)
            {
                Gui.Show<StartBattleScreen>(GuiScreenType.Mode, false).Init(this);
                overlayTime = IsTutorial() ? TutorialOverlayTime : BattleOverlayTime;
            }
            else
            {
                _roundScreen = Gui.Show<StartRoundScreen>(GuiScreenType.Mode, false);
                _roundScreen.OnResetSportsmans += OnResetSportsmans;
                _roundScreen.Init(this);
                overlayTime = RoundOverlayTime;
            }

            CallAfter(overlayTime, ConfirmRoundPrepared);
        }

        protected virtual void OnResetSportsmans(StartRoundScreen screen)
        {
            screen.OnResetSportsmans -= OnResetSportsmans;
            Player.ResetPosition();
            Opponent.ResetPosition();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_roundScreen != null)
            {
                _roundScreen.OnResetSportsmans -= OnResetSportsmans;
            }
            if (RoundTimer != null)
            {
                RoundTimer.OnTimerRunnedOut -= OnTimeRunsOut;
            }
        }
    }
}
