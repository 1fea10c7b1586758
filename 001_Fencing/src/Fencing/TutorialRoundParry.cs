/*
 * Sets up the parry round: one step that ends the round after two Parry blocks. Only the parry
 * slot is allowed and movement is restricted. The AI uses the "tutorial_fight_basics_2" preset,
 * and 0.6 is passed as the step's delay before freeze.
 */
using S;

namespace Fencing
{
    public class TutorialRoundParry : TutorialRoundBase
    {
        public TutorialRoundParry(CampaignEventType battleMode) : base(battleMode)
        {
            var parry = new TutorialRoundStepTryBlock(this, 2, new[] {BattleActionSlot.SlotParry}, true,
                BattleActionType.Parry);
            parry.SetAiState(true);
            parry.SetDelayBeforeFreeze(0.6f);

            parry.SetAiPreset("tutorial_fight_basics_2");
            parry.SetupObjective("tutorial_block_hits_obj");
            parry.SetupNotification("tutorial_hint_caption", "tutorial_fight_basics_block");
            parry.SetRoundEnding();
            Steps.Add(parry);
        }

        public override string GetPlayerStyle()
        {
            return "classic_1";
        }
    }
}
