/*
 * Defines the round logic for a normal bout and for the single-action tutorials. StandardRound
 * scores each damage event from either side as a hit under the standard interaction rules.
 * TutorialActionRoundBase adds a per-action learned flag: BattleFinished records it through a
 * command, IsPlayedFirstTime reads it back from shared logic, and Dispose asks the notification
 * controller to recheck which action to learn. Each concrete tutorial builds one round-ending step
 * in its constructor and supplies its flag and player style.
 */
using PestelLib.SharedLogic.Defs;
using S;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Раунд логики обычного боя
    /// </summary>
	public class StandardRound : RealtimeRound
	{
	    public StandardRound(CampaignEventType battleMode)
	        : base(battleMode)
	    {
	        // TutorialRoundBase installs the same standard rules, so normal bouts and tutorials
	        // resolve moves the same way.
	        MovesInteractionRules = new MovesInteractionRulesStandard();
	    }

	    protected override void OnPlayerDealsDamage(BattleAction battleAction, Collider hitBox)
	    {
	        // Every damaging action counts as a hit. The collider that was struck is not examined,
	        // here or for the opponent below.
	        AddPlayerHit(battleAction);
	    }

	    protected override void OnOpponentDealsDamage(BattleAction battleAction, Collider hitBox)
	    {
	        AddOpponentHit(battleAction);
	    }

	    public override string GetDescription()
	    {
	        // The base description is used as a format string whose {0} slot receives MaxPoints.
	        // For example, a base text ending in "to {0} points" becomes "to 5 points" when
	        // MaxPoints is 5.
	        return string.Format(base.GetDescription(), MaxPoints);
	    }
	}

    /// <summary>
    /// Раунд логики туториальных боев, пробуется одно действие + имеется предыв. настройка симуляции боя
    /// </summary>
    public abstract class TutorialActionRoundBase : TutorialRoundBase
    {
        [UnityDI.Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogic;

        protected TutorialActionRoundBase(CampaignEventType battleMode)
            : base(battleMode)
        {
            // IsPlayedFirstTime reads _sharedLogic, so the field has to be injected before that
            // method is called.
            Container.BuildUp(this);
        }

        protected override void FinishRound()
        {
            base.FinishRound();
        }

        public override void BattleFinished()
        {
            base.BattleFinished();

            // The learned flag is committed here, when the battle finishes; Dispose does not
            // record it.
            CommandProcessor.ExecuteCommand(new CommandActionLearned { Flag = GetTutorialActionFlag() });
        }

        /// <summary>
        /// If true then first action press will be excluded from action count interupting
        /// </summary>
        public bool IsPlayedFirstTime()
        {
            // True while the tutorial module in shared logic does not report this round's action
            // flag as learned.
            return !_sharedLogic.Context.TutorialModule.IsActionLearned(GetTutorialActionFlag());
        }

        public override void Dispose()
        {
            base.Dispose();

            // The controller is asked to recheck only after the base cleanup has run.
            var notificationController = Container.Resolve<ActionTutorialNotificationController>();
            notificationController.CheckActionToLearn();
        }

        protected abstract TutorialActionFlags GetTutorialActionFlag();
    }

	/// <summary>
	/// Раунд логики Полутруда
	/// </summary>
	public class TutorialRoundBeat : TutorialActionRoundBase
	{
	    public TutorialRoundBeat(CampaignEventType battleMode)
	        : base(battleMode)
	    {
	        // One step with 2 required repeats, limited to the Feint slot, that expects a Beat;
	        // because it ends the round, finishing it ends the tutorial.
	        var step = new TutorialRoundStepTryCounterAttack(this, 2, new[] { BattleActionSlot.SlotFeint }, true, BattleActionType.Beat);
	        // Same step setup as TutorialRoundCounterTemp, except for the slot, the expected
	        // action and the hint text.
	        step.SetAiState(true, true);
	        step.SetDelayBeforeFreeze(0.45f);
            step.SetupObjective("tutorial_counter_hits_obj");
            step.SetupNotification("tutorial_hint_caption", "tutorial_beat_hint_step_2");
	        step.SetRoundEnding();
	        Steps.Add(step);
	    }

        protected override TutorialActionFlags GetTutorialActionFlag()
        {
            return TutorialActionFlags.BeatTutoral;
        }

        /// <summary>
        /// Each tutorial round supplies a style id, which TutorialRoundBase applies through
        /// Player.OverrideStyle during PrepareForBattle.
        /// </summary>
        public override string GetPlayerStyle()
	    {
	        return "str_1";
	    }
	}

    /// <summary>
    /// Раунд логики Ответки без Развила
    /// </summary>
    public class TutorialRoundCounterTemp : TutorialActionRoundBase
    {
        public TutorialRoundCounterTemp(CampaignEventType battleMode)
            : base(battleMode)
        {
            // Same counter-attack step as the Beat round, but on the attack slot and expecting
            // CounterTemp.
            var step = new TutorialRoundStepTryCounterAttack(this, 2, new[] { BattleActionSlot.SlotAttack}, true, BattleActionType.CounterTemp);
            step.SetAiState(true, true);
            step.SetDelayBeforeFreeze(0.45f);
            step.SetupObjective("tutorial_counter_hits_obj");
            step.SetupNotification("tutorial_hint_caption", "tutorial_counter_temp_hint_step_2");
            step.SetRoundEnding();
            Steps.Add(step);
        }

        protected override TutorialActionFlags GetTutorialActionFlag()
        {
            return TutorialActionFlags.CounterTempTutoral;
        }

        public override string GetPlayerStyle()
        {
            return "mobility_1";
        }
    }

    /// <summary>
    /// Раунд логики Связки
    /// </summary>
    public class TutorialRoundDoublet : TutorialActionRoundBase
    {
        public TutorialRoundDoublet(CampaignEventType battleMode)
            : base(battleMode)
        {
            // Attack step built with 3 and false where the counter-attack rounds pass 2 and true.
            // It also places a landmark and a movement point at offset 1.0 from the opponent, and
            // focuses the attack button.
            var step = new TutorialRoundStepTryAttackAction(this, 3, new[] { BattleActionSlot.SlotAttack}, false, BattleActionType.Doublet);
            step.SetAiState(true, true);
            step.SetLandmark(true);
            step.SetupMovementPoint(1.0f, Opponent.transform);
            step.SetActionButtonToFocus(BattleActionSlot.SlotAttack, false);
            step.SetupObjective("tutorial_deal_hits_obj");
            step.SetupNotification("tutorial_hint_caption", "tutorial_doublet_hint_step_2");
            step.SetTweenIgnoreTimeScaleOnPause(false);

            step.SetRoundEnding();
            Steps.Add(step);
        }

        protected override TutorialActionFlags GetTutorialActionFlag()
        {
            return TutorialActionFlags.DoubletTutoral;
        }

        public override string GetPlayerStyle()
        {
            return "sword_1";
        }
    }

    /// <summary>
    /// Раунд логики Финта
    /// </summary>
    public class TutorialRoundFeint : TutorialActionRoundBase
    {
        public TutorialRoundFeint(CampaignEventType battleMode)
            : base(battleMode)
        {
            // Unlike the Doublet step, this one sets no landmark or movement point, and passes
            // true rather than false as the second argument to SetActionButtonToFocus.
            var step = new TutorialRoundStepTryAttackAction(this, 3, new[] { BattleActionSlot.SlotFeint }, false, BattleActionType.Feint);
            step.SetAiState(true, true);
            step.SetActionButtonToFocus(BattleActionSlot.SlotFeint, true);
            step.SetupObjective("tutorial_deal_hits_obj");
            step.SetupNotification("tutorial_hint_caption", "tutorial_feint_hint_step_2");

            step.SetRoundEnding();
            Steps.Add(step);
        }

        protected override TutorialActionFlags GetTutorialActionFlag()
        {
            return TutorialActionFlags.FeintTutoral;
        }

        public override string GetPlayerStyle()
        {
            return "tactic_1";
        }
    }
}
