/*
 * Defines the bindable view models for character selection. ChangeCharacterContext holds the list
 * of ObjectContext entries and refers to its ChangeCharacterScreen as Model. Each ObjectContext
 * carries a PlayerChar Id plus name, description, model and activation values, each backed by a
 * Property<T> so UI bindings observe changes. SetAsActive sets the gender on the container's
 * "Player" AISportsman and does not change Activated itself.
 */
using S;
using UiData;

namespace Fencing
{
    public class ChangeCharacterContext : global::UiData.Context, global::UiData.IModelReference
    {
        readonly global::UiData.Collection<ObjectContext> _privateObjects = new global::UiData.Collection<ObjectContext>();
        
        public ChangeCharacterContext(ChangeCharacterScreen model)
        {
            Model = model;
        }

        public object Model
        {
            get;
            private set;
        }

        public global::UiData.Collection<ObjectContext> Objects { get { return _privateObjects; } }
    }
    
    public class ObjectContext : global::UiData.Context
    {
        /// <summary>
        /// Id is a plain field, not a Property, so changing it raises no binding update. The screen
        /// compares it with the player's gender.
        /// </summary>
        public PlayerChar Id;
        readonly Property<string> _privateNameProperty = new Property<string>();
        readonly Property<string> _privateDescriptionProperty = new Property<string>();
        readonly Property<string> _privateModelProperty = new Property<string>();
        readonly Property<bool> _privateActivatedProperty = new Property<bool>();

        public Property<string> NameProperty { get { return _privateNameProperty; } }
        public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }
        public Property<string> DescriptionProperty { get { return _privateDescriptionProperty; } }
        public string Description { get { return DescriptionProperty.GetValue(); } set { DescriptionProperty.SetValue(value); } }
        public Property<string> ModelProperty { get { return _privateModelProperty; } }
        public string Model { get { return ModelProperty.GetValue(); } set { ModelProperty.SetValue(value); } }
        public Property<bool> ActivatedProperty { get { return _privateActivatedProperty; } }
        public bool Activated { get { return ActivatedProperty.GetValue(); } set { ActivatedProperty.SetValue(value); } }
        
        [BindableMethod]
        public void SetAsActive()
        {
            // Resolved from the DI container under the "Player" key on every call.
            var aiFighter = UnityDI.ContainerHolder.Container.Resolve<AISportsman>("Player");
            aiFighter.SetGender(Id);
        }
    }
}
