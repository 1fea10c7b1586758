using UiData;

namespace Fencing
{
    /// <summary>
    /// View model of one revenue (a reward) as the reward and shop views show it; its model is the
    /// RevenueModel that made it.
    /// </summary>
    public class RevenueContext : Context, IModelReference
    {
        private readonly Property<string> _privateDescriptionProperty = new Property<string>();

        public RevenueContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Property<string> DescriptionProperty
        {
            get { return _privateDescriptionProperty; }
        }

        public string Description
        {
            get { return DescriptionProperty.GetValue(); }
            set { DescriptionProperty.SetValue(value); }
        }
    }
}
