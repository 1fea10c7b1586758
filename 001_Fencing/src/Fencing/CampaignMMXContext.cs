/*
 * Holds bindable state for the tiered campaign event screen: the tiers, the selected tier index
 * and event, animation and refresh flags, a PvP locker, relative tier experience and the arrow
 * visibility flags. Each value sits in a private bound Property or VariableContext. It is exposed
 * as both the raw binding object and a typed accessor, so screen code writes values and bound
 * views read the same storage. Nothing here derives one value from another, so whoever sets
 * related values, such as the selected event and its has-selected flag, must keep them in step.
 */
using System;
using UiData;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Serializable, so Unity can store instances inside a serialized field, each pairing a
    /// background id with a prefab.
    /// </summary>
    [Serializable]
    public class CampaignMMXCityToPrefab
    {
        public string BackgroundId;
        public GameObject Prefab;
    }
    public class CampaignMMXContext : Context, IModelReference
    {
        /// <summary>
        /// Tiers is bound with BindCollection, while the other contexts mark their collections
        /// BindProperty.
        /// </summary>
        [BindCollection] private readonly Collection<CampaignMMXTier> _privateTiers = new Collection<CampaignMMXTier>();
        [BindProperty] private readonly Property<int> _privateAIStateProperty = new Property<int>();
        [BindProperty] private readonly Property<bool> _privateIsInAnimProperty = new Property<bool>();
        [BindProperty] private readonly Property<bool> _privateFirstEnterEventsAnimProperty = new Property<bool>();
        [BindProperty] private readonly Property<string> _privateDefaultCityNameProperty = new Property<string>();
        [BindProperty] private readonly Property<bool> _privateRefreshAvailableProperty = new Property<bool>();
        /// <summary>
        /// The PvP locker starts null until assigned.
        /// </summary>
        [BindEzVariable]
        public readonly VariableContext<LockerContext> PvpLockerEzVariableContext = new VariableContext<LockerContext>(null);

        [BindProperty] private readonly Property<int> _privateSelectedTierIndexProperty = new Property<int>();

        /// <summary>
        /// The selected event starts null, and HasSelectedEvent is not updated when it changes.
        /// </summary>
        [BindEzVariable]
        public readonly VariableContext<CampaignMMXEventContext> SelectedEventEzVariableContext =
            new VariableContext<CampaignMMXEventContext>(null);

        [BindProperty] private readonly Property<bool> _privateHasSelectedEventProperty = new Property<bool>();
        [BindProperty] private readonly Property<bool> _privateIsPvpVisitedProperty = new Property<bool>();
        
        /// <summary>
        /// Relative tier experience is stored as given; no range is enforced here.
        /// </summary>
        [BindProperty] private readonly Property<int> _privateRelativeTierExpProperty = new Property<int>();
        /// <summary>
        /// The arrow flags are independent booleans and are not computed from SelectedTierIndex or
        /// the tier count.
        /// </summary>
        [BindProperty] private readonly Property<bool> _privateShowRightTierArrowProperty = new Property<bool>(); 
        [BindProperty] private readonly Property<bool> _privateShowLeftTierArrowProperty = new Property<bool>(); 
        
        /// <summary>
        /// Model is fixed at construction and can only be read afterwards.
        /// </summary>
        public CampaignMMXContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Collection<CampaignMMXTier> Tiers => _privateTiers;

        public Property<int> AIStateProperty => _privateAIStateProperty;

        /// <summary>
        /// AIState is a plain int that this class neither reads nor interprets.
        /// </summary>
        public int AIState
        {
            get => AIStateProperty.GetValue();
            set => AIStateProperty.SetValue(value);
        }

        public Property<bool> IsInAnimProperty => _privateIsInAnimProperty;

        /// <summary>
        /// IsInAnim and FirstEnterEventsAnim are plain flags; this class never toggles them.
        /// </summary>
        public bool IsInAnim
        {
            get => IsInAnimProperty.GetValue();
            set => IsInAnimProperty.SetValue(value);
        }

        public Property<bool> FirstEnterEventsAnimProperty => _privateFirstEnterEventsAnimProperty;

        public bool FirstEnterEventsAnim
        {
            get => FirstEnterEventsAnimProperty.GetValue();
            set => FirstEnterEventsAnimProperty.SetValue(value);
        }

        public Property<string> DefaultCityNameProperty => _privateDefaultCityNameProperty;

        public string DefaultCityName
        {
            get => DefaultCityNameProperty.GetValue();
            set => DefaultCityNameProperty.SetValue(value);
        }

        public Property<bool> RefreshAvailableProperty => _privateRefreshAvailableProperty;

        /// <summary>
        /// RefreshAvailable is only stored, and nothing here reacts to it.
        /// </summary>
        public bool RefreshAvailable
        {
            get => RefreshAvailableProperty.GetValue();
            set => RefreshAvailableProperty.SetValue(value);
        }

        public LockerContext PvpLocker
        {
            get => PvpLockerEzVariableContext.Value;
            set => PvpLockerEzVariableContext.Value = value;
        }

        public Property<int> SelectedTierIndexProperty => _privateSelectedTierIndexProperty;

        /// <summary>
        /// SelectedTierIndex is not bounds-checked against Tiers.
        /// </summary>
        public int SelectedTierIndex
        {
            get => SelectedTierIndexProperty.GetValue();
            set => SelectedTierIndexProperty.SetValue(value);
        }

        public CampaignMMXEventContext SelectedEvent
        {
            get => SelectedEventEzVariableContext.Value;
            set => SelectedEventEzVariableContext.Value = value;
        }

        public Property<bool> HasSelectedEventProperty => _privateHasSelectedEventProperty;

        public bool HasSelectedEvent
        {
            get => HasSelectedEventProperty.GetValue();
            set => HasSelectedEventProperty.SetValue(value);
        }

        public Property<bool> IsPvpVisitedProperty => _privateIsPvpVisitedProperty;

        public bool IsPvpVisited
        {
            get => IsPvpVisitedProperty.GetValue();
            set => IsPvpVisitedProperty.SetValue(value);
        }

        public Property<int> RelativeTierExpProperty => _privateRelativeTierExpProperty;

        public int RelativeTierExp
        {
            get => RelativeTierExpProperty.GetValue();
            set => RelativeTierExpProperty.SetValue(value);
        }

        public Property<bool> ShowRightTierArrowProperty => _privateShowRightTierArrowProperty;

        public bool ShowRightTierArrow
        {
            get => ShowRightTierArrowProperty.GetValue();
            set => ShowRightTierArrowProperty.SetValue(value);
        }

        public Property<bool> ShowLeftTierArrowProperty => _privateShowLeftTierArrowProperty;

        public bool ShowLeftTierArrow
        {
            get => ShowLeftTierArrowProperty.GetValue();
            set => ShowLeftTierArrowProperty.SetValue(value);
        }
    }
}
