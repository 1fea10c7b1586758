using System;
using S;

namespace Fencing
{
    /// <summary>
    /// One touch decides the bout.
    /// </summary>
    public class OneTouchRound : StandardRound
    {
        public OneTouchRound(CampaignEventType battleMode)
            : base(battleMode)
        {
            EventData.MaxPoints = 1;
        }
    }

    /// <summary>
    /// The fencers do not part after a touch: every hit counts at once and the bout goes on until a
    /// side reaches the points or the clock runs out.
    /// </summary>
    public class NonStopRound : StandardRound
    {
        public NonStopRound(CampaignEventType battleMode)
            : base(battleMode)
        {
            EventData.MaxHits = 0;
        }

        protected override void HitsOnChange()
        {
            UpdatePoints();
            if (IsMaxPoints)
            {
                FinishRound();
            }
        }
    }

    /// <summary>
    /// As many touches as fit on the clock: every hit counts at once and only the clock ends the
    /// bout; the side with more points wins.
    /// </summary>
    public class InfiniteHitsRound : StandardRound
    {
        public InfiniteHitsRound(CampaignEventType battleMode)
            : base(battleMode)
        {
            EventData.MaxPoints = 0;
            EventData.MaxHits = 0;
            EventData.RoundTime = 60f;
        }

        protected override void HitsOnChange()
        {
            UpdatePoints();
        }
    }

    /// <summary>
    /// The player's first real bout, right after the basics tutorial; the mode is what IsFirstBattle
    /// reads.
    /// </summary>
    public class FirstBattleRound : StandardRound
    {
        public FirstBattleRound(CampaignEventType battleMode)
            : base(battleMode)
        {
        }
    }

    /// <summary>
    /// Debug mode: the opponent stands switched off and hidden, and the player moves freely with no
    /// clock.
    /// </summary>
    public class DebugNoOpponentRound : RealtimeRound
    {
        private readonly AIMode _defaultAiMode;

        public DebugNoOpponentRound(CampaignEventType battleMode)
            : base(battleMode)
        {
            _defaultAiMode = Opponent.BrainMode;
            Opponent.BrainMode = AIMode.Off;
        }

        public override void PrepareForBattle()
        {
            base.PrepareForBattle();
            Opponent.BodyConstructor.SetEnabled(false);
        }

        public override void Dispose()
        {
            base.Dispose();
            Opponent.BrainMode = _defaultAiMode;
            Opponent.BodyConstructor.SetEnabled(true);
        }
    }

    /// <summary>
    /// Sabre: one side has the right of way and attacks, the other defends (its attack button
    /// parries, its special button remises). The right of way alternates by round and passes to a
    /// defender whose parry holds.
    /// </summary>
    public class SabreRound : StandardRound
    {
        private Sportsman _attacker;

        public event Action<Sportsman> OnAttackerChanged = x => { };

        public SabreRound(CampaignEventType battleMode)
            : base(battleMode)
        {
            PlayerAttack.OnHitBlocked += OnPlayerBlocked;
            OpponentAttack.OnHitBlocked += OnOpponentBlocked;
        }

        public Sportsman Attacker
        {
            get { return _attacker; }
            private set
            {
                _attacker = value;
                PlayerAttack.CurSabreState = value == Player ? PlayerAttack.SabreState.ATTACKING : PlayerAttack.SabreState.DEFENDING;
                OpponentAttack.CurSabreState = value == Opponent ? PlayerAttack.SabreState.ATTACKING : PlayerAttack.SabreState.DEFENDING;
                OnAttackerChanged(value);
            }
        }

        public override void PrepareForBattle()
        {
            base.PrepareForBattle();
            Attacker = Player;
        }

        public override void StartRound()
        {
            base.StartRound();
            Attacker = RoundIdx % 2 == 0 ? (Sportsman)Player : Opponent;
        }

        public override void Dispose()
        {
            base.Dispose();
            PlayerAttack.OnHitBlocked -= OnPlayerBlocked;
            OpponentAttack.OnHitBlocked -= OnOpponentBlocked;
            PlayerAttack.CurSabreState = PlayerAttack.SabreState.NULL;
            OpponentAttack.CurSabreState = PlayerAttack.SabreState.NULL;
        }

        private void OnPlayerBlocked()
        {
            Attacker = Player;
        }

        private void OnOpponentBlocked()
        {
            Attacker = Opponent;
        }
    }

    /// <summary>
    /// Lesson of the volte: the player dodges the opponent's attack aside and touches from there,
    /// twice, in the attack style that has the volte.
    /// </summary>
    public class TutorialRoundVolt : TutorialActionRoundBase
    {
        public TutorialRoundVolt(CampaignEventType battleMode)
            : base(battleMode)
        {
            var step = new TutorialRoundStepTryCounterAttack(this, 2, new[] { BattleActionSlot.SlotFeint }, true, BattleActionType.Volt);
            step.SetAiState(true, true);
            step.SetDelayBeforeFreeze(0.45f);
            step.SetupObjective("tutorial_counter_hits_obj");
            step.SetupNotification("tutorial_hint_caption", "tutorial_volt_hint_step_2");
            step.SetRoundEnding();
            Steps.Add(step);
        }

        protected override TutorialActionFlags GetTutorialActionFlag()
        {
            return TutorialActionFlags.VoltTutoral;
        }

        public override string GetPlayerStyle()
        {
            return "attack_1";
        }
    }
}
