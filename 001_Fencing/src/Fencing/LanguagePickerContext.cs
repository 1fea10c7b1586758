/*
 * View model for the language picker: one collection of language entries, plus the object that
 * created it, kept as Model.
 */
using UiData;


namespace Fencing {
    public class LanguagePickerContext : Context, IModelReference
    {
        /// <summary>
        /// Readonly, so the screen fills and selects within this one collection instead of
        /// replacing it.
        /// </summary>
        private readonly Collection<LanguageContext> _privateLanguages = new Collection<LanguageContext>();

        public LanguagePickerContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Collection<LanguageContext> Languages
        {
            get { return _privateLanguages; }
        }
    }
}
