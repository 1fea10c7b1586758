/*
 * View model for the customization screen. It stores bindable values, each held in a UiData
 * Property<T>, plus a collection of slot contexts. Each value is exposed twice: as the Property
 * object for the binding layer, and as a typed accessor that calls GetValue and SetValue on that
 * same object, so code and bindings share one stored value. The focus and weapon stats each follow
 * one pattern: a float base value, an int equipped value and a string color. Model returns the
 * CustomizationScreen passed to the constructor, as IModelReference requires.
 */
using System;
using System.Linq.Expressions;
using UiData;
using UiData.TypeConverters;

namespace Fencing
{
    /// <summary>
    /// Holds no logic: nothing here derives one value from another, so colors, flags and counts
    /// must all be set from outside.
    /// </summary>
    public class CustomizationContext : Context, IModelReference
    {
        /// <summary>
        /// The owning screen, handed back untyped by Model.
        /// </summary>
        private CustomizationScreen _model;
        /// <summary>
        /// Readonly, so the collection a view binds to is never replaced; callers change its
        /// contents instead.
        /// </summary>
        private readonly Collection<CustomizationSlotContext> _privateSlots = new Collection<CustomizationSlotContext>(false);
        private readonly Property<Boolean> _privateZoomProperty = new Property<Boolean>(false);
        private readonly Property<Boolean> _privateLoadingProperty = new Property<Boolean>(false);
        /// <summary>
        /// Revenue set bonus state: a float amount and three separate flags. Nothing here keeps
        /// them consistent; RevenueSetBonusIsAvailable and RevenueSetBonusAlreadyReceived can both
        /// be true at once.
        /// </summary>
        private readonly Property<float> _privateRevenueSetBonusProperty = new Property<float>(false);
        private readonly Property<Boolean> _privateRevenueSetBonusIsAvailableProperty = new Property<Boolean>(false);
        private readonly Property<Boolean> _privateRevenueSetBonusAlreadyReceivedProperty = new Property<Boolean>(false);
        private readonly Property<Boolean> _privateRevenueOnDefaultItemProperty = new Property<Boolean>(false);
        /// <summary>
        /// Focus stats: Base is stored as float and Equipped as int, so a fractional equipped value
        /// must be converted by the caller before it is assigned.
        /// </summary>
        private readonly Property<float> _privateFocusRecoverySpeedBaseProperty = new Property<float>(false);
        private readonly Property<float> _privateFocusAmountBaseProperty = new Property<float>(false);
        private readonly Property<int> _privateFocusRecoverySpeedEquippedProperty = new Property<int>(false);
        private readonly Property<int> _privateFocusAmountEquippedProperty = new Property<int>(false);
        /// <summary>
        /// Colors are plain strings; this class does not check their format.
        /// </summary>
        private readonly Property<String> _privateFocusRecoverySpeedColorProperty = new Property<String>(false);
        private readonly Property<String> _privateFocusAmountColorProperty = new Property<String>(false);
        /// <summary>
        /// Weapon crit and evasion use the same base, equipped and color pattern; these two fields
        /// are not readonly, but no code in this class reassigns them.
        /// </summary>
        private Property<float> _privateWeaponCritChanceBaseProperty = new Property<float>(false);
        private Property<float> _privateWeaponEvasionChanceBaseProperty = new Property<float>(false);
        private readonly Property<int> _privateWeaponCritChanceEquippedProperty = new Property<int>(false);
        private readonly Property<int> _privateWeaponEvasionChanceEquippedProperty = new Property<int>(false);
        private readonly Property<String> _privateWeaponCritChanceColorProperty = new Property<String>(false);
        private readonly Property<String> _privateWeaponEvasionChanceColorProperty = new Property<String>(false);
        /// <summary>
        /// Display flags and text: ItemsToGetSetBonus is a string, so any count must be formatted
        /// before it is set.
        /// </summary>
        private readonly Property<Boolean> _privateIsBasicStatsShownProperty = new Property<Boolean>(false);
        private readonly Property<String> _privateItemsToGetSetBonusProperty = new Property<String>(false);
        private readonly Property<Boolean> _privateIsWeaponSlotProperty = new Property<Boolean>(false);
        
        /// <summary>
        /// Only stores the screen; each property holds whatever Property&lt;T&gt; starts with until
        /// its first SetValue.
        /// </summary>
        public CustomizationContext(CustomizationScreen model) {
            _model = model;
        }
        
        /// <summary>
        /// Returns object, so callers cast it back to CustomizationScreen.
        /// </summary>
        public object Model    {
            get {
                return _model;
            }
        }
        
        /// <summary>
        /// Get-only, returning the same Collection instance for the whole lifetime of the context.
        /// </summary>
        public Collection<CustomizationSlotContext> Slots    {
            get {
                return _privateSlots;
            }
        }
        /// <summary>
        /// The Property object itself is what the binding layer uses; the Zoom accessor below wraps
        /// this same instance.
        /// </summary>
        public Property<Boolean> ZoomProperty    {
            get {
                return _privateZoomProperty;
            }
        }
        /// <summary>
        /// The accessor pattern in use: Zoom = true calls ZoomProperty.SetValue(true), and a later
        /// read of Zoom or ZoomProperty.GetValue() returns that value.
        /// </summary>
        public Boolean Zoom
        {
            get
            {
                return ZoomProperty.GetValue();
            }
            set
            {
                ZoomProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Same pattern as Zoom, for the loading flag.
        /// </summary>
        public Property<Boolean> LoadingProperty    {
            get {
                return _privateLoadingProperty;
            }
        }
        public Boolean Loading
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

        /// <summary>
        /// A float, so a fractional bonus is stored as given, without rounding.
        /// </summary>
        public Property<float> RevenueSetBonusProperty    {
            get {
                return _privateRevenueSetBonusProperty;
            }
        }
        public float RevenueSetBonus
        {
            get
            {
                return RevenueSetBonusProperty.GetValue();
            }
            set
            {
                RevenueSetBonusProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Set independently of RevenueSetBonus; a zero bonus does not clear this flag.
        /// </summary>
        public Property<Boolean> RevenueSetBonusIsAvailableProperty    {
            get {
                return _privateRevenueSetBonusIsAvailableProperty;
            }
        }
        public Boolean RevenueSetBonusIsAvailable
        {
            get
            {
                return RevenueSetBonusIsAvailableProperty.GetValue();
            }
            set
            {
                RevenueSetBonusIsAvailableProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Also set on its own; the class does not link it to RevenueSetBonusIsAvailable.
        /// </summary>
        public Property<Boolean> RevenueSetBonusAlreadyReceivedProperty    {
            get {
                return _privateRevenueSetBonusAlreadyReceivedProperty;
            }
        }
        public Boolean RevenueSetBonusAlreadyReceived
        {
            get
            {
                return RevenueSetBonusAlreadyReceivedProperty.GetValue();
            }
            set
            {
                RevenueSetBonusAlreadyReceivedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// A separate flag from the set-bonus ones, stored the same way.
        /// </summary>
        public Property<Boolean> RevenueOnDefaultItemProperty    {
            get {
                return _privateRevenueOnDefaultItemProperty;
            }
        }
        public Boolean RevenueOnDefaultItem
        {
            get
            {
                return RevenueOnDefaultItemProperty.GetValue();
            }
            set
            {
                RevenueOnDefaultItemProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The float half of the focus recovery speed pair; its int counterpart is
        /// FocusRecoverySpeedEquipped.
        /// </summary>
        public Property<float> FocusRecoverySpeedBaseProperty    {
            get {
                return _privateFocusRecoverySpeedBaseProperty;
            }
        }
        public float FocusRecoverySpeedBase
        {
            get
            {
                return FocusRecoverySpeedBaseProperty.GetValue();
            }
            set
            {
                FocusRecoverySpeedBaseProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The float base value for focus amount, read alongside FocusAmountEquipped and
        /// FocusAmountColor.
        /// </summary>
        public Property<float> FocusAmountBaseProperty    {
            get {
                return _privateFocusAmountBaseProperty;
            }
        }
        public float FocusAmountBase
        {
            get
            {
                return FocusAmountBaseProperty.GetValue();
            }
            set
            {
                FocusAmountBaseProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The int equipped value; assigning 3 stores 3, and
        /// FocusRecoverySpeedEquippedProperty.GetValue() then returns 3.
        /// </summary>
        public Property<int> FocusRecoverySpeedEquippedProperty    {
            get {
                return _privateFocusRecoverySpeedEquippedProperty;
            }
        }
        public int FocusRecoverySpeedEquipped
        {
            get
            {
                return FocusRecoverySpeedEquippedProperty.GetValue();
            }
            set
            {
                FocusRecoverySpeedEquippedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The equipped focus amount, stored as int.
        /// </summary>
        public Property<int> FocusAmountEquippedProperty    {
            get {
                return _privateFocusAmountEquippedProperty;
            }
        }
        public int FocusAmountEquipped
        {
            get
            {
                return FocusAmountEquippedProperty.GetValue();
            }
            set
            {
                FocusAmountEquippedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The string color shown with focus recovery speed, set by the caller.
        /// </summary>
        public Property<string> FocusRecoverySpeedColorProperty    {
            get {
                return _privateFocusRecoverySpeedColorProperty;
            }
        }
        public string FocusRecoverySpeedColor
        {
            get
            {
                return FocusRecoverySpeedColorProperty.GetValue();
            }
            set
            {
                FocusRecoverySpeedColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The color string for focus amount; empty or null is stored as given.
        /// </summary>
        public Property<string> FocusAmountColorProperty    {
            get {
                return _privateFocusAmountColorProperty;
            }
        }
        public string FocusAmountColor
        {
            get
            {
                return FocusAmountColorProperty.GetValue();
            }
            set
            {
                FocusAmountColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The weapon crit base, stored as float like the focus bases.
        /// </summary>
        public Property<float> WeaponCritChanceBaseProperty    {
            get {
                return _privateWeaponCritChanceBaseProperty;
            }
        }
        public float WeaponCritChanceBase
        {
            get
            {
                return WeaponCritChanceBaseProperty.GetValue();
            }
            set
            {
                WeaponCritChanceBaseProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The weapon evasion base, in the same float form.
        /// </summary>
        public Property<float> WeaponEvasionChanceBaseProperty    {
            get {
                return _privateWeaponEvasionChanceBaseProperty;
            }
        }
        public float WeaponEvasionChanceBase
        {
            get
            {
                return WeaponEvasionChanceBaseProperty.GetValue();
            }
            set
            {
                WeaponEvasionChanceBaseProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The equipped crit value, an int like the focus equipped values.
        /// </summary>
        public Property<int> WeaponCritChanceEquippedProperty    {
            get {
                return _privateWeaponCritChanceEquippedProperty;
            }
        }
        public int WeaponCritChanceEquipped
        {
            get
            {
                return WeaponCritChanceEquippedProperty.GetValue();
            }
            set
            {
                WeaponCritChanceEquippedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The equipped evasion value, also an int.
        /// </summary>
        public Property<int> WeaponEvasionChanceEquippedProperty    {
            get {
                return _privateWeaponEvasionChanceEquippedProperty;
            }
        }
        public int WeaponEvasionChanceEquipped
        {
            get
            {
                return WeaponEvasionChanceEquippedProperty.GetValue();
            }
            set
            {
                WeaponEvasionChanceEquippedProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The color string for weapon crit chance.
        /// </summary>
        public Property<string> WeaponCritChanceColorProperty    {
            get {
                return _privateWeaponCritChanceColorProperty;
            }
        }
        public string WeaponCritChanceColor
        {
            get
            {
                return WeaponCritChanceColorProperty.GetValue();
            }
            set
            {
                WeaponCritChanceColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The color string for weapon evasion chance.
        /// </summary>
        public Property<string> WeaponEvasionChanceColorProperty    {
            get {
                return _privateWeaponEvasionChanceColorProperty;
            }
        }
        public string WeaponEvasionChanceColor
        {
            get
            {
                return WeaponEvasionChanceColorProperty.GetValue();
            }
            set
            {
                WeaponEvasionChanceColorProperty.SetValue(value);
            }
        }

        /// <summary>
        /// A flag for showing the basic stats, stored like Zoom.
        /// </summary>
        public Property<Boolean> IsBasicStatsShownProperty    {
            get {
                return _privateIsBasicStatsShownProperty;
            }
        }
        public Boolean IsBasicStatsShown
        {
            get
            {
                return IsBasicStatsShownProperty.GetValue();
            }
            set
            {
                IsBasicStatsShownProperty.SetValue(value);
            }
        }

        /// <summary>
        /// The text for the items needed for the set bonus.
        /// </summary>
        public Property<string> ItemsToGetSetBonusProperty    {
            get {
                return _privateItemsToGetSetBonusProperty;
            }
        }
        public string ItemsToGetSetBonus
        {
            get
            {
                return ItemsToGetSetBonusProperty.GetValue();
            }
            set
            {
                ItemsToGetSetBonusProperty.SetValue(value);
            }
        }

        /// <summary>
        /// A flag for the weapon slot, stored like the other Boolean values; this class does not
        /// set it from Slots.
        /// </summary>
        public Property<Boolean> IsWeaponSlotProperty    {
            get {
                return _privateIsWeaponSlotProperty;
            }
        }
        public Boolean IsWeaponSlot
        {
            get
            {
                return IsWeaponSlotProperty.GetValue();
            }
            set
            {
                IsWeaponSlotProperty.SetValue(value);
            }
        }
    }
}
