/*
 * Holds bindable view models for a repertoire screen built on UiData. RepertuarContext carries
 * screen-wide state for a player and an opponent, and RepertuarSlot carries one slot's icon, flags
 * and action lists. Each value lives in a readonly UiData.Property and is exposed twice: as the
 * Property object for bindings, and as a plain getter and setter that go through GetValue and
 * SetValue. Lists are readonly UiData.Collection fields with no setter, so callers change their
 * contents rather than replace them. The only behavior is RepertuarSlot.OnClick, which toggles the
 * slot's selection.
 */
namespace Fencing
{
    #region ViewModel
    /// <summary>
    /// Screen-level context; it also exposes an arbitrary model object through IModelReference.
    /// </summary>
    public class RepertuarContext : UiData.Context, UiData.IModelReference
    {
        public RepertuarContext(object model)
        {
            // The model is set only here, because the setter is private, so it stays the same for
            // the context's lifetime.
            Model = model;
        }

        public object Model
        {
            get; private set;
        }

        #region IsDescriptionVisible

        /// <summary>
        /// Each region below follows one pattern: a readonly Property field, a getter that returns
        /// that same instance, and a plain accessor that forwards to it.
        /// </summary>
        private readonly UiData.Property<bool> _privateIsDescriptionVisibleProperty = new UiData.Property<bool>(false);

        public UiData.Property<bool> IsDescriptionVisibleProperty
        {
            get
            {
                return _privateIsDescriptionVisibleProperty;
            }
        }

        /// <summary>
        /// Reads and writes go through IsDescriptionVisibleProperty, so a change made here lands in
        /// the same Property instance that bindings use.
        /// </summary>
        public bool IsDescriptionVisible
        {
            get
            {
                return IsDescriptionVisibleProperty.GetValue();
            }

            set
            {
                IsDescriptionVisibleProperty.SetValue(value);
            }
        }
        #endregion
        #region TrainingInProgress

        private readonly UiData.Property<bool> _privateTrainingInProgressProperty = new UiData.Property<bool>(false);

        public UiData.Property<bool> TrainingInProgressProperty
        {
            get
            {
                return _privateTrainingInProgressProperty;
            }
        }

        /// <summary>
        /// A plain flag; nothing in this class sets it or ties it to SecondsRemaining.
        /// </summary>
        public bool TrainingInProgress
        {
            get
            {
                return TrainingInProgressProperty.GetValue();
            }

            set
            {
                TrainingInProgressProperty.SetValue(value);
            }
        }
        #endregion

        #region Slots

        /// <summary>
        /// Player-side slots; the instance is fixed for the context's lifetime, so bindings
        /// attached to it are not left pointing at a replaced list.
        /// </summary>
        private readonly UiData.Collection<RepertuarSlot> _privateSlots = new UiData.Collection<RepertuarSlot>(false);

        public UiData.Collection<RepertuarSlot> Slots
        {
            get
            {
                return _privateSlots;
            }
        }
        #endregion
        #region OpponentSlots

        /// <summary>
        /// Opponent-side counterpart of Slots, held as a separate collection so that each side is
        /// filled on its own.
        /// </summary>
        private readonly UiData.Collection<RepertuarSlot> _privateOpponentSlots = new UiData.Collection<RepertuarSlot>(false);

        public UiData.Collection<RepertuarSlot> OpponentSlots
        {
            get
            {
                return _privateOpponentSlots;
            }
        }
        #endregion
        #region PlayerName

        private readonly UiData.Property<string> _privatePlayerNameProperty = new UiData.Property<string>(false);

        public UiData.Property<string> PlayerNameProperty
        {
            get
            {
                return _privatePlayerNameProperty;
            }
        }

        /// <summary>
        /// Forwards to PlayerNameProperty; nothing here trims, checks or limits the value.
        /// </summary>
        public string PlayerName
        {
            get
            {
                return PlayerNameProperty.GetValue();
            }

            set
            {
                PlayerNameProperty.SetValue(value);
            }
        }
        #endregion
        #region OpponentName

        private readonly UiData.Property<string> _privateOpponentNameProperty = new UiData.Property<string>(false);

        public UiData.Property<string> OpponentNameProperty
        {
            get
            {
                return _privateOpponentNameProperty;
            }
        }

        /// <summary>
        /// Counterpart of PlayerName for the opponent, stored in its own Property.
        /// </summary>
        public string OpponentName
        {
            get
            {
                return OpponentNameProperty.GetValue();
            }

            set
            {
                OpponentNameProperty.SetValue(value);
            }
        }
        #endregion
        #region PlayerExperience

        private readonly UiData.Property<int> _privatePlayerExperienceProperty = new UiData.Property<int>(false);

        public UiData.Property<int> PlayerExperienceProperty
        {
            get
            {
                return _privatePlayerExperienceProperty;
            }
        }

        /// <summary>
        /// Stored as an int with no range check, so any value, negative included, is kept as given.
        /// </summary>
        public int PlayerExperience
        {
            get
            {
                return PlayerExperienceProperty.GetValue();
            }

            set
            {
                PlayerExperienceProperty.SetValue(value);
            }
        }
        #endregion
        #region OpponentExperience

        private readonly UiData.Property<int> _privateOpponentExperienceProperty = new UiData.Property<int>(false);

        public UiData.Property<int> OpponentExperienceProperty
        {
            get
            {
                return _privateOpponentExperienceProperty;
            }
        }

        /// <summary>
        /// Opponent counterpart of PlayerExperience, with the same absence of range checks.
        /// </summary>
        public int OpponentExperience
        {
            get
            {
                return OpponentExperienceProperty.GetValue();
            }

            set
            {
                OpponentExperienceProperty.SetValue(value);
            }
        }
        #endregion
        #region Loading

        private readonly UiData.Property<bool> _privateLoadingProperty = new UiData.Property<bool>(false);

        public UiData.Property<bool> LoadingProperty
        {
            get
            {
                return _privateLoadingProperty;
            }
        }

        /// <summary>
        /// A flag with no logic attached in this class; whoever sets it must also clear it.
        /// </summary>
        public bool Loading
        {
            get
            {
                return LoadingProperty.GetValue();
            }

            set
            {
                LoadingProperty.SetValue(value);
            }
        }
        #endregion
        #region ActionsVisible

        private readonly UiData.Property<bool> _privateActionsVisibleProperty = new UiData.Property<bool>(false);

        public UiData.Property<bool> ActionsVisibleProperty
        {
            get
            {
                return _privateActionsVisibleProperty;
            }
        }

        /// <summary>
        /// Forwards to ActionsVisibleProperty; it is independent of the Slots contents.
        /// </summary>
        public bool ActionsVisible
        {
            get
            {
                return ActionsVisibleProperty.GetValue();
            }

            set
            {
                ActionsVisibleProperty.SetValue(value);
            }
        }
        #endregion
        #region SecondsRemaining

        private readonly UiData.Property<int> _privateSecondsRemainingProperty = new UiData.Property<int>(false);

        public UiData.Property<int> SecondsRemainingProperty
        {
            get
            {
                return _privateSecondsRemainingProperty;
            }
        }

        /// <summary>
        /// Whole seconds as an int; this class never counts it down.
        /// </summary>
        public int SecondsRemaining
        {
            get
            {
                return SecondsRemainingProperty.GetValue();
            }

            set
            {
                SecondsRemainingProperty.SetValue(value);
            }
        }
        #endregion

        #region SecondsRemainingRelative

        private readonly UiData.Property<float> _privateSecondsRemainingRelativeProperty = new UiData.Property<float>(false);

        public UiData.Property<float> SecondsRemainingRelativeProperty
        {
            get
            {
                return _privateSecondsRemainingRelativeProperty;
            }
        }

        /// <summary>
        /// Float companion of SecondsRemaining; the two values are never derived from each other
        /// here, so whoever sets them must keep them consistent.
        /// </summary>
        public float SecondsRemainingRelative
        {
            get
            {
                return SecondsRemainingRelativeProperty.GetValue();
            }

            set
            {
                SecondsRemainingRelativeProperty.SetValue(value);
            }
        }
        #endregion
    }
    #endregion
    #region ViewModel
    /// <summary>
    /// View model for one slot; unlike RepertuarContext it carries no model reference.
    /// </summary>
    public class RepertuarSlot : UiData.Context
    {
        #region Icon
        
        private readonly UiData.Property<string> _privateIconProperty = new UiData.Property<string>(false);

        public UiData.Property<string> IconProperty
        {
            get
            {
                return _privateIconProperty;
            }
        }

        /// <summary>
        /// Forwards to IconProperty; the string is stored as given, with no lookup or check.
        /// </summary>
        public string Icon
        {
            get
            {
                return IconProperty.GetValue();
            }

            set
            {
                IconProperty.SetValue(value);
            }
        }
        #endregion
        #region IsNew
        
        private readonly UiData.Property<bool> _privateIsNewProperty = new UiData.Property<bool>(false);

        public UiData.Property<bool> IsNewProperty
        {
            get
            {
                return _privateIsNewProperty;
            }
        }

        /// <summary>
        /// A flag that the slot neither sets nor clears itself.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return IsNewProperty.GetValue();
            }

            set
            {
                IsNewProperty.SetValue(value);
            }
        }
        #endregion
        #region Actions
        
        /// <summary>
        /// Nothing here moves items between Actions and InactiveActions or checks them for
        /// duplicates, so keeping the two lists apart is up to the caller.
        /// </summary>
        private readonly UiData.Collection<BattleActionContext> _privateActions = new UiData.Collection<BattleActionContext>(false);

        public UiData.Collection<BattleActionContext> Actions
        {
            get
            {
                return _privateActions;
            }
        }
        #endregion
        #region InactiveActions
        
        private readonly UiData.Collection<BattleActionContext> _privateInactiveActions = new UiData.Collection<BattleActionContext>(false);

        public UiData.Collection<BattleActionContext> InactiveActions
        {
            get
            {
                return _privateInactiveActions;
            }
        }
        #endregion
        #region SelectionActive
        
        private readonly UiData.Property<bool> _privateSelectionActiveProperty = new UiData.Property<bool>(false);

        public UiData.Property<bool> SelectionActiveProperty
        {
            get
            {
                return _privateSelectionActiveProperty;
            }
        }

        /// <summary>
        /// Changed by OnClick as well as by any caller that assigns it directly.
        /// </summary>
        public bool SelectionActive
        {
            get
            {
                return SelectionActiveProperty.GetValue();
            }

            set
            {
                SelectionActiveProperty.SetValue(value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Toggles SelectionActive through its setter, so true becomes false and false becomes
        /// true; other slots are left untouched, so several can be selected at once.
        /// </summary>
        [BindableMethod]
        public void OnClick()
        {
            SelectionActive = !SelectionActive;
        }
        #endregion
    }
    #endregion
}
