using PestelLib.Localization;
using UiData;

namespace Fencing
{
	/// <summary>
	/// View model for the settings screen; each observable value wraps a private Property so
	/// bindings see changes.
	/// </summary>
	public class SettingsContext : Context, IModelReference
	{
		/// <summary>
		/// Sound level mirrored from the sound slider.
		/// </summary>
		private readonly Property<float> _privateSoundProperty = new Property<float> ();
		/// <summary>
		/// Music level mirrored from the music slider.
		/// </summary>
		private readonly Property<float> _privateMusicProperty = new Property<float> ();
		/// <summary>
		/// Whether hit sounds are on; flipped by SettingsScreen.SetHitSoundOn.
		/// </summary>
		private readonly Property<bool> _privateHitSoundProperty = new Property<bool> ();
		/// <summary>
		/// Quality index, kept by the screen between 0 and the last Unity quality level.
		/// </summary>
		private readonly Property<int> _privateQualityProperty = new Property<int> ();
		/// <summary>
		/// Localization key built as "quality_level_" plus Quality, for example "quality_level_2".
		/// </summary>
		private readonly Property<string> _privateQualityLevelProperty = new Property<string> ();
		/// <summary>
		/// Public so bindings can observe the current language as a nested context.
		/// </summary>
		public readonly VariableContext<LanguageContext> CurrentLanguageEzVariableContext = new VariableContext<LanguageContext> ();
		/// <summary>
		/// True while Facebook reports a logged-in user.
		/// </summary>
		private readonly Property<bool> _privateLoggedInProperty = new Property<bool> ();
		private readonly Property<string> _privateNameProperty = new Property<string> ();
		/// <summary>
		/// True on every platform except iPhone, not only on Android.
		/// </summary>
		private readonly Property<bool> _privateIsAndroidProperty = new Property<bool> ();
		/// <summary>
		/// Set while a Facebook login is in progress and cleared by its result callback.
		/// </summary>
		private readonly Property<bool> _privateIsLoggingInFBProperty = new Property<bool> ();
		/// <summary>
		/// True only when running on Android.
		/// </summary>
		private readonly Property<bool> _privateGooglePlayAvailableProperty = new Property<bool> ();
		private readonly Property<bool> _privateGooglePlayLoggedInProperty = new Property<bool>();

		/// <summary>
		/// The model is the owning object; SettingsScreen passes itself.
		/// </summary>
		public SettingsContext (object model)
		{
			Model = model;
		}

		/// <summary>
		/// Reference to the model object that this context representing.
		/// </summary>
		public object Model { get; private set; }

		/// <summary>
		/// Observable property Sound.
		/// </summary>
		public Property<float> SoundProperty {
			get { return _privateSoundProperty; }
		}

		/// <summary>
		/// Observable value of the property Sound.
		/// </summary>
		/// <value>Observable float.</value>
		public float Sound {
			get
			{
				return SoundProperty.GetValue ();
			}
			 set
			{
				SoundProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property Music.
		/// </summary>
		public Property<float> MusicProperty {
			get { return _privateMusicProperty; }
		}

		/// <summary>
		/// Observable value of the property Music.
		/// </summary>
		/// <value>Observable float.</value>
		public float Music {
			get
			{
				return MusicProperty.GetValue ();
			}
			 set
			{
				MusicProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property HitSound.
		/// </summary>
		public Property<bool> HitSoundProperty {
			get { return _privateHitSoundProperty; }
		}

		/// <summary>
		/// Observable value of the property HitSound.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool HitSound {
			get
			{
				return HitSoundProperty.GetValue ();
			}
			 set
			{
				HitSoundProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property Quality.
		/// </summary>
		public Property<int> QualityProperty {
			get { return _privateQualityProperty; }
		}

		/// <summary>
		/// Observable value of the property Quality.
		/// </summary>
		/// <value>Observable int.</value>
		public int Quality {
			get
			{
				return QualityProperty.GetValue ();
			}
			 set
			{
				QualityProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property QualityLevel.
		/// </summary>
		public Property<string> QualityLevelProperty {
			get { return _privateQualityLevelProperty; }
		}

		/// <summary>
		/// Observable value of the property QualityLevel.
		/// </summary>
		/// <value>Observable string.</value>
		public string QualityLevel {
			get
			{
				return QualityLevelProperty.GetValue ();
			}
			 set
			{
				QualityLevelProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Setting this replaces the whole LanguageContext rather than its fields.
		/// </summary>
		public LanguageContext CurrentLanguage {
			get { return CurrentLanguageEzVariableContext.Value; }
			set { CurrentLanguageEzVariableContext.Value = value; }
		}

		/// <summary>
		/// Observable property LoggedIn.
		/// </summary>
		public Property<bool> LoggedInProperty {
			get { return _privateLoggedInProperty; }
		}

		/// <summary>
		/// Observable value of the property LoggedIn.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool LoggedIn {
			get
			{
				return LoggedInProperty.GetValue ();
			}
			 set
			{
				LoggedInProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property Name.
		/// </summary>
		public Property<string> NameProperty {
			get { return _privateNameProperty; }
		}

		/// <summary>
		/// Observable value of the property Name.
		/// </summary>
		/// <value>Observable string.</value>
		public string Name {
			get
			{
				return NameProperty.GetValue ();
			}
			 set
			{
				NameProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property IsAndroid.
		/// </summary>
		public Property<bool> IsAndroidProperty {
			get { return _privateIsAndroidProperty; }
		}

		/// <summary>
		/// Observable value of the property IsAndroid.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool IsAndroid {
			get
			{
				return IsAndroidProperty.GetValue ();
			}
			 set
			{
				IsAndroidProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property IsLoggingInFB.
		/// </summary>
		public Property<bool> IsLoggingInFBProperty {
			get { return _privateIsLoggingInFBProperty; }
		}

		/// <summary>
		/// Observable value of the property IsLoggingInFB.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool IsLoggingInFB {
			get
			{
				return IsLoggingInFBProperty.GetValue ();
			}
			 set
			{
				IsLoggingInFBProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property GooglePlayAvailable.
		/// </summary>
		public Property<bool> GooglePlayAvailableProperty {
			get { return _privateGooglePlayAvailableProperty; }
		}

		/// <summary>
		/// Observable value of the property GooglePlayAvailable.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool GooglePlayAvailable {
			get
			{
				return GooglePlayAvailableProperty.GetValue ();
			}
			 set
			{
				GooglePlayAvailableProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property GooglePlayLoggedIn.
		/// </summary>
		public Property<bool> GooglePlayLoggedInProperty {
			get { return _privateGooglePlayLoggedInProperty; }
		}

		/// <summary>
		/// Observable value of the property GooglePlayLoggedIn.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool GooglePlayLoggedIn {
			get
			{
				return GooglePlayLoggedInProperty.GetValue ();
			}
			 set
			{
				GooglePlayLoggedInProperty.SetValue (value);
			}
		}
	}
}
