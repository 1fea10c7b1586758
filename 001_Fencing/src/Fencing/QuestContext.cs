/*
 * Provides the bindable view model for one quest entry, created and filled by QuestModel. Every
 * value lives in a UiData.Property, or a VariableContext for the reward. Each value is exposed
 * both as the property object for binding and as a plain getter and setter that go through
 * GetValue and SetValue. Model holds whatever object was passed to the constructor, which is the
 * owning QuestModel in the shown code.
 */
using UiData;

namespace Fencing
{
    public class QuestContext : Context, IModelReference
    {
        /// <summary>
        /// QuestModel passes itself here, so for the contexts it builds this returns that
        /// QuestModel.
        /// </summary>
        public object Model { get; private set; }
        
        public QuestContext(object model)
        {
            Model = model;
        }

        private readonly UiData.Property<string> _privateIdProperty = new UiData.Property<string>(false);
        public UiData.Property<string> IdProperty { get { return _privateIdProperty; } }
        /// <summary>
        /// Quest id copied from the quest state.
        /// </summary>
        public string Id { get { return IdProperty.GetValue(); } set { IdProperty.SetValue(value); } }
        
        private readonly UiData.Property<string> _privateNameProperty = new UiData.Property<string>(false);
        public UiData.Property<string> NameProperty { get { return _privateNameProperty; } }
        public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }

        private readonly UiData.Property<string> _privateDescriptionProperty = new UiData.Property<string>(false);
        public UiData.Property<string> DescriptionProperty { get { return _privateDescriptionProperty; } }
        /// <summary>
        /// Starts as the definition's description key; for some quest types QuestModel replaces it
        /// with localized text that contains a number.
        /// </summary>
        public string Description { get { return DescriptionProperty.GetValue(); } set { DescriptionProperty.SetValue(value); } }

        private readonly UiData.Property<string> _privateIconProperty = new UiData.Property<string>(false);
        public UiData.Property<string> IconProperty { get { return _privateIconProperty; } }
        public string Icon { get { return IconProperty.GetValue(); } set { IconProperty.SetValue(value); } }

        private readonly UiData.Property<int> _privateAmountProperty = new UiData.Property<int>(false);
        public UiData.Property<int> AmountProperty { get { return _privateAmountProperty; } }
        /// <summary>
        /// Completed count plus the definition's AmountOffset; for example, 3 completed with offset
        /// 2 shows 5.
        /// </summary>
        public int Amount { get { return AmountProperty.GetValue(); } set { AmountProperty.SetValue(value); } }

        private readonly UiData.Property<int> _privateMaxAmountProperty = new UiData.Property<int>(false);
        public UiData.Property<int> MaxAmountProperty { get { return _privateMaxAmountProperty; } }
        /// <summary>
        /// Definition Amount plus the same AmountOffset, so Amount reaches MaxAmount exactly when
        /// the completed count reaches the definition Amount.
        /// </summary>
        public int MaxAmount { get { return MaxAmountProperty.GetValue(); } set { MaxAmountProperty.SetValue(value); } }

        public readonly VariableContext<RevenueContext> RevenueEzVariableContext = new VariableContext<RevenueContext>(null);
        public RevenueContext Revenue { get { return RevenueEzVariableContext.Value; } set { RevenueEzVariableContext.Value = value; } }

        private readonly UiData.Property<string> _privateCooldownProperty = new UiData.Property<string>(false);
        public UiData.Property<string> CooldownProperty { get { return _privateCooldownProperty; } }
        /// <summary>
        /// Remaining cooldown as H:MM:SS, rewritten by QuestModel.Update on each call.
        /// </summary>
        public string Cooldown { get { return CooldownProperty.GetValue(); } set { CooldownProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privateIsInCooldownProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> IsInCooldownProperty { get { return _privateIsInCooldownProperty; } }
        /// <summary>
        /// True while the remaining cooldown is positive.
        /// </summary>
        public bool IsInCooldown { get { return IsInCooldownProperty.GetValue(); } set { IsInCooldownProperty.SetValue(value); } }

        private readonly UiData.Property<int> _privateRequiredLevelProperty = new UiData.Property<int>(false);
        public UiData.Property<int> RequiredLevelProperty { get { return _privateRequiredLevelProperty; } }
        /// <summary>
        /// Taken from the definition; ReachLevel quests also insert it into their description.
        /// </summary>
        public int RequiredLevel { get { return RequiredLevelProperty.GetValue(); } set { RequiredLevelProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privateRevenueUsedProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> RevenueUsedProperty { get { return _privateRevenueUsedProperty; } }
        /// <summary>
        /// Copied from the quest state at creation; GetRevenue sets it to true before sending its
        /// command.
        /// </summary>
        public bool RevenueUsed { get { return RevenueUsedProperty.GetValue(); } set { RevenueUsedProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privateRevenueReadyProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> RevenueReadyProperty { get { return _privateRevenueReadyProperty; } }
        /// <summary>
        /// True when the raw completed count reaches the definition's Amount, with the offset
        /// excluded.
        /// </summary>
        public bool RevenueReady { get { return RevenueReadyProperty.GetValue(); } set { RevenueReadyProperty.SetValue(value); } }

        private readonly UiData.Property<int> _privateAchievementLevelProperty = new UiData.Property<int>(false);
        public UiData.Property<int> AchievementLevelProperty { get { return _privateAchievementLevelProperty; } }
        /// <summary>
        /// Achievement level copied from the quest definition.
        /// </summary>
        public int AchievementLevel { get { return AchievementLevelProperty.GetValue(); } set { AchievementLevelProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privateAchievementUnlockedProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> AchievementUnlockedProperty { get { return _privateAchievementUnlockedProperty; } }
        public bool AchievementUnlocked { get { return AchievementUnlockedProperty.GetValue(); } set { AchievementUnlockedProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privateInvisibleProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> InvisibleProperty { get { return _privateInvisibleProperty; } }
        public bool Invisible { get { return InvisibleProperty.GetValue(); } set { InvisibleProperty.SetValue(value); } }

    }
}
