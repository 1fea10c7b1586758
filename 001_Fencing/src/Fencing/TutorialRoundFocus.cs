/*
 * Teaches focus through coach messages alternating with exercises: two focus dodges, then two
 * focus attacks that expect the attack of the player's current style, with focus values such as
 * 0.75 preset. Both view models are flagged as being in the focus tutorial from construction.
 * BattleFinished clears that flag after reporting completion and recording the tutorial flag
 * through a command. Unlike the other tutorials, this round uses a focus multiplier of 1, the
 * player's own current style, the normal HUD and no replay. Only the final message is
 * round-ending.
 */
using System.Linq;
using S;
using PestelLib.SharedLogic.Defs;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Раунд логики Обучение перехвату и концентрации
    /// </summary>
    public class TutorialRoundFocus : TutorialRoundBase
    {
        [Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogic;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency("Player")]
        private Player _player;

        [Dependency("Opponent")]
        private AISportsman _opponent;

        /// <summary>
        /// Shared timings for most messages: MessageDelay takes 2.3 and
        /// SetDelayToForceNotificationWindow takes 1.5. The opponent-low-focus message uses 0.75
        /// for the force delay instead, and the battle message uses 1.0 for MessageDelay.
        /// </summary>
        const float NotificationDelay = 2.3f;
        const float NotificationMinDuration = 1.5f;

        public TutorialRoundFocus(CampaignEventType battleMode)
            : base(battleMode)
        {
            // BuildUp precedes SetInFocusTutorial and the style lookup, both of which read
            // injected fields.
            Container.BuildUp(this);

            SetInFocusTutorial(true);

            // Enumerable.First throws if no style definition matches the current style id, so that
            // id must exist in the defs before this round is built. Its Attack is the action that
            // both focus-attack exercises expect.
            var style = _sharedLogic.Defs.Styles.First(x => x.Id == _sharedLogic.Context.StyleModule.CurrentStyle);

            var tutorialMessageSecondAttack = new TutorialRoundStepShowMessage(this, null, false);
            tutorialMessageSecondAttack.SetAiState(false, true);
            tutorialMessageSecondAttack.SetAIFocus(true);
            tutorialMessageSecondAttack.SetDelayToForceNotificationWindow(NotificationMinDuration);
            tutorialMessageSecondAttack.MessageDelay = NotificationDelay;
            tutorialMessageSecondAttack.FreezeTime = true;
            tutorialMessageSecondAttack.SetExitFromBattleEnabled(false);
            tutorialMessageSecondAttack.SetTweenIgnoreTimeScaleOnPause(false);
            tutorialMessageSecondAttack.MessageEventId = "tutorial_focuse_need_focuse";
            tutorialMessageSecondAttack.ShowFocuseArrow = true;
            tutorialMessageSecondAttack.GUIAtop = true;

            // The fifth argument is true here and false for the second dodge, which instead gets
            // an AI focus value of 0.75.
            var tutorialFocusDodge2 = new TutorialRoundStepTryFocusDodge(this, 1, null, false, true);
            tutorialFocusDodge2.SetAiState(true, true);
            tutorialFocusDodge2.SetAIFocus(true);
            tutorialFocusDodge2.SetAiPreset("tutorial_focus_2");

            var tutorialMessageSecondDodge = new TutorialRoundStepShowMessage(this, null, false);
            tutorialMessageSecondDodge.SetAiState(false, true);
            tutorialMessageSecondDodge.SetAIFocus(true);
            tutorialMessageSecondDodge.SetDelayToForceNotificationWindow(NotificationMinDuration);
            tutorialMessageSecondDodge.MessageDelay = NotificationDelay;
            tutorialMessageSecondDodge.FreezeTime = true;
            tutorialMessageSecondDodge.SetExitFromBattleEnabled(false);
            tutorialMessageSecondDodge.SetTweenIgnoreTimeScaleOnPause(false);
            tutorialMessageSecondDodge.MessageEventId = "tutorial_focuse_see_indicator";
            tutorialMessageSecondDodge.ShowFocuseArrow = true;
            tutorialMessageSecondDodge.GUIAtop = true;

            var tutorialFocusDodge3 = new TutorialRoundStepTryFocusDodge(this, 1, null, false, false);
            tutorialFocusDodge3.SetAiState(true, true);
            tutorialFocusDodge3.SetAiPreset("tutorial_focus_2");
            tutorialFocusDodge3.SetAIFocus(true);
            tutorialFocusDodge3.SetAIFocusValue(0.75f);

            var tutorialMessageThirdDodge = new TutorialRoundStepShowMessage(this, null, false);
            tutorialMessageThirdDodge.SetAiState(false, true);
            tutorialMessageThirdDodge.SetDelayToForceNotificationWindow(NotificationMinDuration);
            tutorialMessageThirdDodge.MessageDelay = NotificationDelay;
            tutorialMessageThirdDodge.FreezeTime = true;
            tutorialMessageThirdDodge.SetExitFromBattleEnabled(false);
            tutorialMessageThirdDodge.SetTweenIgnoreTimeScaleOnPause(false);
            tutorialMessageThirdDodge.MessageEventId = "tutorial_focuse_low_focuse";
            tutorialMessageThirdDodge.SetAIFocus(true);

            // The sixth argument is true here and false for the second attack. This exercise sets
            // both the AI's and the player's focus values to 0.75, while the second attack sets
            // only the player's.
            var tutorialFocusDodgeThird = new TutorialRoundStepTryFocusAttack(this, 1, new[] { BattleActionSlot.SlotAttack }, false, style.Attack, true);
            tutorialFocusDodgeThird.SetAiPreset("tutorial_focus_dummy");
            tutorialFocusDodgeThird.SetAIFocus(true);
            tutorialFocusDodgeThird.SetAIFocusValue(0.75f);
            tutorialFocusDodgeThird.SetFocusValue(0.75f);

            var tutorialMessageSecondAttackOppFocus = new TutorialRoundStepShowMessage(this, null, false);
            tutorialMessageSecondAttackOppFocus.SetDelayToForceNotificationWindow(NotificationMinDuration);
            tutorialMessageSecondAttackOppFocus.MessageDelay = NotificationDelay;
            tutorialMessageSecondAttackOppFocus.FreezeTime = true;
            tutorialMessageSecondAttackOppFocus.SetExitFromBattleEnabled(false);
            tutorialMessageSecondAttackOppFocus.SetTweenIgnoreTimeScaleOnPause(false);
            tutorialMessageSecondAttackOppFocus.MessageEventId = "tutorial_focuse_opp_focuse";
            tutorialMessageSecondAttackOppFocus.SetAIFocus(true);
            tutorialMessageSecondAttackOppFocus.SetAiState(false, true);

            var tutorialFocusAttack2 = new TutorialRoundStepTryFocusAttack(this, 1, new[] { BattleActionSlot.SlotAttack }, false, style.Attack, false);
            // The AI state here is (false, true), as in the messages, unlike the dodges' (true,
            // true); the first attack exercise sets no AI state.
            tutorialFocusAttack2.SetAiState(false, true);
            tutorialFocusAttack2.SetDelayToForceNotificationWindow(NotificationMinDuration);
            tutorialFocusAttack2.SetAiPreset("tutorial_focus_dummy");
            tutorialFocusAttack2.SetAIFocus(true);
            tutorialFocusAttack2.SetFocusValue(0.75f);

            var tutorialMessageSecondAttackOppLowFocus = new TutorialRoundStepShowMessage(this, null, false);
            tutorialMessageSecondAttackOppLowFocus.SetDelayToForceNotificationWindow(0.75f);
            tutorialMessageSecondAttackOppLowFocus.MessageDelay = NotificationDelay;
            tutorialMessageSecondAttackOppLowFocus.FreezeTime = true;
            tutorialMessageSecondAttackOppLowFocus.SetExitFromBattleEnabled(false);
            tutorialMessageSecondAttackOppLowFocus.SetTweenIgnoreTimeScaleOnPause(false);
            tutorialMessageSecondAttackOppLowFocus.MessageEventId = "tutorial_focuse_opp_low_focuse";
            tutorialMessageSecondAttackOppLowFocus.SetAIFocus(true);
            tutorialMessageSecondAttackOppLowFocus.SetAiState(false, true);

            var tutorialMessageBattleFocus = new TutorialRoundStepShowMessage(this, null, false);
            tutorialMessageBattleFocus.SetDelayToForceNotificationWindow(NotificationMinDuration);
            tutorialMessageBattleFocus.MessageDelay = 1.0f;
            tutorialMessageBattleFocus.FreezeTime = true;
            tutorialMessageBattleFocus.SetExitFromBattleEnabled(false);
            tutorialMessageBattleFocus.SetTweenIgnoreTimeScaleOnPause(false);
            tutorialMessageBattleFocus.MessageEventId = "tutorial_focuse_try_in_battel";
            tutorialMessageBattleFocus.SetAIFocus(true);
            // Only this last step is round-ending. When it completes, GoToNextStep moves past the
            // end, gives the player the event's maximum points and finishes the round.
            tutorialMessageBattleFocus.SetRoundEnding();
            tutorialMessageBattleFocus.SetAiState(false, true);

            // The list order, not the declaration order above, is the play order: see-indicator
            // message, first dodge, need-focus message, second dodge, low-focus message, first
            // attack, opponent-focus message, second attack, opponent-low-focus message, then the
            // battle message.
            Steps.Add(tutorialMessageSecondDodge);
            Steps.Add(tutorialFocusDodge2);
            Steps.Add(tutorialMessageSecondAttack);
            Steps.Add(tutorialFocusDodge3);
            Steps.Add(tutorialMessageThirdDodge);
            Steps.Add(tutorialFocusDodgeThird);
            Steps.Add(tutorialMessageSecondAttackOppFocus);
            Steps.Add(tutorialFocusAttack2);
            Steps.Add(tutorialMessageSecondAttackOppLowFocus);
            Steps.Add(tutorialMessageBattleFocus);
        }

        public override float FocusMultiplier
        {
            get { return 1.0f; }
        }

        public override bool ReplayAvailable
        {
            get { return false; }
        }

        protected override bool IsTutorialHUD()
        {
            // Always the normal HUD, even while tutorial steps run.
            return false;
        }

        public override string GetPlayerStyle()
        {
            // Keeps the player's own style; the base applies it as the override in
            // PrepareForBattle.
            return _sharedLogic.Context.StyleModule.CurrentStyle;
        }

        public void SetInFocusTutorial(bool value)
        {
            // The opponent and player view models always receive the same value.
            _opponent.ViewModel.IsInFocusTutorial = value;
            _player.ViewModel.IsInFocusTutorial = value;
        }

        public override void BattleFinished()
        {
            base.BattleFinished();

            // Completion is reported and the tutor flag recorded only here, in BattleFinished,
            // before the view-model flags are cleared.
            _fencingStats.FocusTutorCompleted();

            CommandProcessor.ExecuteCommand(new CommandTutorInfoPassed { Flag = TutorialFlags.FocusTutor });
            
            SetInFocusTutorial(false);
        }
    }
}
