/*
 * Holds the values a loading screen binds to: IsLoading, Title, Description, IsAutoClose and
 * HasDescription. Each value sits in a private readonly Property field and is exposed twice: as
 * the Property object itself for binding, and as a plain property whose getter and setter call
 * GetValue and SetValue on it.
 */
using UiData;

namespace Fencing
{
    public class LoadingScreenContext : Context, IModelReference
    {
        /// <summary>
        /// These fields are readonly and created once, so a Property handed out by a ...Property
        /// getter stays the same object for the context's lifetime.
        /// </summary>
        private readonly Property<bool> _privateIsLoadingProperty = new Property<bool>(false);
        private readonly Property<string> _privateTitleProperty = new Property<string>(false);
        private readonly Property<string> _privateDescriptionProperty = new Property<string>(false);
        private readonly Property<bool> _privateIsAutoCloseProperty = new Property<bool>(false);
        private readonly Property<bool> _privateHasDescriptionProperty = new Property<bool>(false);

        /// <summary>
        /// Model is untyped, and this class never reads or writes it.
        /// </summary>
        public object Model { get; set; }
        public Property<bool> IsLoadingProperty
        {
            get
            {
                return _privateIsLoadingProperty;
            }
        }

        public bool IsLoading
        {
            get { return IsLoadingProperty.GetValue(); }
            // The setter keeps no copy of its own, so IsLoading and IsLoadingProperty always
            // report the same stored value.
            set { IsLoadingProperty.SetValue((value)); }
        }

        public Property<string> TitleProperty
        {
            get
            {
                return _privateTitleProperty;
            }
        }

        public string Title
        {
            get { return TitleProperty.GetValue(); }
            set { TitleProperty.SetValue((value)); }
        }

        public Property<string> DescriptionProperty
        {
            get
            {
                return _privateDescriptionProperty;
            }
        }

        public string Description
        {
            get { return DescriptionProperty.GetValue(); }
            set { DescriptionProperty.SetValue((value)); }
        }

        public Property<bool> IsAutoCloseProperty
        {
            get
            {
                return _privateIsAutoCloseProperty;
            }
        }

        public bool IsAutoClose
        {
            get { return IsAutoCloseProperty.GetValue(); }
            set { IsAutoCloseProperty.SetValue((value)); }
        }

        public Property<bool> HasDescriptionProperty
        {
            get
            {
                return _privateHasDescriptionProperty;
            }
        }

        /// <summary>
        /// HasDescription is stored apart from Description, and nothing here derives one from the
        /// other, so callers must keep them in agreement.
        /// </summary>
        public bool HasDescription
        {
            get { return HasDescriptionProperty.GetValue(); }
            set { HasDescriptionProperty.SetValue((value)); }
        }
    }
}
