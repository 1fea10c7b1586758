/*
 * Player profile panel. Awake injects dependencies, creates a ProfileScreenContext with this
 * object as its model, binds it and listens for Facebook login and logout. OnEnable recomputes the
 * statistics from shared logic on every show, sets the sign-in flags for Facebook, Google Play and
 * Game Center, and subscribes to name and country changes. The bindable methods open the rename
 * and country screens and drive Facebook and Google Play sign-in; an IsLoggingIn flag stays on
 * while a request is pending. OnDestroy removes the subscriptions.
 */
using System.Linq;
using FacebookIntegration;
using JetBrains.Annotations;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using PlayGamesIntegration;
using UnityDI;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Fencing
{
    public class ProfileScreen : MonoBehaviour
    {
        private ProfileScreenContext _viewModel;

        [Dependency]
        private Gui _gui;
        [Dependency]
        private FacebookLogin _facebookLogin;
        [Dependency]
        private SharedLogicCore _sharedLogicCore;
        [Dependency]
        private LocalizationData _localizationData;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private PlayGamesController _playGamesController;

        [UsedImplicitly]
        private void Awake()
        {
            // BuildUp has to run before _facebookLogin is used two lines below.
            ContainerHolder.Container.BuildUp(this);
            _viewModel = new ProfileScreenContext(this);
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
            _facebookLogin.OnLogin += LoginInChanged;
            _facebookLogin.OnLogout += LoginInChanged;
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            // Despite its name, totalWins counts all PVE and PVP battles, not wins.
            var totalWins = _sharedLogicCore.Context.WinStatisticsModule.TotalPVEBattles + _sharedLogicCore.Context.WinStatisticsModule.TotalPVPBattles;
            var wins = _sharedLogicCore.Context.WinStatisticsModule.PVEWins + _sharedLogicCore.Context.WinStatisticsModule.PVPWins;
            // A count of zero gives 0 instead of dividing by zero. If the counters are integers,
            // the division truncates before rounding: 2 wins out of 3 gives 200/3 = 66.
            var p = totalWins == 0 ? 0 : Mathf.RoundToInt(wins*100/totalWins);
            _viewModel.Name = _sharedLogicCore.Context.PlayerIdentity.PlayerName;
            _viewModel.TotalBattles = totalWins;
            _viewModel.BestWinStreak = _sharedLogicCore.Context.WinStatisticsModule.MaxWinStreak;
            _viewModel.TotalMoney = _sharedLogicCore.Context.PlayerStatisticsModule.TotalMoney;
            _viewModel.WinPercent = p;
            var favoriteWeapon = _sharedLogicCore.Context.PlayerStatisticsModule.FavoriteWeapon;
            // First throws if no weapon definition has the stored id; the style group lookup below
            // behaves the same way.
            _viewModel.FavoriteWeapon = _definitions.WeaponDefs.First(x => x.Id == favoriteWeapon).Name;
            var favoriteGroupStyle = _sharedLogicCore.Context.PlayerStatisticsModule.FavoriteStyleGroup;
            _viewModel.FavoriteGroupStyle = _definitions.StyleGroups.First(x => x.Id == favoriteGroupStyle).Name;
            _viewModel.BannerId = _sharedLogicCore.Context.Queries.Country;
            _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerName += PlayerIdentityOnOnChangeName;
            _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerCountry += PlayerIdentityOnPlayerCountry;
            _viewModel.IsLoggingInFB = false;
            _viewModel.IsLoggingInGooglePlay = false;
            _viewModel.IsLoggedInFB = FacebookWrapper.IsLoggedIn;
            
            // The editor counts as both platforms, so both provider buttons can be tried there.
            _viewModel.IsGooglePlayAvailable = Application.platform == RuntimePlatform.Android || Application.isEditor;
            _viewModel.IsGameCenterAvailable = Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor;

            _viewModel.IsLoggingInGooglePlay = false;
            _viewModel.IsLoggingInGameCenter = false;
            _viewModel.IsLoggedInGooglePlay = _playGamesController.IsAuthenticated;
            // Game Center always reads as signed out here, and this class has no Game Center login
            // method.
            _viewModel.IsLoggedInGameCenter = false;
        }

        private void PlayerIdentityOnOnChangeName()
        {
            _viewModel.Name = _sharedLogicCore.Context.PlayerIdentity.PlayerName;
        }

        private void PlayerIdentityOnPlayerCountry()
        {
            _viewModel.BannerId = _sharedLogicCore.Context.PlayerIdentity.PlayerCountry;
        }

        [BindableMethod]
        public void RenameCharacter()
        {
            _gui.Show<NameChangeScreen>(GuiScreenType.FullScreen);
        }
        
        [BindableMethod]
        public void ChangeCountry()
        {
            _gui.Show<ChangeCountryScreen>(GuiScreenType.FullScreen);
        }

        [BindableMethod]
        public void ChangeAvatar()
        {
           
        }
        
        [BindableMethod]
        public void FBLogin()
        {
            // One bindable method toggles the state: it logs out when logged in, and otherwise
            // starts a login.
            if (FacebookWrapper.IsLoggedIn)
            {
                _facebookLogin.FBLogout();
                _viewModel.IsLoggedInFB = _viewModel.IsLoggingInFB = false;
            }
            else
            {
                _viewModel.IsLoggingInFB = true;
                // The same callback handles success and failure. It re-reads the real login state,
                // so either outcome clears the pending flag.
                _facebookLogin.FBLogin(FaceboolLoginResult, FaceboolLoginResult);
            }
        }

        private void FaceboolLoginResult()
        {
            _viewModel.IsLoggedInFB = FacebookWrapper.IsLoggedIn;
            _viewModel.IsLoggingInFB = false;
        }

        /// <summary>
        /// This runs for login and logout started anywhere, which keeps the flag in step with the
        /// wrapper.
        /// </summary>
        private void LoginInChanged()
        {
            _viewModel.IsLoggedInFB = FacebookWrapper.IsLoggedIn;
        }

        [BindableMethod]
        public void GooglePlayLogin()
        {
            // The pending flag stays on until OnPlayGamesLoginResult runs.
            _viewModel.IsLoggingInGooglePlay = true;
            _playGamesController.Login(OnPlayGamesLoginResult);
        }

        [BindableMethod]
        public void GooglePlayLogout()
        {
            _playGamesController.Logout();
            // Both flags are cleared right away, without waiting for any callback.
            _viewModel.IsLoggedInGooglePlay = _viewModel.IsLoggingInGooglePlay = false;
        }

        /// <summary>
        /// The reported success becomes the logged-in flag, and the pending flag is cleared in both
        /// cases.
        /// </summary>
        private void OnPlayGamesLoginResult(bool success)
        {
            _viewModel.IsLoggedInGooglePlay = success;
            _viewModel.IsLoggingInGooglePlay = false;
        }

        /// <summary>
        /// This removes every handler added in Awake and OnEnable.
        /// </summary>
        private void OnDestroy()
        {
            _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerName -= PlayerIdentityOnOnChangeName;
            _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerCountry -= PlayerIdentityOnPlayerCountry;
            _facebookLogin.OnLogin -= LoginInChanged;
            _facebookLogin.OnLogout -= LoginInChanged;
        }
    }
}
