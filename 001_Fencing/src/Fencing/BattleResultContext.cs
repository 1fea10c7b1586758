/*
 * View-model for a battle result screen, holding the outcome code, log entries, both sportsmen,
 * rewards, level-up data, stars, money and bonus rewards as bindable values. Each scalar lives in
 * a private Property marked BindProperty. It is exposed both as that Property and as a typed
 * accessor that reads through GetValue and writes through SetValue, so code and bindings share one
 * stored value. The three object values sit in VariableContext wrappers that start null until
 * assigned. Nothing here computes or checks values; whatever fills the screen sets each one.
 */
using UiData;
using UnityEngine;

namespace Fencing
{
    public class BattleResultContext : MonoBehaviourContext, IModelReference
    {
        [BindProperty] private readonly Property<int> _privateBattleResultCodeProperty = new Property<int>();
        /// <summary>
        /// The log and bonus collections are created once and are readonly, so callers fill or
        /// clear them in place rather than replacing them.
        /// </summary>
        [BindProperty] private readonly Collection<BattleLogDataContext> _privateLogData = new Collection<BattleLogDataContext>();
        

        /// <summary>
        /// Player and opponent start null; their accessors read and write the wrapper's Value.
        /// </summary>
        [BindEzVariable] public readonly VariableContext<SportsmanContext> PlayerEzVariableContext = new VariableContext<SportsmanContext>(null);
        [BindEzVariable] public readonly VariableContext<SportsmanContext> OpponentEzVariableContext = new VariableContext<SportsmanContext>(null);
        
        
        
        
        [BindProperty] private readonly Property<int> _privateRevenueIngameProperty = new Property<int>();
        [BindProperty] private readonly Property<int> _privateRevenueExpProperty = new Property<int>();
        /// <summary>
        /// The level-up flag and LevelUpRevenue are separate values, and neither is set from the
        /// other here.
        /// </summary>
        [BindProperty] private readonly Property<bool> _privateLevelUpProperty = new Property<bool>();
        [BindProperty] private readonly Property<int> _privateLevelUpRevenueProperty = new Property<int>();
        [BindProperty] private readonly Property<bool> _privateRestartAvailableProperty = new Property<bool>();
        

        /// <summary>
        /// Money starts null, like the sportsman variables.
        /// </summary>
        [BindEzVariable] public readonly VariableContext<MoneyContext> MoneyEzVariableContext = new VariableContext<MoneyContext>(null);
        
        
        [BindProperty] private readonly Property<int> _privateStarsProperty = new Property<int>();
        
        [BindProperty] private readonly Collection<BattleResultBonusContext> _privateBonusRewards = new Collection<BattleResultBonusContext>();
        /// <summary>
        /// Model has a public setter here, while the campaign contexts fix it in their
        /// constructors.
        /// </summary>
        public object Model { get ;set;}

        public Property<int> BattleResultCodeProperty => _privateBattleResultCodeProperty;

        /// <summary>
        /// Typed accessors like this one only forward to the Property and add no validation or
        /// range check.
        /// </summary>
        public int BattleResultCode
        {
            get => BattleResultCodeProperty.GetValue();
            set => BattleResultCodeProperty.SetValue(value);
        }

        public Collection<BattleLogDataContext> LogData => _privateLogData;

        public SportsmanContext Player
        {
            get => PlayerEzVariableContext.Value;
            set => PlayerEzVariableContext.Value = value;
        }

        public SportsmanContext Opponent
        {
            get => OpponentEzVariableContext.Value;
            set => OpponentEzVariableContext.Value = value;
        }

        public Property<int> RevenueIngameProperty => _privateRevenueIngameProperty;

        public int RevenueIngame
        {
            get => RevenueIngameProperty.GetValue();
            set => RevenueIngameProperty.SetValue(value);
        }

        public Property<int> RevenueExpProperty => _privateRevenueExpProperty;

        public int RevenueExp
        {
            get => RevenueExpProperty.GetValue();
            set => RevenueExpProperty.SetValue(value);
        }

        public Property<bool> LevelUpProperty => _privateLevelUpProperty;

        public bool LevelUp
        {
            get => LevelUpProperty.GetValue();
            set => LevelUpProperty.SetValue(value);
        }

        public Property<int> LevelUpRevenueProperty => _privateLevelUpRevenueProperty;

        public int LevelUpRevenue
        {
            get => LevelUpRevenueProperty.GetValue();
            set => LevelUpRevenueProperty.SetValue(value);
        }

        public Property<bool> RestartAvailableProperty => _privateRestartAvailableProperty;

        public bool RestartAvailable
        {
            get => RestartAvailableProperty.GetValue();
            set => RestartAvailableProperty.SetValue(value);
        }

        public MoneyContext Money
        {
            get => MoneyEzVariableContext.Value;
            set => MoneyEzVariableContext.Value = value;
        }

        public Property<int> StarsProperty => _privateStarsProperty;

        public int Stars
        {
            get => StarsProperty.GetValue();
            set => StarsProperty.SetValue(value);
        }

        public Collection<BattleResultBonusContext> BonusRewards => _privateBonusRewards;
    }
}
