/*
 * Drives a tutorial bout as an ordered list of steps that subclasses fill in their constructors.
 * CurrentStepIdx selects the active step. Action start, action end and damage events from both
 * sportsmen are forwarded to that step, and each step receives GoToNextStep as its completion
 * callback. GoToNextStep either finishes the round while keeping the step, or disposes the step
 * and moves on. In the latter case it finishes the round if the step was marked round-ending, and
 * otherwise activates the next step within the same round. A shared coach message box is opened
 * hidden on construction and closed in Dispose.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using PestelLib.Localization;
using PestelLib.SharedLogicClient;
using UnityDI;
using S;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Базовый раунд логики туториального боя
    /// </summary>
    public abstract class TutorialRoundBase : RealtimeRound
    {
        [Dependency]
        protected LocalizationData Localization;

        [Dependency]
        protected CommandProcessor CommandProcessor;

        private MessageBoxScreen _sharedMessageBox;
        private DynamicCamera _battleCamera;

        public abstract string GetPlayerStyle();
        /// <summary>
        /// Index into Steps. It only ever grows, and once it passes the end CurrentStep returns
        /// null.
        /// </summary>
        protected int CurrentStepIdx;
        protected List<TutorialRoundStepBase> Steps = new List<TutorialRoundStepBase>();

        protected TutorialRoundBase(CampaignEventType battleMode)
            : base(battleMode)
        {
            Container.BuildUp(this);

            MovesInteractionRules = new MovesInteractionRulesStandard();

            PlayerAttack.OnPreActionRun += OnPlayerActionStart;
            OpponentAttack.OnPreActionRun += OnOpponentActionStart;

            PlayerAttack.OnActionEnd += OnPlayerActionEnd;
            OpponentAttack.OnActionEnd += OnOpponentActionEnd;

            // The coach box is created once and hidden immediately; Dispose closes it.
            _sharedMessageBox = MessageBoxScreen.Show("CoachHintScreen");
            Gui.Hide(_sharedMessageBox.gameObject, false);
        }

        public DynamicCamera BattleCamera
        {
            get
            {
                // Resolved on first use and then reused while the cached camera is non-null.
                if (_battleCamera == null)
                {
                    _battleCamera =
                        Container.Resolve<FightingCameraSelector>().UsedCamera.GetComponent<DynamicCamera>();
                }
                return _battleCamera;
            }
        }

        protected TutorialRoundStepBase CurrentStep
        {
            get
            {
                // Returns null once every step has been passed, which the event forwarders below
                // check for.
                if (CurrentStepIdx >= Steps.Count)
                    return null;

                return Steps[CurrentStepIdx];
            }
        }

        public override float FocusMultiplier
        {
            get { return 0; }
        }

        public override void Dispose()
        {
            base.Dispose();

            if (PlayerAttack != null)
            {
                PlayerAttack.OnPreActionRun -= OnPlayerActionStart;
                PlayerAttack.OnActionEnd -= OnPlayerActionEnd;
            }
            if (OpponentAttack != null)
            {
                OpponentAttack.OnPreActionRun -= OnOpponentActionStart;
                OpponentAttack.OnActionEnd -= OnOpponentActionEnd;
            }

            // Disposes every step in the list, whether or not it was reached.
            foreach (TutorialRoundStepBase step in Steps)
            {
                step.Dispose();
            }

            // Re-enables the opponent body regardless of what the steps did to it during the
            // tutorial.
            if (Opponent != null && Opponent.BodyConstructor != null)
            {
                Opponent.BodyConstructor.SetEnabled(true);
            }

            Gui.Close(_sharedMessageBox.gameObject);
        }

        public override bool IsJudgeVOEnabled()
        {
            return false;
        }

        public override void PrepareForBattle()
        {
            base.PrepareForBattle();
            OverridePlayerBattleActions();
        }

        public override void PrepareForNewRound()
        {
            base.PrepareForNewRound();

            // Prepares whichever step the index points at. A round that follows a round-ending
            // step therefore resumes at the step after it.
            CurrentStep.Prepare(GoToNextStep, OnStepRepeatsChanged);

            // The HUD mode is chosen per round from the current step; TutorialRoundFightBasics
            // uses this to switch to the normal HUD for its last steps.
            Gui.Get<HUDScreen>().SetTutorialMode(IsTutorialHUD());
        }

        protected override void OnResetSportsmans(StartRoundScreen screen)
        {
            base.OnResetSportsmans(screen);
            if (CurrentStep != null)
            {
                CurrentStep.OnResetSportsmans();
            }
            
        }

        public override void StartRound()
        {
            base.StartRound();
            CurrentStep.Activate();
        }

        protected override void OnPlayerDealsDamage(BattleAction battleAction, Collider hitBox)
        {
            // The step sees the hit before it is added to the score; the opponent forwarder below
            // uses the same order.
            if (CurrentStep != null)
                CurrentStep.OnPlayerDealDamage(battleAction);
            AddPlayerHit(battleAction);
        }

        protected override void OnOpponentDealsDamage(BattleAction battleAction, Collider hitBox)
        {
            if (CurrentStep != null)
                CurrentStep.OnOpponentDealDamage(battleAction);
            AddOpponentHit(battleAction);    
        }

        private void OnPlayerActionStart(BattleAction action)
        {
            if (CurrentStep != null)
                CurrentStep.OnPlayerAction(action);
        }

        private void OnOpponentActionStart(BattleAction action)
        {
            if (CurrentStep != null)
                CurrentStep.OnOpponentAction(action);
        }
        
        private void OnPlayerActionEnd()
        {
            if (CurrentStep!=null)
                CurrentStep.OnPlayerActionEnd();
        }

        private void OnOpponentActionEnd()
        {
            if (CurrentStep != null)
                CurrentStep.OnOpponentActionEnd();
        }

        public virtual void ProcessInputScreen(BattleInputTutorialScreen screen)
        {
            // The screen is passed to every step up front, not only to the current one.
            foreach (TutorialRoundStepBase step in Steps)
            {
                step.SetupInputScreen(screen);
            }
        }

        protected virtual bool IsTutorialHUD()
        {
            return true;
        }

        /// <summary>
        /// Hook handed to each step in Prepare; it is empty here.
        /// </summary>
        public virtual void OnStepRepeatsChanged(int repeat)
        {
        }

        public override int GetPlayerPoints()
        {
            // Tutorial rounds report zero points unless a subclass overrides these two methods.
            return 0;
        }

        public override int GetOpponentPoints()
        {
            return 0;
        }

        protected virtual void GoToNextStep()
        {
            // Three outcomes. If the current step asks to continue into the next round, it is kept
            // undisposed and the index unchanged, and the round finishes, so the next
            // PrepareForNewRound prepares the same step again. Otherwise the step is disposed and
            // the index advances. If that step was round-ending, the round finishes, and when it
            // was the last step (index now equal to Steps.Count, e.g. 10 of 10) the player first
            // receives the event's maximum points. If it was not round-ending, the next step is
            // prepared and activated at once in the same round.
            bool prevStepEnding = false;
            bool prevStepContinue = false;
            if (CurrentStep != null)
            {
                prevStepEnding = CurrentStep.IsRoundEnding;
                prevStepContinue = CurrentStep.ContinueToNextRound;
                if (!prevStepContinue)
                    CurrentStep.Dispose();
            }
            if (prevStepContinue)
            {
                FinishRound();
                return;
            }

            CurrentStepIdx++;

            if (prevStepEnding)
            {
                if (CurrentStepIdx >= Steps.Count)
                {
                    Player.Points = EventData.MaxPoints;
                }
                UpdatePoints();
                FinishRound();
            }
            else if (CurrentStep != null)
            {
                CurrentStep.Prepare(GoToNextStep, OnStepRepeatsChanged);
                CurrentStep.Activate();
            }
            
        }

        private void OverridePlayerBattleActions()
        {
            Player.OverrideStyle(GetPlayerStyle());
        }

        public bool GetCurrentType(Type typeStep)
        {
            // Exact type match only, so a subclass of typeStep gives false. It reads CurrentStep,
            // so a step is expected to be active.
            return CurrentStep.GetType().Equals(typeStep);
        }
    }
}
