/*
 * Bindable view model for one weapon entry. It exposes name, description, model, tactic name and
 * description, tactic availability and equipped state, plus nested locker and property child
 * contexts. The owning object is exposed only through the explicit IModelReference.Model, because
 * the public Model name is taken by the string model property. Each plain property reads and
 * writes its Property<T>, so bindings see changes.
 */
using UiData;
using UnityDI;

namespace Fencing
{
    public class WeaponContext : global::UiData.Context, global::UiData.IModelReference
    {
        object _model;
        /// <summary>
        /// As an explicit implementation it is reachable only through an IModelReference cast;
        /// WeaponModel passes itself in here.
        /// </summary>
        object global::UiData.IModelReference.Model { get { return _model; } }

        readonly Property<string> _privateNameProperty = new Property<string>();
        readonly Property<string> _privateDescriptionProperty = new Property<string>();
        readonly Property<string> _privateModelProperty = new Property<string>();
        readonly Property<string> _privateTacticNameProperty = new Property<string>();
        readonly Property<string> _privateTacticDescProperty = new Property<string>();
        readonly Property<bool> _privateIsTacticAvailableProperty = new Property<bool>();
        readonly Property<bool> _privateEquippedProperty = new Property<bool>();

        public WeaponContext(object model)
        {
            _model = model;
        }

        public Property<string> NameProperty { get { return _privateNameProperty; } }
        public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }
        public Property<string> DescriptionProperty { get { return _privateDescriptionProperty; } }
        public string Description { get { return DescriptionProperty.GetValue(); } set { DescriptionProperty.SetValue(value); } }
        public Property<string> ModelProperty { get { return _privateModelProperty; } }
        /// <summary>
        /// Holds the model name string from the weapon definition, not the owning object.
        /// </summary>
        public string Model { get { return ModelProperty.GetValue(); } set { ModelProperty.SetValue(value); } }
        public Property<string> TacticNameProperty { get { return _privateTacticNameProperty; } }
        public string TacticName { get { return TacticNameProperty.GetValue(); } set { TacticNameProperty.SetValue(value); } }
        public Property<string> TacticDescProperty { get { return _privateTacticDescProperty; } }
        public string TacticDesc { get { return TacticDescProperty.GetValue(); } set { TacticDescProperty.SetValue(value); } }
        public Property<bool> IsTacticAvailableProperty { get { return _privateIsTacticAvailableProperty; } }
        public bool IsTacticAvailable { get { return IsTacticAvailableProperty.GetValue(); } set { IsTacticAvailableProperty.SetValue(value); } }
        public Property<bool> EquippedProperty { get { return _privateEquippedProperty; } }
        public bool Equipped { get { return EquippedProperty.GetValue(); } set { EquippedProperty.SetValue(value); } }

        /// <summary>
        /// Starts as null; WeaponModel assigns the locker context in its initializer.
        /// </summary>
        public readonly UiData.VariableContext<LockerContext> LockerEzVariableContext = new global::UiData.VariableContext<LockerContext>(null);
        public LockerContext Locker { get { return LockerEzVariableContext.Value; } set { LockerEzVariableContext.Value = value; } }
        /// <summary>
        /// Starts as null; WeaponModel assigns the property context in its initializer.
        /// </summary>
        public readonly UiData.VariableContext<PropertyContext> PropertyEzVariableContext = new global::UiData.VariableContext<PropertyContext>(null);
        public PropertyContext Property { get { return PropertyEzVariableContext.Value; } set { PropertyEzVariableContext.Value = value; } }
    }
    
}
