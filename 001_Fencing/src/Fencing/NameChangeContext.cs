/*
 * View model for a name change dialog: a single name string held in a Property and read and
 * written through Name, plus the creating object kept as Model.
 */
using UiData;


namespace Fencing {
    public class NameChangeContext : Context, IModelReference
    {
        private readonly Property<string> _privateNameProperty = new Property<string>();

        public NameChangeContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }

        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }
    }
}
