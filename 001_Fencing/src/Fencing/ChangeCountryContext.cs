/*
 * Bindable view model for the country picker: a collection of CountryContext entries, with the
 * owning screen stored as Model for IModelReference.
 */
namespace Fencing
{
    using UiData;

    public class ChangeCountryContext : global::UiData.Context, global::UiData.IModelReference
    {
        readonly global::UiData.Collection<CountryContext> _privateCountries = new global::UiData.Collection<CountryContext>();

        public ChangeCountryContext(object model)
        {
            Model = model;
        }

        public object Model
        {
            get;
            private set;
        }

        public global::UiData.Collection<CountryContext> Countries { get { return _privateCountries; } }
    }
}
