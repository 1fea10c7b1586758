/*
 * Carries one battle action's display state for binding. Each shown value sits in a UiData
 * Property, exposed both as that Property and as a plain wrapper that reads and writes through it.
 * The locker and property sub-contexts sit in variable contexts. Type is an ordinary auto-property
 * with no Property behind it; Train uses it to pick the action's lesson through the GameBBMediator
 * taken from the container. CopyValuesFrom lets one context take over another's shown texts and
 * flags.
 */
using S;
using UiData;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// View model of one battle action: its names, its kind, whether the player has it, has learned
    /// it and has mastered it, its cooldown, and its locker and property. The model is the BattleAction it
    /// shows, or null for an action listed from the definitions.
    /// </summary>
    public class BattleActionContext : Context, IModelReference
    {
        /// <summary>
        /// These are public so bindings can reach the sub-contexts; the Locker and Property
        /// accessors only read and write their Value.
        /// </summary>
        public readonly VariableContext<LockerContext> LockerEzVariableContext = new VariableContext<LockerContext>();
        public readonly VariableContext<PropertyContext> PropertyEzVariableContext = new VariableContext<PropertyContext>();

        private readonly Property<string> _privateNameProperty = new Property<string>();
        private readonly Property<string> _privateDescriptionProperty = new Property<string>();
        private readonly Property<string> _privateTypeStringProperty = new Property<string>();
        /// <summary>
        /// IsUnlocked, IsLearned and Mastered are separate flags; nothing here ties one to another,
        /// so whoever fills the context sets each one.
        /// </summary>
        private readonly Property<bool> _privateIsUnlockedProperty = new Property<bool>();
        private readonly Property<bool> _privateIsLearnedProperty = new Property<bool>();
        private readonly Property<bool> _privateMasteredProperty = new Property<bool>();
        private readonly Property<bool> _privateIsStyleInProgressProperty = new Property<bool>();
        private readonly Property<float> _privateCooldownProperty = new Property<float>();

        /// <summary>
        /// The model defaults to null, and its private setter keeps it fixed after construction, so
        /// a context built from the definitions alone never gains a BattleAction.
        /// </summary>
        public BattleActionContext(object model = null)
        {
            Model = model;
        }

        public object Model { get; private set; }

        /// <summary>
        /// Unlike the values below, Type is not backed by a Property; TypeString is the bound text
        /// for it and must be set separately, as CopyValuesFrom does.
        /// </summary>
        public BattleActionType Type { get; set; }

        public LockerContext Locker
        {
            get { return LockerEzVariableContext.Value; }
            set { LockerEzVariableContext.Value = value; }
        }

        public PropertyContext Property
        {
            get { return PropertyEzVariableContext.Value; }
            set { PropertyEzVariableContext.Value = value; }
        }

        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }

        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }

        public Property<string> DescriptionProperty
        {
            get { return _privateDescriptionProperty; }
        }

        public string Description
        {
            get { return DescriptionProperty.GetValue(); }
            set { DescriptionProperty.SetValue(value); }
        }

        public Property<string> TypeStringProperty
        {
            get { return _privateTypeStringProperty; }
        }

        public string TypeString
        {
            get { return TypeStringProperty.GetValue(); }
            set { TypeStringProperty.SetValue(value); }
        }

        public Property<bool> IsUnlockedProperty
        {
            get { return _privateIsUnlockedProperty; }
        }

        public bool IsUnlocked
        {
            get { return IsUnlockedProperty.GetValue(); }
            set { IsUnlockedProperty.SetValue(value); }
        }

        public Property<bool> IsLearnedProperty
        {
            get { return _privateIsLearnedProperty; }
        }

        public bool IsLearned
        {
            get { return IsLearnedProperty.GetValue(); }
            set { IsLearnedProperty.SetValue(value); }
        }

        public Property<bool> MasteredProperty
        {
            get { return _privateMasteredProperty; }
        }

        public bool Mastered
        {
            get { return MasteredProperty.GetValue(); }
            set { MasteredProperty.SetValue(value); }
        }

        public Property<bool> IsStyleInProgressProperty
        {
            get { return _privateIsStyleInProgressProperty; }
        }

        public bool IsStyleInProgress
        {
            get { return IsStyleInProgressProperty.GetValue(); }
            set { IsStyleInProgressProperty.SetValue(value); }
        }

        /// <summary>How much of the action's cooldown is left, from 1 (just used) to 0 (ready).</summary>
        public Property<float> CooldownProperty
        {
            get { return _privateCooldownProperty; }
        }

        public float Cooldown
        {
            get { return CooldownProperty.GetValue(); }
            set { CooldownProperty.SetValue(value); }
        }

        /// <summary>Takes over what another context shows of its action.</summary>
        public void CopyValuesFrom(BattleActionContext other)
        {
            // Type is copied along with TypeString so that Train on this context starts the same
            // lesson as on the other.
            Type = other.Type;
            TypeString = other.TypeString;
            Name = other.Name;
            Description = other.Description;
            IsUnlocked = other.IsUnlocked;
            IsLearned = other.IsLearned;
            Mastered = other.Mastered;
            // Cooldown, Locker, Property and Model are not copied, so the target keeps its own
            // cooldown state, sub-contexts and model.
            IsStyleInProgress = other.IsStyleInProgress;
        }

        /// <summary>
        /// Starts the lesson of this action; an action without a lesson gets the mediator's "no
        /// tutorial" message.
        /// </summary>
        public void Train()
        {
            // The mediator is resolved from the container on each call, so the context needs no
            // injection of its own; the level id comes from Type alone, so Type must be set before
            // Train is called.
            ContainerHolder.Container.Resolve<GameBBMediator>().StartMoveTutorial(ActionTutorialNotificationController.TutorialLevelId(Type));
        }
    }
}
