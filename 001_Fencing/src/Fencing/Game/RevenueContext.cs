/*
 * Carries one revenue's display values as six UiData properties. Each plain property, such as
 * Ingame, reads and writes the Property object of the same name, so a view bound to IngameProperty
 * and code that sets Ingame see one value. RevenueModel fills all six from a RevenueDef in its
 * constructor and passes itself as Model, so a view can reach back to the model that owns the
 * context. The Property fields are readonly and made with the object, so their getters never
 * return null.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// View model of one revenue (a reward) as the reward and shop views show it: its description,
    /// icon, in-game and real money, experience and rating; its model is the RevenueModel that made it.
    /// </summary>
    public class RevenueContext : Context, IModelReference
    {
        private readonly Property<string> _privateDescriptionProperty = new Property<string>();
        private readonly Property<string> _privateIconProperty = new Property<string>();
        /// <summary>
        /// Ingame and Real are whole amounts taken as they are from the definition; nothing here
        /// scales or checks them.
        /// </summary>
        private readonly Property<int> _privateIngameProperty = new Property<int>();
        private readonly Property<int> _privateRealProperty = new Property<int>();
        private readonly Property<int> _privateExpProperty = new Property<int>();
        private readonly Property<int> _privatePRatingProperty = new Property<int>();

        /// <summary>
        /// Model is set only here, and the private setter keeps it fixed for the context's life.
        /// </summary>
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

        public Property<string> IconProperty
        {
            get { return _privateIconProperty; }
        }

        public string Icon
        {
            get { return IconProperty.GetValue(); }
            set { IconProperty.SetValue(value); }
        }

        public Property<int> IngameProperty
        {
            get { return _privateIngameProperty; }
        }

        public int Ingame
        {
            get { return IngameProperty.GetValue(); }
            set { IngameProperty.SetValue(value); }
        }

        public Property<int> RealProperty
        {
            get { return _privateRealProperty; }
        }

        public int Real
        {
            get { return RealProperty.GetValue(); }
            set { RealProperty.SetValue(value); }
        }

        public Property<int> ExpProperty
        {
            get { return _privateExpProperty; }
        }

        public int Exp
        {
            get { return ExpProperty.GetValue(); }
            set { ExpProperty.SetValue(value); }
        }

        public Property<int> PRatingProperty
        {
            get { return _privatePRatingProperty; }
        }

        public int PRating
        {
            get { return PRatingProperty.GetValue(); }
            set { PRatingProperty.SetValue(value); }
        }
    }
}
