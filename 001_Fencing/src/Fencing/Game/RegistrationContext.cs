/*
 * Holds the registration screen's state as UiData properties. Each property is created once in a
 * readonly field and exposed twice: as the Property object itself and as a plain value property
 * that reads and writes through it. A binding to NameProperty and code that sets Name therefore
 * share one value. Model keeps whatever object made the context.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// View model of the registration screen: the name typed, the gender picked (a PlayerChar
    /// value) and the countries to choose from.
    /// </summary>
    public class RegistrationContext : Context, IModelReference
    {
        private readonly Property<string> _privateNameProperty = new Property<string>();
        private readonly Property<int> _privateGenderProperty = new Property<int>();
        private readonly Property<bool> _privateIsAndroidProperty = new Property<bool>();
        /// <summary>
        /// The same Collection instance lasts for the context's whole life; Countries has no
        /// setter, so callers fill this collection and cannot swap it for another.
        /// </summary>
        private readonly Collection<CountryContext> _privateCountries = new Collection<CountryContext>();

        public RegistrationContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Collection<CountryContext> Countries
        {
            get { return _privateCountries; }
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

        public Property<int> GenderProperty
        {
            get { return _privateGenderProperty; }
        }

        /// <summary>
        /// Kept as a plain int, and nothing here checks that a number set through it is a
        /// PlayerChar value.
        /// </summary>
        public int Gender
        {
            get { return GenderProperty.GetValue(); }
            set { GenderProperty.SetValue(value); }
        }

        public Property<bool> IsAndroidProperty
        {
            get { return _privateIsAndroidProperty; }
        }

        public bool IsAndroid
        {
            get { return IsAndroidProperty.GetValue(); }
            set { IsAndroidProperty.SetValue(value); }
        }
    }
}
