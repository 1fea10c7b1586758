/*
 * Sets up the jab round: a single step that ends the round after two Jab attempts. Only the attack
 * slot is allowed and movement is not restricted. The AI runs the "tutorial_fight_basics_1"
 * preset, and the attack button is focused straight away because there is no landmark.
 */
using S;

namespace Fencing
{
    public class TutorialRoundJab : TutorialRoundBase
    {
        public TutorialRoundJab(CampaignEventType battleMode) : base(battleMode)
        {
            var hitAttack = new TutorialRoundStepTryAttackAction(this, 2, new[] {BattleActionSlot.SlotAttack}, false,
                BattleActionType.Jab);
            hitAttack.SetAiState(true);
            hitAttack.SetActionButtonToFocus(BattleActionSlot.SlotAttack, true);
            hitAttack.SetAiPreset("tutorial_fight_basics_1");
            hitAttack.SetupObjective("tutorial_deal_hits_obj");
            hitAttack.SetupNotification("tutorial_hint_caption", "tutorial_fight_basics_attack");
            hitAttack.SetRoundEnding();
            Steps.Add(hitAttack);
        }

        public override string GetPlayerStyle()
        {
            return "classic_1";
        }
    }
}
