/*
 * Each value lives in a Property object created together with the context and never replaced. Id
 * and Name only read and write through IdProperty and NameProperty, so code holding either
 * property works on the same value.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// One entry of a country list: the country's id and its name key.
    /// </summary>
    public class CountryContext : Context
    {
        /// <summary>
        /// These are readonly, so a reference taken from IdProperty or NameProperty stays tied to
        /// this context for its whole life.
        /// </summary>
        private readonly Property<string> _privateIdProperty = new Property<string>();
        private readonly Property<string> _privateNameProperty = new Property<string>();

        public Property<string> IdProperty
        {
            get { return _privateIdProperty; }
        }

        public string Id
        {
            get { return IdProperty.GetValue(); }
            set { IdProperty.SetValue(value); }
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
    }
}
