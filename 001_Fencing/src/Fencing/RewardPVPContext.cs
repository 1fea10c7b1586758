/*
 * Holds every value the post-match PvP reward screen shows: the outcome, revenue, quests,
 * experience bars for the current style and its group, the per-style panel, three highlighted
 * actions and bonus money. The RewardPVPScreen that creates it is stored as Model and fills these
 * values during Init and its coroutines, then changes them again as timers and animation callbacks
 * fire, so some values hold a placeholder for a moment. Each scalar sits in a readonly Property
 * field, with a Property accessor and a plain accessor that go through GetValue and SetValue.
 * Revenue instead lives in a VariableContext that starts at null.
 */
using UiData;

namespace Fencing
{
    public class RewardPVPContext : Context, IModelReference
    {
        /// <summary>
        /// Starts null, gets an empty revenue view model at the start of DoInit and the real one
        /// half a second later; it is public, so the wrapper itself is reachable and not only its
        /// Value.
        /// </summary>
        public readonly VariableContext<RevenueContext> RevenueEzVariableContext = new VariableContext<RevenueContext>(null);

        /// <summary>
        /// Cleared and rebuilt from the stored quest state on each Init, one entry per quest, in
        /// the same order as the screen's own model list.
        /// </summary>
        private readonly Collection<QuestContext> _privateQuests = new Collection<QuestContext>();
        /// <summary>
        /// True only for a win; a draw and a loss both leave it false, so WinOrLose is the value
        /// that tells those two apart.
        /// </summary>
        private readonly Property<bool> _privateWinProperty = new Property<bool>();
        /// <summary>
        /// Holds a localization key, one of result_victory, result_defeat or result_draw, not the
        /// displayed text.
        /// </summary>
        private readonly Property<string> _privateWinOrLoseProperty = new Property<string>();
        /// <summary>
        /// Experience from the campaign revenue for this match, set once the revenue is read in
        /// DoInit.
        /// </summary>
        private readonly Property<int> _privateRewardExpProperty = new Property<int>();
        /// <summary>
        /// Width of the current style's experience range, StyleMaxExp minus StyleMinExp; a style
        /// from 100 to 250 gives 150.
        /// </summary>
        private readonly Property<int> _privateTotalDeltaExpProperty = new Property<int>();
        /// <summary>
        /// Group experience measured from the style's minimum; with 180 group experience and a
        /// minimum of 100 it is 80.
        /// </summary>
        private readonly Property<int> _privateCurrentDeltaExpProperty = new Property<int>();
        /// <summary>
        /// True once CurrentDeltaExp reaches TotalDeltaExp, that is once the group has filled the
        /// current style's range, for example 150 of 150.
        /// </summary>
        private readonly Property<bool> _privateStyleGroupUpgradeAvailableProperty = new Property<bool>();
        private readonly Property<int> _privateStyleGroupCurrentExpProperty = new Property<int>();
        /// <summary>
        /// Holds the style's Name from the definitions, not its id.
        /// </summary>
        private readonly Property<string> _privateCurrentStyleProperty = new Property<string>();
        private readonly Property<int> _privateStyleMinExpProperty = new Property<int>();
        private readonly Property<int> _privateStyleMaxExpProperty = new Property<int>();
        /// <summary>
        /// Zero until the buttons appear; then the match style experience, scaled when the style
        /// boost perk is present.
        /// </summary>
        private readonly Property<int> _privateStyleExpProperty = new Property<int>();
        /// <summary>
        /// Cleared on each Init and set to true by the screen, after the experience info animation
        /// plus a one second delay.
        /// </summary>
        private readonly Property<bool> _privateButtonsIsVisibleProperty = new Property<bool>();
        /// <summary>
        /// Four entries, each with three actions, created once in the screen's Awake; later updates
        /// write into these items by index instead of adding new ones.
        /// </summary>
        private readonly Collection<StyleContext> _privateStyles = new Collection<StyleContext>();
        /// <summary>
        /// Three entries created once in Awake; UpdateStylesPanel copies action data into them by
        /// index.
        /// </summary>
        private readonly Collection<BattleActionContext> _privateActions = new Collection<BattleActionContext>();
        /// <summary>
        /// First the per-hit perk money; then, after a won match with the per-fight perk, replaced
        /// by that perk's value rather than added to.
        /// </summary>
        private readonly Property<int> _privateBonusMoneyProperty = new Property<int>();

        /// <summary>
        /// Unlike the other contexts, the constructor takes the screen type itself, though Model
        /// still exposes it as object.
        /// </summary>
        public RewardPVPContext(RewardPVPScreen rewardPVPScreen)
        {
            Model = rewardPVPScreen;
        }

        public object Model { get; private set; }
        public RevenueContext Revenue
        {
            get { return RevenueEzVariableContext.Value; }
            set { RevenueEzVariableContext.Value = value; }
        }

        public Collection<QuestContext> Quests
        {
            get { return _privateQuests; }
        }

        public Property<bool> WinProperty
        {
            get { return _privateWinProperty; }
        }

        public bool Win
        {
            get { return WinProperty.GetValue(); }
            set { WinProperty.SetValue(value); }
        }

        public Property<string> WinOrLoseProperty
        {
            get { return _privateWinOrLoseProperty; }
        }

        public string WinOrLose
        {
            get { return WinOrLoseProperty.GetValue(); }
            set { WinOrLoseProperty.SetValue(value); }
        }

        public Property<int> RewardExpProperty
        {
            get { return _privateRewardExpProperty; }
        }

        public int RewardExp
        {
            get { return RewardExpProperty.GetValue(); }
            set { RewardExpProperty.SetValue(value); }
        }

        public Property<int> TotalDeltaExpProperty
        {
            get { return _privateTotalDeltaExpProperty; }
        }

        public int TotalDeltaExp
        {
            get { return TotalDeltaExpProperty.GetValue(); }
            set { TotalDeltaExpProperty.SetValue(value); }
        }

        public Property<int> CurrentDeltaExpProperty
        {
            get { return _privateCurrentDeltaExpProperty; }
        }

        public int CurrentDeltaExp
        {
            get { return CurrentDeltaExpProperty.GetValue(); }
            set { CurrentDeltaExpProperty.SetValue(value); }
        }

        public Property<bool> StyleGroupUpgradeAvailableProperty
        {
            get { return _privateStyleGroupUpgradeAvailableProperty; }
        }

        public bool StyleGroupUpgradeAvailable
        {
            get { return StyleGroupUpgradeAvailableProperty.GetValue(); }
            set { StyleGroupUpgradeAvailableProperty.SetValue(value); }
        }

        public Property<int> StyleGroupCurrentExpProperty
        {
            get { return _privateStyleGroupCurrentExpProperty; }
        }

        public int StyleGroupCurrentExp
        {
            get { return StyleGroupCurrentExpProperty.GetValue(); }
            set { StyleGroupCurrentExpProperty.SetValue(value); }
        }

        public Property<string> CurrentStyleProperty
        {
            get { return _privateCurrentStyleProperty; }
        }

        public string CurrentStyle
        {
            get { return CurrentStyleProperty.GetValue(); }
            set { CurrentStyleProperty.SetValue(value); }
        }

        public Property<int> StyleMinExpProperty
        {
            get { return _privateStyleMinExpProperty; }
        }

        public int StyleMinExp
        {
            get { return StyleMinExpProperty.GetValue(); }
            set { StyleMinExpProperty.SetValue(value); }
        }

        public Property<int> StyleMaxExpProperty
        {
            get { return _privateStyleMaxExpProperty; }
        }

        public int StyleMaxExp
        {
            get { return StyleMaxExpProperty.GetValue(); }
            set { StyleMaxExpProperty.SetValue(value); }
        }

        public Property<int> StyleExpProperty
        {
            get { return _privateStyleExpProperty; }
        }

        public int StyleExp
        {
            get { return StyleExpProperty.GetValue(); }
            set { StyleExpProperty.SetValue(value); }
        }

        public Property<bool> ButtonsIsVisibleProperty
        {
            get { return _privateButtonsIsVisibleProperty; }
        }

        public bool ButtonsIsVisible
        {
            get { return ButtonsIsVisibleProperty.GetValue(); }
            set { ButtonsIsVisibleProperty.SetValue(value); }
        }

        public Collection<StyleContext> Styles
        {
            get { return _privateStyles; }
        }
                                 
        public Collection<BattleActionContext> Actions
        {
            get { return _privateActions; }
        }

        public Property<int> BonusMoneyProperty
        {
            get { return _privateBonusMoneyProperty; }
        }

        public int BonusMoney
        {
            get { return BonusMoneyProperty.GetValue(); }
            set { BonusMoneyProperty.SetValue(value); }
        }
    }
}
