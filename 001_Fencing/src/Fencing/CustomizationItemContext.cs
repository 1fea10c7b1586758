/*
 * Holds the display state of one customization entry as UiData Property, Collection and
 * VariableContext members, alongside an untyped model object fixed at construction. Each scalar
 * value lives in a Property<T> that is created once per instance. The public XxxProperty getter
 * hands out that Property object itself, while the plain Xxx property reads and writes through its
 * GetValue and SetValue, so both paths see the same stored value. Reference-valued children
 * (Locker, Property, SetRevenue) sit in VariableContext holders that start at null, and Colors
 * nests further items of this same type.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// Implements IModelReference through the Model property. The constructor assigns nothing else,
    /// so every other member keeps its initial state until a caller fills it in after construction.
    /// </summary>
    public class CustomizationItemContext : Context, IModelReference
    {
        /// <summary>
        /// The model is stored as given, with no null check or type test; code that needs a
        /// concrete type must cast Model itself.
        /// </summary>
        public CustomizationItemContext (object model)
        {
            Model = model;
        }

        /// <summary>
        /// The private setter means only code inside this class can assign Model, and only the
        /// constructor does so, so it stays the object passed at creation.
        /// </summary>
        public object Model { get; private set;}
        /// <summary>
        /// Each backing Property is built with the same false argument as a field initializer, so
        /// every item instance gets its own property objects and no two items share one.
        /// </summary>
        private readonly Property<string> _privateNameProperty = new Property<string>(false);
        /// <summary>
        /// Returns the Property object rather than its value, so code that needs the holder itself
        /// gets the same instance that Name reads and writes.
        /// </summary>
        public Property<string> NameProperty 
        {
			get 
			{
			    return _privateNameProperty;
			}
        }
        /// <summary>
        /// Name is a pass-through: the getter calls GetValue and the setter calls SetValue on
        /// NameProperty, so anything Property&lt;string&gt; does on a set also happens for
        /// assignments made here. The scalar pairs below all follow this shape.
        /// </summary>
        public string Name {
			get 
			{
				return NameProperty.GetValue();
			}
			set 
			{
				NameProperty.SetValue(value);
			}
        }
        private readonly Property<string> _privateIdProperty = new Property<string>(false);
        public Property<string> IdProperty 
        {
			get 
			{
			    return _privateIdProperty;
			}
        }
        public string Id {
			get 
			{
				return IdProperty.GetValue();
			}
			set 
			{
				IdProperty.SetValue(value);
			}
        }
        private readonly Property<string> _privateIconProperty = new Property<string>(false);
        public Property<string> IconProperty 
        {
			get 
			{
			    return _privateIconProperty;
			}
        }
        public string Icon {
			get 
			{
				return IconProperty.GetValue();
			}
			set 
			{
				IconProperty.SetValue(value);
			}
        }
        /// <summary>
        /// GroupId is kept as an int, while Id and ModelId are strings; nothing in this class links
        /// a group number to either of them.
        /// </summary>
        private readonly Property<int> _privateGroupIdProperty = new Property<int>(false);
        public Property<int> GroupIdProperty 
        {
			get 
			{
			    return _privateGroupIdProperty;
			}
        }
        public int GroupId {
			get 
			{
				return GroupIdProperty.GetValue();
			}
			set 
			{
				GroupIdProperty.SetValue(value);
			}
        }
        private readonly Property<bool> _privateEquippedProperty = new Property<bool>(false);
        public Property<bool> EquippedProperty 
        {
			get 
			{
			    return _privateEquippedProperty;
			}
		}
        public bool Equipped {
			get 
			{
				return EquippedProperty.GetValue();
			}
			set 
			{
				EquippedProperty.SetValue(value);
			}
		}
        private readonly Property<string> _privateDescriptionProperty = new Property<string>(false);
        public Property<string> DescriptionProperty
        {
			get 
			{
			    return _privateDescriptionProperty;
			}
        }
        public string Description {
			get 
			{
				return DescriptionProperty.GetValue();
			}
			set 
			{
				DescriptionProperty.SetValue(value);
			}
        }
        private readonly Property<bool> _privateSelectionBlockedProperty = new Property<bool>(false);
        public Property<bool> SelectionBlockedProperty 
        {
			get 
			{
			    return _privateSelectionBlockedProperty;
			}
        }
        public bool SelectionBlocked {
			get 
			{
				return SelectionBlockedProperty.GetValue();
			}
			set 
			{
				SelectionBlockedProperty.SetValue(value);
			}
        }
        private readonly Property<bool> _privateColorableProperty = new Property<bool>(false);
        public Property<bool> ColorableProperty 
        {
			get 
			{
			    return _privateColorableProperty;
			}
        }
        public bool Colorable {
			get 
			{
				return ColorableProperty.GetValue();
			}
			set 
			{
				ColorableProperty.SetValue(value);
			}
        }
        /// <summary>
        /// Colors holds items of this same class, so each colour variant is a full
        /// CustomizationItemContext with its own Model and properties. The collection is created
        /// once and has no setter, so callers change its contents and never replace it.
        /// </summary>
        private readonly Collection<CustomizationItemContext> _privateColors = new Collection<CustomizationItemContext>(false);
        public Collection<CustomizationItemContext> Colors
        {
			get 
			{
			    return _privateColors;
			}
        }
        /// <summary>
        /// The holder is a public readonly field, so callers can reach the VariableContext directly
        /// while Locker reads and writes its Value. It starts with null, so Locker is null until
        /// something assigns it.
        /// </summary>
        public readonly VariableContext<LockerContext> LockerEzVariableContext = new VariableContext<LockerContext>(null);
        public LockerContext Locker 
        {
			get 
			{
				return LockerEzVariableContext.Value;
			}
			set 
			{
				LockerEzVariableContext.Value = value;
			}
		}
        /// <summary>
        /// This member shares the name Property with the generic Property&lt;T&gt; type used for
        /// the fields. The field declarations always give type arguments, which keeps them apart
        /// from this member.
        /// </summary>
        public readonly VariableContext<PropertyContext> PropertyEzVariableContext = new VariableContext<PropertyContext>(null);
        public PropertyContext Property 
        {
			get 
			{
				return PropertyEzVariableContext.Value;
			}
			set 
			{
				PropertyEzVariableContext.Value = value;
			}
        }
        /// <summary>
        /// The six float bonus values from here on are stored exactly as set. Nothing in this class
        /// scales, clamps or sums them, so their range and units depend entirely on the code that
        /// assigns them.
        /// </summary>
        private readonly Property<float> _privateRevenueSetBonusProperty = new Property<float>(false);
        public Property<float> RevenueSetBonusProperty 
        {
			get 
			{
			    return _privateRevenueSetBonusProperty;
			}
        }
        public float RevenueSetBonus {
			get 
			{
				return RevenueSetBonusProperty.GetValue();
			}
			set 
			{
				RevenueSetBonusProperty.SetValue(value);
			}
        }
        private readonly Property<float> _privateFocusSpeedBonusProperty = new Property<float>(false);
        public Property<float> FocusSpeedBonusProperty 
        {
			get 
			{
			    return _privateFocusSpeedBonusProperty;
			}
        }
        public float FocusSpeedBonus {
			get 
			{
				return FocusSpeedBonusProperty.GetValue();
			}
			set 
			{
				FocusSpeedBonusProperty.SetValue(value);
			}
        }
        private readonly Property<float> _privateFocusThresholdBonusProperty = new Property<float>(false);
        public Property<float> FocusThresholdBonusProperty 
        {
			get 
			{
			    return _privateFocusThresholdBonusProperty;
			}
        }
        public float FocusThresholdBonus {
			get 
			{
				return FocusThresholdBonusProperty.GetValue();
			}
			set 
			{
				FocusThresholdBonusProperty.SetValue(value);
			}
        }
        private readonly Property<float> _privateFocusRecoverySpeedBonusProperty = new Property<float>(false);
        public Property<float> FocusRecoverySpeedBonusProperty 
        {
			get 
			{
			    return _privateFocusRecoverySpeedBonusProperty;
			}
        }
        public float FocusRecoverySpeedBonus {
			get 
			{
				return FocusRecoverySpeedBonusProperty.GetValue();
			}
			set 
			{
				FocusRecoverySpeedBonusProperty.SetValue(value);
			}
        }
        private readonly Property<float> _privateFocusAmountBonusProperty = new Property<float>(false);
        public Property<float> FocusAmountBonusProperty 
        {
			get 
			{
			    return _privateFocusAmountBonusProperty;
			}
        }
        public float FocusAmountBonus {
			get 
			{
				return FocusAmountBonusProperty.GetValue();
			}
			set 
			{
				FocusAmountBonusProperty.SetValue(value);
			}
        }
        private readonly Property<float> _privateWeaponCritChanceBonusProperty = new Property<float>(false);
        public Property<float> WeaponCritChanceBonusProperty 
        {
			get 
			{
			    return _privateWeaponCritChanceBonusProperty;
			}
        }
        public float WeaponCritChanceBonus {
			get 
			{
				return WeaponCritChanceBonusProperty.GetValue();
			}
			set 
			{
				WeaponCritChanceBonusProperty.SetValue(value);
			}
        }
        private Property<float> _privateWeaponEvasionChanceBonusProperty = new Property<float>(false);
        public Property<float> WeaponEvasionChanceBonusProperty 
        {
			get 
			{
			    return _privateWeaponEvasionChanceBonusProperty;
			}
        }
        public float WeaponEvasionChanceBonus {
			get 
			{
				return WeaponEvasionChanceBonusProperty.GetValue();
			}
			set 
			{
				WeaponEvasionChanceBonusProperty.SetValue(value);
			}
        }
        /// <summary>
        /// Starts as null like the other VariableContext holders, so SetRevenue has no value until
        /// assigned.
        /// </summary>
        public readonly VariableContext<RevenueContext> SetRevenueEzVariableContext = new VariableContext<RevenueContext>(null);
        public RevenueContext SetRevenue 
        {
			get 
			{
				return SetRevenueEzVariableContext.Value;
			}
			set 
			{
				SetRevenueEzVariableContext.Value = value;
			}
		}
        /// <summary>
        /// SetRevenueAvailable is a separate stored flag. Assigning SetRevenue does not change it,
        /// and it does not change SetRevenue, so the code that fills the item must keep the two
        /// consistent.
        /// </summary>
        private readonly Property<bool> _privateSetRevenueAvailableProperty = new Property<bool>(false);
        public Property<bool> SetRevenueAvailableProperty 
        {
			get 
			{
			    return _privateSetRevenueAvailableProperty;
			}
        }
        public bool SetRevenueAvailable {
			get 
			{
				return SetRevenueAvailableProperty.GetValue();
			}
			set 
			{
				SetRevenueAvailableProperty.SetValue(value);
			}
        }
        private readonly Property<bool> _privateIsSpottedProperty = new Property<bool>(false);
        public Property<bool> IsSpottedProperty 
        {
			get 
			{
			    return _privateIsSpottedProperty;
			}
        }
        public bool IsSpotted {
			get 
			{
				return IsSpottedProperty.GetValue();
			}
			set 
			{
				IsSpottedProperty.SetValue(value);
			}
        }
        /// <summary>
        /// ModelId is an independent string property. It is neither derived from nor checked
        /// against the Model object passed to the constructor.
        /// </summary>
        private readonly Property<string> _privateModelIdProperty = new Property<string>(false);
        public Property<string> ModelIdProperty 
        {
			get 
			{
			    return _privateModelIdProperty;
			}
        }
        public string ModelId {
			get 
			{
				return ModelIdProperty.GetValue();
			}
			set 
			{
				ModelIdProperty.SetValue(value);
			}
        }
        private readonly Property<string> _privateColorProperty = new Property<string>(false);
        public Property<string> ColorProperty 
        {
			get 
			{
			    return _privateColorProperty;
			}
        }
        public string Color {
			get 
			{
				return ColorProperty.GetValue();
			}
			set 
			{
				ColorProperty.SetValue(value);
			}
        }
        private readonly Property<string> _privatePerkNameProperty = new Property<string>(false);
        public Property<string> PerkNameProperty 
        {
			get 
			{
			    return _privatePerkNameProperty;
			}
        }
        public string PerkName {
			get 
			{
				return PerkNameProperty.GetValue();
			}
			set 
			{
				PerkNameProperty.SetValue(value);
			}
        }
        private readonly Property<string> _privatePerkDescriptionProperty = new Property<string>(false);
        public Property<string> PerkDescriptionProperty
        {
			get 
			{
			    return _privatePerkDescriptionProperty;
			}
        }
        public string PerkDescription {
			get 
			{
				return PerkDescriptionProperty.GetValue();
			}
			set 
			{
				PerkDescriptionProperty.SetValue(value);
			}
        }
        /// <summary>
        /// HasPerk is not computed from PerkName or PerkDescription. An item can carry perk text
        /// while HasPerk is false, so whoever fills the item sets all three.
        /// </summary>
        private readonly Property<bool> _privateHasPerkProperty = new Property<bool>(false);
        public Property<bool> HasPerkProperty
        {
            get
            {
                return _privateHasPerkProperty;
            }
        }
        public bool HasPerk
        {
            get
            {
                return HasPerkProperty.GetValue();
            }
            set
            {
                HasPerkProperty.SetValue(value);
            }
        }
        /// <summary>
        /// IsDescShown is a stored flag with no link to Description here. Setting it does not load
        /// or clear the description text.
        /// </summary>
        private readonly Property<bool> _privateIsDescShownProperty = new Property<bool>(false);
        public Property<bool> IsDescShownProperty 
        {
			get 
			{
			    return _privateIsDescShownProperty;
			}
        }
        public bool IsDescShown {
			get 
			{
				return IsDescShownProperty.GetValue();
			}
			set 
			{
				IsDescShownProperty.SetValue(value);
			}
        }
        /// <summary>
        /// IsWeapon is stored independently of WeaponCritChanceBonus and WeaponEvasionChanceBonus.
        /// Nothing here resets those bonuses when IsWeapon is false.
        /// </summary>
        private readonly Property<bool> _privateIsWeaponProperty = new Property<bool>(false);
        public Property<bool> IsWeaponProperty 
        {
			get 
			{
			    return _privateIsWeaponProperty;
			}
        }
        public bool IsWeapon {
			get 
			{
				return IsWeaponProperty.GetValue();
			}
			set 
			{
				IsWeaponProperty.SetValue(value);
			}
        }
    }
}
