/*
 * Holds the data for one campaign tier, as bindable state for the UI. Each scalar value is kept in
 * a Property<T> and reached through a plain accessor, so a view bound to the property object sees
 * every change made through the accessor. Event contexts sit in three collections, and the active
 * ladder step sits in a variable context. Id is computed from Def, so Def must be assigned before
 * Id is read.
 */
namespace Fencing
{
    using S;
    using UiData;
    using PestelLib.SharedLogic.Defs;
    using PestelLib.Localization;
    using PestelLib.UI;

    public class CampaignMMXTier : Context
    {
        /// <summary>
        /// Every accessor pair below forwards to its property object and stores nothing else, so
        /// setting Name or setting NameProperty directly gives the same result.
        /// </summary>
        public Property<string> NameProperty { get; } = new Property<string>();
        public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }

        public Property<string> IconProperty { get; } = new Property<string>();
        public string Icon { get { return IconProperty.GetValue(); } set { IconProperty.SetValue(value); } }

        public Property<bool> LockedProperty { get; } = new Property<bool>();
        public bool Locked { get { return LockedProperty.GetValue(); } set { LockedProperty.SetValue(value); } }

        public Property<bool> PassedProperty { get; } = new Property<bool>();
        public bool Passed { get { return PassedProperty.GetValue(); } set { PassedProperty.SetValue(value); } }

        public Property<string> BackgroundProperty { get; } = new Property<string>();
        public string Background { get { return BackgroundProperty.GetValue(); } set { BackgroundProperty.SetValue(value); } }


        public Property<float> HorizontalScrollFocusProperty { get; } = new Property<float>(true);
        public float HorizontalScrollFocus { get { return HorizontalScrollFocusProperty.GetValue(); } set { HorizontalScrollFocusProperty.SetValue(value); } }

        /// <summary>
        /// Id is read from Def each time it is used, so it throws a NullReferenceException while
        /// Def is unassigned and follows Def if Def is replaced.
        /// </summary>
        public S.CampaignTier Id { get { return Def.Tier; } }

        public Collection<CampaignMMXEventContext> EventsOnScreen { get; } = new Collection<CampaignMMXEventContext>();
        public Collection<CampaignMMXEventContext> Events { get; } = new Collection<CampaignMMXEventContext>(false);

        public Collection<CampaignMMXEventContext> Ladder { get; } = new Collection<CampaignMMXEventContext>(false);

        /// <summary>
        /// The field is readonly, so bindings to this context keep the same instance;
        /// ActiveLadderStep only swaps the Value inside it.
        /// </summary>
        public readonly VariableContext<CampaignMMXEventContext> ActiveLadderStepEzVariableContext = new VariableContext<CampaignMMXEventContext>();
        public CampaignMMXEventContext ActiveLadderStep
        {
            get { return ActiveLadderStepEzVariableContext.Value; }
            set { ActiveLadderStepEzVariableContext.Value = value; }
        }
        /// <summary>
        /// Nothing in this class keeps PassedEvents or AllEventsNumber in step with the Events
        /// collection; callers set both.
        /// </summary>
        public Property<int> PassedEventsProperty { get; } = new Property<int>();
        public int PassedEvents { get { return PassedEventsProperty.GetValue(); } set { PassedEventsProperty.SetValue(value); } }
        public Property<int> AllEventsNumberProperty { get; } = new Property<int>();
        public int AllEventsNumber { get { return AllEventsNumberProperty.GetValue(); } set { AllEventsNumberProperty.SetValue(value); } }

        /// <summary>
        /// Def is a plain field, so assigning it raises no change notification.
        /// </summary>
        public CampaignTierDef Def;

        public Property<bool> IsVisibleProperty { get; } = new Property<bool>();
        public bool IsVisible
        {
            get { return IsVisibleProperty.GetValue(); }
            set
            {
                IsVisibleProperty.SetValue(value);
            }
        }

        public Property<bool> IsActiveTierProperty { get; } = new Property<bool>();
        public bool IsActiveTier
        {
            get { return IsActiveTierProperty.GetValue(); }
            set
            {
                IsActiveTierProperty.SetValue(value);
            }
        }

        public Property<bool> IsSelectedProperty { get; } = new Property<bool>();
        public bool IsSelected
        {
            get { return IsSelectedProperty.GetValue(); }
            set
            {
                IsSelectedProperty.SetValue(value);
            }
        }

        public Property<bool> IsOpenedBossProperty { get; } = new Property<bool>();
        public bool IsOpenedBoss
        {
            get { return IsOpenedBossProperty.GetValue(); }
            set
            {
                IsOpenedBossProperty.SetValue(value);
            }
        }

        public PestelLib.UI.SlotItemAligner ItemAligner;
    }
}
