/*
 * Settings screen that copies audio, quality, language, player name and sign-in state into a
 * SettingsContext, and turns bound UI calls into changes on the injected services. Awake injects
 * dependencies, creates the context and subscribes to login, name and locale events, and OnDestroy
 * removes those subscriptions. OnEnable rereads every value each time the screen is shown, and the
 * event handlers keep the view current while it is open. Slider changes go straight to the volume
 * control. Quality choices are clamped, applied and saved to PlayerPrefs. Deleting the account
 * needs a confirmation and a server request.
 */
using UnityDI;
using UnityEngine;
using PestelLib.UI;
using PestelLib.Localization;
using PestelLib.SharedLogic.Defs;
using PestelLib.QualitySwitcher;
using FacebookIntegration;
using UnityEngine.Events;
using System.Linq;
using DarkTonic.MasterAudio;
using PestelLib.SharedLogicClient;
using UnityEngine.UI;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using S;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace Fencing
{
	public class SettingsScreen : MonoBehaviour
	{
		[Dependency]
		private Gui _gui;

		[Dependency]
		private UIVolumeControl _volumeControl;

		[Dependency]
		private LocalizationData _localizationData;

		[Dependency]
		private Definitions _definitions;

		[Dependency]
		private QualitySettingsManager _qualitySettingsManager;

		[Dependency]
		private FacebookLogin _facebookLogin;

		[Dependency]
		private CommandProcessor _commandProcessor;

		[Dependency]
		private SharedLogicCore _sharedLogicCore;

		[Dependency]
		private MRGS _mrgs;

		[Dependency]
		private RequestQueue _requestQueue;

		[SerializeField]
		private Slider _soundSlider;

		[SerializeField]
		private Slider _musicSlider;

		private SettingsContext _viewModel;

		private GameObject _msgBox;

		private void Awake ()
		{
			ContainerHolder.Container.BuildUp (this);
			_viewModel = new SettingsContext (this);
			GetComponent<UiData.UIRootContext> ().SetContext (_viewModel);
			_facebookLogin.OnLogin += LoginInChanged;
			_facebookLogin.OnLogout += LoginInChanged;
			_sharedLogicCore.Context.PlayerIdentity.OnChangePlayerName += PlayerIdentityOnOnChangeName;
			_localizationData.OnChangeLocale += LocalizationDataOnOnChangeLocale;

			_soundSlider.onValueChanged.AddListener (ChangeSound);
			_musicSlider.onValueChanged.AddListener (ChangeMusic);
			// True on every platform except the iOS player, not only on Android.
			_viewModel.IsAndroid = Application.platform != RuntimePlatform.IPhonePlayer;
		}

		private void Update ()
		{
			// Escape leaves the screen only when no dialog is open over it.
			if (Input.GetKeyDown (KeyCode.Escape) && !_gui.AnyVisibleDialog) {
				_gui.GoBack ();
				_gui.Close<SettingsScreen> ();
			}
		}

		private void OnEnable ()
		{
			// Setting a slider's value can raise onValueChanged, which writes the same value back
			// to the volume control.
			_soundSlider.value = _volumeControl.Sound;
			_musicSlider.value = _volumeControl.Music;
			_viewModel.HitSound = _volumeControl.HitSound;
			// A choice saved under the key "Quality" takes priority. The manager's current quality
			// is used only when nothing was saved.
			_viewModel.Quality = PlayerPrefs.GetInt ("Quality", _qualitySettingsManager.CurrentQuality);
			// QualityLevel holds a key built from the index, such as "quality_level_2".
			_viewModel.QualityLevel = "quality_level_" + _viewModel.Quality;
			_viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
			_viewModel.Name = _sharedLogicCore.Context.PlayerIdentity.PlayerName;
			_viewModel.GooglePlayAvailable = Application.platform == RuntimePlatform.Android;
			_viewModel.GooglePlayLoggedIn = Social.localUser.authenticated;
			SetLanguage ();
		}

		private void PlayerIdentityOnOnChangeName ()
		{
			_viewModel.Name = _sharedLogicCore.Context.PlayerIdentity.PlayerName;
		}

		private void LocalizationDataOnOnChangeLocale ()
		{
			SetLanguage ();
		}

		private void SetLanguage ()
		{
			// Finds the locale definition that matches the active locale and copies its Id, Locale
			// and Name into a new LanguageContext.
			var currentLocale = _definitions.Locales.FirstOrDefault (x => x.Locale == _localizationData.CurrentLocale);
			_viewModel.CurrentLanguage = new LanguageContext {
				Id = currentLocale.Id,
				Locale = currentLocale.Locale,
				Name = currentLocale.Name
			};
		}

		private void ChangeSound (float value)
		{
			_volumeControl.Sound = value;
		}

		private void ChangeMusic (float value)
		{
			_volumeControl.Music = value;
		}

		public void SampleSoundOnPointerUp ()
		{
			MasterAudio.PlaySound ("UI_Tap");
		}

		[BindableMethod]
		public void SetHitSoundOn ()
		{
			// Toggles the value on the volume control first and then copies it back, so the view
			// shows the stored state.
			_volumeControl.HitSound = !_volumeControl.HitSound;
			_viewModel.HitSound = _volumeControl.HitSound;
		}

		[BindableMethod]
		public void PickLanguage ()
		{
			_gui.Show<LanguagePickerScreen> (GuiScreenType.Dialog);
		}

		[BindableMethod]
		public void IncreaseQuality ()
		{
			_viewModel.Quality++;
			SetQuality ();
		}

		[BindableMethod]
		public void DecreaseQuality ()
		{
			_viewModel.Quality--;
			SetQuality ();
		}

		[BindableMethod]
		public void ShowCredits ()
		{
			_gui.Show<CreditsScreen> ();
		}

        [BindableMethod]
        public void ShowZentanoSite()
        {
            Application.OpenURL("http://federation.example/");
        }

        [BindableMethod]
        public void ShowZentanoInstagram()
        {
            Application.OpenURL("https://www.instagram.com/sport_federation/");
        }

        [BindableMethod]
        public void ShowZentanoYoutube()
        {
            Application.OpenURL("https://www.youtube.com/FederationVideo");
        }

        private void SetQuality ()
		{
			// Keeps the index within QualitySettings.names. With six levels, IncreaseQuality at 5
			// gives 6, which is clamped back to 5, so the buttons never go past either end.
			_viewModel.Quality = Mathf.Clamp (_viewModel.Quality, 0, QualitySettings.names.Length - 1);
			_qualitySettingsManager.SetQualityByUserChoice (_viewModel.Quality);
			_viewModel.QualityLevel = "quality_level_" + _viewModel.Quality;
			// Saved so OnEnable shows the same choice next time.
			PlayerPrefs.SetInt ("Quality", _viewModel.Quality);
		}

		private void LoginInChanged ()
		{
			_viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
		}

		[BindableMethod]
		public void FBLogin ()
		{
			// Works as a toggle. When logged in it logs out; otherwise it starts a login and sets
			// IsLoggingInFB until FaceboolLoginResult runs.
			if (FacebookWrapper.IsLoggedIn) {
				_facebookLogin.FBLogout ();
				_viewModel.LoggedIn = false;
			} else {
				// The same handler is passed for both callbacks, so IsLoggingInFB is cleared and
				// LoggedIn is reread whatever the outcome.
				_facebookLogin.FBLogin (FaceboolLoginResult, FaceboolLoginResult);
				_viewModel.IsLoggingInFB = true;
			}
		}

		private void FaceboolLoginResult ()
		{
			_viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
			_viewModel.IsLoggingInFB = false;
		}

		[BindableMethod]
		public void GooglePlayLogin()
		{
			// GooglePlayLoggedIn takes the success flag that Authenticate reports.
			Social.localUser.Authenticate(result => { _viewModel.GooglePlayLoggedIn = result; });
		}

		[BindableMethod]
		public void GooglePlayLogout()
		{
			((PlayGamesPlatform)Social.Active).SignOut();
			_viewModel.GooglePlayLoggedIn = false;
		}

		[BindableMethod]
		public void DeleteAccount()
		{
			var msg = MessageBoxScreen.Show("MessageBoxScreen");
			_msgBox = msg.gameObject;
			// No request is sent until the dialog calls DeleteAccountApproved.
			msg.Setup("delete_account_box_caption", "delete_account_box_desc", "delete_account_cancel", "delete_account_accept", null, DeleteAccountApproved, null);
		}

		private void DeleteAccountApproved()
		{
			var req = new Request { DeleteAccount = new DeleteAccount() };
			_requestQueue.SendRequest(req, AccountDeleted);
		}

		private void AccountDeleted(Response response, DataCollection dataCollection)
		{
			// On success every PlayerPrefs key is deleted and the app quits. Any other response
			// code shows an error with that code and leaves the screen open.
			if (response.ResponseCode == ResponseCode.Ok)
			{
				PlayerPrefs.DeleteAll();
				Application.Quit();
			}
			else
			{
				MessageBoxScreen.ShowError("Error!", string.Format("Unable to delete account. Responce code: {0}", response.ResponseCode), "Ok", null, () => { }, null, null);
			}
		}

		[BindableMethod]
		public void RenameCharacter()
		{
            _gui.Show<NameChangeScreen>(GuiScreenType.Dialog);
		}

		[BindableMethod]
		public void GoBack ()
		{
			// Ignored while a dialog is visible, the same as the Escape handling in Update.
			if (_gui.AnyVisibleDialog) {
				return;
			}
			_gui.GoBack ();
		}

		[BindableMethod]
		public void SendFeedback()
		{
			_gui.Show<FeedbackScreen>(GuiScreenType.Dialog);
		}

		private void OnDestroy ()
		{
			// Removes every subscription added in Awake, so these events stop calling a destroyed
			// screen. It also closes the credits screen that can be opened from here.
			_localizationData.OnChangeLocale -= LocalizationDataOnOnChangeLocale;
			_sharedLogicCore.Context.PlayerIdentity.OnChangePlayerName -= PlayerIdentityOnOnChangeName;
			_facebookLogin.OnLogin -= LoginInChanged;
			_facebookLogin.OnLogout -= LoginInChanged;
			_soundSlider.onValueChanged.RemoveAllListeners ();
			_musicSlider.onValueChanged.RemoveAllListeners ();
			_gui.Close<CreditsScreen> ();
		}
	}
}
