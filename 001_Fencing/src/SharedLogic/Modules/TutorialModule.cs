/*
 * Keeps two bit masks in the profile, State.TutorialSteps for tutorial steps passed and
 * State.LearnedActions for action lessons taken, and answers whether a flag or a battle action is
 * covered by them. The two command handlers each set one flag only if it is not set yet and then
 * raise an event. A newly passed step also adds one CompleteTutorial progress through the quest
 * module. A repeated command therefore changes nothing and raises nothing.
 */
using System;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Tutorial steps passed and battle actions whose lesson the player has taken.</summary>
    public class TutorialModule : SharedLogicModule
    {
        public TutorialModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandTutorInfoPassed>(TutorInfoPassed);
            Handle<CommandActionLearned>(ActionLearned);
        }

        /// <summary>
        /// Both events start with an empty handler, so they are raised without a null check.
        /// </summary>
        public event Action<TutorialFlags> OnTutorialFlagSet = x => { };
        public event Action<TutorialActionFlags> OnActionLearned = x => { };

        public bool IsStepPassed(TutorialFlags step)
        {
            // A flag counts only when all of its bits are set, and a flag of value 0 always
            // counts: with TutorialSteps 0b0110, a step of 0b0010 gives true and one of 0b0011
            // gives false.
            return (State.TutorialSteps & (int)step) == (int)step;
        }

        public bool IsActionLearned(TutorialActionFlags flag)
        {
            return (State.LearnedActions & (int)flag) == (int)flag;
        }

        /// <summary>A mastered action is learned by its base action's lesson; actions without a lesson count as learned.</summary>
        public bool IsActionLearned(BattleActionType action)
        {
            // Each plain action and its Mastered form share one lesson flag. CounterAttack is
            // gated by CounterCompleted rather than a flag of its own. Any action not listed is
            // never gated.
            switch (action)
            {
                case BattleActionType.Feint:
                case BattleActionType.FeintMastered:
                    return IsActionLearned(TutorialActionFlags.FeintTutoral);
                case BattleActionType.Doublet:
                case BattleActionType.DoubletMastered:
                    return IsActionLearned(TutorialActionFlags.DoubletTutoral);
                case BattleActionType.Beat:
                case BattleActionType.BeatMastered:
                    return IsActionLearned(TutorialActionFlags.BeatTutoral);
                case BattleActionType.Remise:
                case BattleActionType.RemiseMastered:
                    return IsActionLearned(TutorialActionFlags.RemiseTutoral);
                case BattleActionType.CounterTemp:
                case BattleActionType.CounterTempMastered:
                    return IsActionLearned(TutorialActionFlags.CounterTempTutoral);
                case BattleActionType.Volt:
                case BattleActionType.VoltMastered:
                    return IsActionLearned(TutorialActionFlags.VoltTutoral);
                case BattleActionType.CounterAttack:
                case BattleActionType.CounterAttackMastered:
                    return IsActionLearned(TutorialActionFlags.CounterCompleted);
                default:
                    return true;
            }
        }

        private void TutorInfoPassed(CommandTutorInfoPassed command)
        {
            // A step already passed returns early, so the quest progress and the event happen once
            // per flag.
            if (IsStepPassed(command.Flag))
            {
                return;
            }
            // The bit is set before the quest call and the event, so their code already sees the
            // step as passed.
            State.TutorialSteps |= (int)command.Flag;
            Context.QuestModule.Register(QuestType.CompleteTutorial, 1);
            OnTutorialFlagSet(command.Flag);
        }

        private void ActionLearned(CommandActionLearned command)
        {
            // The flag-based overload is used here, so a repeated lesson command is ignored
            // without an event.
            if (IsActionLearned(command.Flag))
            {
                return;
            }
            State.LearnedActions |= (int)command.Flag;
            OnActionLearned(command.Flag);
        }
    }
}
