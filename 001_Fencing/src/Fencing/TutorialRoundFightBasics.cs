/*
 * Sets up the first tutorial fight as ten steps that alternate a frozen-time coach message with an
 * exercise. The exercises are attacking with a Jab, blocking with a Parry, parrying and then
 * following up with a Jab, a Feint from distance, and finally scoring hits with the feint, attack
 * and parry slots. Each exercise is marked round-ending, so completing one finishes the round it
 * runs in. Unlike the other tutorials, this round reports the sportsmen's real points. On Dispose
 * it sends first-fight statistics and opens a coach box that leads to the registration screen.
 */
using UnityDI;
using S;

namespace Fencing
{
    /// <summary>
    /// Раунд логики первого боя в туториале
    /// </summary>
    public class TutorialRoundFightBasics : TutorialRoundBase
    {
        [Dependency]
        private GameBBMediator _gameBbMediator;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency]
        private PestelLib.UI.Gui _gui;

        public TutorialRoundFightBasics(CampaignEventType battleMode)
            : base(battleMode)
        {
            // BuildUp must run before _fencingStats is used on the next line.
            Container.BuildUp(this);

            _fencingStats.OnFirstTutorialFightLoaded();
            // Every hint message here is built with null and true, calls SetAiState(false, true)
            // where the exercises use (true, true), blocks leaving the battle and freezes time.
            // Only its MessageEventId differs.
            var hintMessage1 = new TutorialRoundStepShowMessage(this, null, true);
            hintMessage1.SetAiState(false, true);
            hintMessage1.SetExitFromBattleEnabled(false);
            hintMessage1.SetTweenIgnoreTimeScaleOnPause(false);
            hintMessage1.FreezeTime = true;
            hintMessage1.MessageEventId = "tutorial_basics_attack";
            var step1 = new TutorialRoundStepTryAttackAction(this, 2, new[] { BattleActionSlot.SlotAttack }, false,
                BattleActionType.Jab);
            step1.SetAiState(true, true);
            step1.FocusForwardButtonWithoutLandmark = true;
            step1.SetActionButtonToFocus(BattleActionSlot.SlotAttack, true);
            step1.SetAiPreset("tutorial_fight_basics_1");
            step1.SetupObjective("tutorial_fight_basics_attack_obj");
            step1.SetRoundEnding();
            step1.SetExitFromBattleEnabled(false);
            step1.SetTweenIgnoreTimeScaleOnPause(false);

            var hintMessage2 = new TutorialRoundStepShowMessage(this, null, true);
            hintMessage2.SetAiState(false, true);
            hintMessage2.SetExitFromBattleEnabled(false);
            hintMessage2.SetTweenIgnoreTimeScaleOnPause(false);
            hintMessage2.FreezeTime = true;
            hintMessage2.MessageEventId = "tutorial_basics_block";
            // Block steps use a 0.6 delay before freezing, against 0.45 in the counter-attack
            // tutorials.
            var step2 = new TutorialRoundStepTryBlock(this, 2, new[] { BattleActionSlot.SlotParry }, true, BattleActionType.Parry);
            step2.SetAiState(true, true);
            step2.SetDelayBeforeFreeze(0.6f);
            step2.SetAiPreset("tutorial_fight_basics_2");
            step2.SetupObjective("tutorial_fight_basics_block_obj");
            step2.SetExitFromBattleEnabled(false);
            step2.SetRoundEnding();

            var hintMessage3 = new TutorialRoundStepShowMessage(this, null, true);
            hintMessage3.SetAiState(false, true);
            hintMessage3.SetExitFromBattleEnabled(false);
            hintMessage3.SetTweenIgnoreTimeScaleOnPause(false);
            hintMessage3.FreezeTime = true;
            hintMessage3.MessageEventId = "tutorial_basics_block_2";
            // Parry step whose follow-up is restricted to a Jab from the attack slot.
            var step3 = new TutorialRoundStepTryParryFollowup(this, 1, new[] { BattleActionSlot.SlotParry }, true, BattleActionType.Parry);
            step3.AllowedFollowupSlots = new[] { BattleActionSlot.SlotAttack };
            step3.FolloupAction = BattleActionType.Jab;
            step3.SetAiState(true, true);
            step3.SetDelayBeforeFreeze(0.6f);
            step3.SetAiPreset("tutorial_fight_basics_2");
            step3.SetupObjective("tutorial_fight_basics_block_and_counter_obj");
            step3.SetExitFromBattleEnabled(false);
            step3.SetRoundEnding();

            var hintMessage4 = new TutorialRoundStepShowMessage(this, null, true);
            hintMessage4.SetAiState(false, true);
            hintMessage4.SetExitFromBattleEnabled(false);
            hintMessage4.SetTweenIgnoreTimeScaleOnPause(false);
            hintMessage4.FreezeTime = true;
            hintMessage4.MessageEventId = "tutorial_fight_basics_special";
            var step4 = new TutorialRoundStepTryActionFromDist(this, 2, new[] { BattleActionSlot.SlotFeint }, false,
                BattleActionType.Feint);
            step4.SetAiState(true, true);
            step4.SetAiPreset("tutorial_fight_basics_3");
            step4.SetLandmark(true);
            // The movement point is placed at -0.7 relative to the opponent, the opposite sign
            // from the Doublet tutorial's 1.0.
            step4.SetupMovementPoint(-0.7f, Opponent.transform);
            step4.SetupObjective("tutorial_fight_basics_special_obj");
            step4.SetRoundEnding();
            step4.SetExitFromBattleEnabled(false);
            step4.SetActionButtonToFocus(BattleActionSlot.SlotFeint, false);
            step4.SetExitFromBattleEnabled(false);
            step4.SetTweenIgnoreTimeScaleOnPause(false);

            var hintMessage5 = new TutorialRoundStepShowMessage(this, null, true);
            hintMessage5.SetAiState(false, true);
            hintMessage5.SetExitFromBattleEnabled(false);
            hintMessage5.SetTweenIgnoreTimeScaleOnPause(false);
            hintMessage5.FreezeTime = true;
            hintMessage5.MessageEventId = "tutorial_first_battle";
            // The final exercise allows all three slots and names no single action.
            var step5 = new TutorialRoundStepScoreHits(this, 5, new[] { BattleActionSlot.SlotFeint, BattleActionSlot.SlotAttack, BattleActionSlot.SlotParry }, false);
            step5.SetAiState(true, true);
            step5.SetAiPreset("tutorial_first_battle_1");
            step5.SetRoundEnding();
            step5.SetExitFromBattleEnabled(false);
            step5.SetTweenIgnoreTimeScaleOnPause(false);

            // Insertion order fixes the play order: indexes 0 to 7 hold the first four message and
            // exercise pairs, and 8 to 9 the last pair, which IsTutorialHUD relies on.
            Steps.Add(hintMessage1);
            Steps.Add(step1);
            Steps.Add(hintMessage2);
            Steps.Add(step2);
            Steps.Add(hintMessage3);
            Steps.Add(step3);
            Steps.Add(hintMessage4);
            Steps.Add(step4);
            Steps.Add(hintMessage5);
            Steps.Add(step5);
        }

        public override string GetPlayerStyle()
        {
            return "classic_1";
        }

        protected override bool IsTutorialHUD()
        {
            // Tutorial HUD for indexes 0 to 7; from hintMessage5 (index 8) on, the normal HUD is
            // used. The base checks this in PrepareForNewRound, so it takes effect per round.
            return CurrentStepIdx < 8;
        }

        public override int GetPlayerPoints()
        {
            // Real scores replace the base's zeros, so the final points reach the statistics in
            // Dispose. After the last exercise, GoToNextStep has already set the player's points
            // to the event maximum.
            return Player.Points;
        }

        public override int GetOpponentPoints()
        {
            return Opponent.Points;
        }

        public override void Dispose()
        {
            base.Dispose();

            // Statistics and the follow-up box run after base.Dispose has disposed the steps and
            // closed the shared coach box.
            _fencingStats.OnFirstTutorialFightFinished();
            _fencingStats.FirstBattleResults(GetPlayerPoints(), GetOpponentPoints());

            var msgBox = MessageBoxScreen.Show("CoachHintScreen");
            var msgWindow = msgBox.gameObject;
            msgBox.Setup("tutorial_first_battle_caption", "tutorial_first_battle_registration", null, "unlock_yes", null, null, () =>
            {
                // The callback closes the window and opens registration only when the box reports
                // IsAutoHide; otherwise it does nothing.
                if (!msgBox.IsAutoHide)
                {
                    return;
                }
                _gui.Close(msgWindow);
                _gui.Show<RegistrationScreen>(PestelLib.UI.GuiScreenType.Screen, false);
            });

            _fencingStats.TutorialSecondMessage();
        }
    }
}
