/*
 * Sets up the riposte round: one CounterAttack step from the parry slot that needs two repeats. No
 * AI preset is set, so Activate falls back to the current level's preset. The owner is an action
 * round, so leaving the battle is allowed only on replays, and completing the round counts as
 * CounterCompleted.
 */
using S;

namespace Fencing
{
    public class TutorialRoundRiposte : TutorialActionRoundBase
    {
        public TutorialRoundRiposte(CampaignEventType battleMode) : base(battleMode)
        {
            var counter = new TutorialRoundStepTryCounterAttack(this, 2, new[] {BattleActionSlot.SlotParry}, true,
                BattleActionType.CounterAttack);
            counter.SetAiState(true);
            counter.SetDelayBeforeFreeze(0.45f);
            counter.SetupObjective("tutorial_block_hits_obj");
            counter.SetupNotification("tutorial_hint_caption", "tutorial_riposte_hint_step_2");
            counter.SetRoundEnding();
            Steps.Add(counter);
        }

        protected override TutorialActionFlags GetTutorialActionFlag()
        {
            return TutorialActionFlags.CounterCompleted;
        }
        
        public override string GetPlayerStyle()
        {
            return "tactic_1";
        }
    }
}
