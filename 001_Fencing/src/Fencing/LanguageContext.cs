/*
 * Holds one language entry for the picker: an id, a locale code and a display name. Each value
 * lives in a readonly Property<string> field and is exposed both as that Property object and as a
 * plain string accessor that reads and writes through GetValue and SetValue.
 */
using UiData;


namespace Fencing {
    public class LanguageContext : Context
    {
        private readonly Property<string> _privateIdProperty = new Property<string>();
        private readonly Property<string> _privateLocaleProperty = new Property<string>();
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

        public Property<string> LocaleProperty
        {
            get { return _privateLocaleProperty; }
        }

        /// <summary>
        /// Locale is the value the picker screen compares with the current locale and writes back
        /// on Apply; Id and Name are only copied in from the definitions.
        /// </summary>
        public string Locale
        {
            get { return LocaleProperty.GetValue(); }
            set { LocaleProperty.SetValue(value); }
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
