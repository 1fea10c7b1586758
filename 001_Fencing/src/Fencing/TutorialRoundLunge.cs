/*
 * Sets up the lunge round: one step that ends the round after two Lunge attempts made from the
 * feint slot. A landmark is placed at -0.7 relative to the opponent's transform. The special
 * button is focused only while the player is inside that landmark, because focusWithoutLandmark
 * keeps its default of false.
 */
using S;

namespace Fencing
{
    public class TutorialRoundLunge : TutorialRoundBase
    {
        public TutorialRoundLunge(CampaignEventType battleMode) : base(battleMode)
        {
            var specialHitAstride = new TutorialRoundStepTryActionFromDist(this, 2, new[] {BattleActionSlot.SlotFeint},
                false, BattleActionType.Lunge);
            specialHitAstride.SetAiState(true);
            specialHitAstride.SetAiPreset("tutorial_fight_basics_3");
            specialHitAstride.SetLandmark(true);
            // Parented to the opponent, so the target point is measured from the opponent rather
            // than from a fixed spot on the field.
            specialHitAstride.SetupMovementPoint(-0.7f, Opponent.transform);
            specialHitAstride.SetupObjective("tutorial_deal_hits_obj");
            specialHitAstride.SetupNotification("tutorial_hint_caption", "tutorial_fight_basics_special");
            specialHitAstride.SetTweenIgnoreTimeScaleOnPause(false);
            specialHitAstride.SetRoundEnding();
            specialHitAstride.SetActionButtonToFocus(BattleActionSlot.SlotFeint);
            Steps.Add(specialHitAstride);
        }
        
        public override string GetPlayerStyle()
        {
            return "classic_1";
        }
    }
}
