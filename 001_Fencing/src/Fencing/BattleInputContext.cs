/*
 * Holds the observable state that a battle input screen binds to: three action slots and four
 * flags. Each slot is a VariableContext of BattleActionContext, and each flag is a Property<bool>.
 * Both are exposed as the observable object for binding and as a plain C# property whose getter
 * and setter go through Value or GetValue/SetValue. In the shown screens, the standard screen
 * fills all three slots from the player's attack, feint and parry slot actions, the sabre screen
 * swaps only AttackAction, and the tutorial screen drives the disabled flags and MoveRestricted.
 */
using UiData;

namespace Fencing
{
    public class BattleInputContext : Context
    {
        /// <summary>
        /// The standard screen fills this with the player's attack-slot action. The sabre screen
        /// fills it with either Attack or PassiveThrust, depending on whether the player is the
        /// attacker.
        /// </summary>
        public readonly VariableContext<BattleActionContext> AttackActionEzVariableContext = new VariableContext<BattleActionContext>(null);

        public BattleActionContext AttackAction
        {
            get { return this.AttackActionEzVariableContext.Value; }
            set { this.AttackActionEzVariableContext.Value = value; }
        }

        /// <summary>
        /// Filled from the player's parry slot by the standard screen; the tutorial screen ties it
        /// to the third action button.
        /// </summary>
        public readonly VariableContext<BattleActionContext> DefenceActionEzVariableContext = new VariableContext<BattleActionContext>(null);

        public BattleActionContext DefenceAction
        {
            get { return this.DefenceActionEzVariableContext.Value; }
            set { this.DefenceActionEzVariableContext.Value = value; }
        }

        /// <summary>
        /// Filled from the player's feint slot by the standard screen; the tutorial screen ties it
        /// to the second action button.
        /// </summary>
        public readonly VariableContext<BattleActionContext> SpecActionEzVariableContext = new VariableContext<BattleActionContext>(null);

        public BattleActionContext SpecAction
        {
            get { return this.SpecActionEzVariableContext.Value; }
            set { this.SpecActionEzVariableContext.Value = value; }
        }

        /// <summary>
        /// Set by the tutorial screen's SetAttackButtonEnabled together with greying the button;
        /// that screen's OnDisable clears it again.
        /// </summary>
        private readonly Property<bool> _privateAttackActionDisabledProperty = new Property<bool>(false);

        public Property<bool> AttackActionDisabledProperty
        {
            get { return this._privateAttackActionDisabledProperty; }
        }
        
        public bool AttackActionDisabled
        {
            get { return this.AttackActionDisabledProperty.GetValue(); }
            set { this.AttackActionDisabledProperty.SetValue(value); }
        }

        private readonly Property<bool> _privateDefenceActionDisabledProperty = new Property<bool>(false);

        public Property<bool> DefenceActionDisabledProperty
        {
            get { return this._privateDefenceActionDisabledProperty; }
        }
        
        public bool DefenceActionDisabled
        {
            get { return this.DefenceActionDisabledProperty.GetValue(); }
            set { this.DefenceActionDisabledProperty.SetValue(value); }
        }

        private readonly Property<bool> _privateSpecActionDisabledProperty = new Property<bool>(false);

        public Property<bool> SpecActionDisabledProperty
        {
            get { return this._privateSpecActionDisabledProperty; }
        }

        public bool SpecActionDisabled
        {
            get { return this.SpecActionDisabledProperty.GetValue(); }
            set { this.SpecActionDisabledProperty.SetValue(value); }
        }

        /// <summary>
        /// Set by the tutorial screen's SetMovementRestricted, which also greys or restores both
        /// move buttons.
        /// </summary>
        private readonly Property<bool> _privateMoveRestrictedProperty = new Property<bool>(false);

        public Property<bool> MoveRestrictedProperty
        {
            get { return this._privateMoveRestrictedProperty; }
        }

        public bool MoveRestricted
        {
            get { return this.MoveRestrictedProperty.GetValue(); }
            set { this.MoveRestrictedProperty.SetValue(value); }
        }

        private readonly Property<bool> _privateActionsHiddenProperty = new Property<bool>(false);

        public Property<bool> ActionsHiddenProperty
        {
            get
            {
                return _privateActionsHiddenProperty;
            }
        }

        public bool ActionsHidden
        {
            get
            {
                return this.ActionsHiddenProperty.GetValue();
            }
            set
            {
                this.ActionsHiddenProperty.SetValue(value);
            }
        }
    }
}
