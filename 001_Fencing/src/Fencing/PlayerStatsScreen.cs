/*
 * Top stats bar. Awake creates a PlayerStatsContext, binds it to the UI root and injects the
 * dependencies. Start then fills the context with view-models from the injected money, energy,
 * rating and player objects, and with the country and profile-tutorial flag from shared logic.
 * Start also subscribes to screen changes and to name and country changes. Screen changes slide
 * the level panel horizontally with a tween. The bindable methods open the bank, profile, energy,
 * rating message, info and feedback, and most of them do nothing while a scene is loading.
 */
using DG.Tweening;
using JetBrains.Annotations;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class PlayerStatsScreen : MonoBehaviour, IScreen
    {
        /// <summary>
        /// These are the X targets for the level panel: 20 when the main menu is reached and 85 for
        /// the other transitions handled in OnScreenChanged.
        /// </summary>
        private const int PlayerNameTabPosition = 20;
        private const int PlayerNameTabPositionWithOffset = 85;

        [Dependency] private NetworkState _networkState;
        [Dependency] private Money _money;
        /// <summary>
        /// The named keys pick between the two energy registrations in the container.
        /// </summary>
        [Dependency("StandardEnergy")] private ValbeVo.EnergyModel _energyModel;
        [Dependency("PVPEnergy")] private ValbeVo.PVPEnergyModel _PVPEnergyModel;
        [Dependency] private ValbeVo.Rating _rating;
        [Dependency] private TutorialInfoDispatcher _tutorialInfoDispatcher;
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency("Player")] private Player _player;
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private Gui _Gui;

        private PlayerStatsContext _viewModel;

        [SerializeField] private RectTransform _levelPanelRect;
        /// <summary>
        /// This value is captured in Awake, and only its y is reused, so the tweens move the panel
        /// horizontally only.
        /// </summary>
        private Vector2 _startPosition;
        [SerializeField] private Vector2 _endPosition;
        /// <summary>
        /// This holds the running tween. It is killed before a new one starts, so two tweens never
        /// write anchoredPosition at once.
        /// </summary>
        private Tween _tween;

        private void Awake()
        {
            _viewModel = new PlayerStatsContext();
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
            // Injection happens here in Awake, so the injected fields are ready when Start reads
            // them.
            ContainerHolder.Container.BuildUp(this);
            _startPosition = _levelPanelRect.anchoredPosition;
        }
        
        private void Start()
        {
            // Assigning the child contexts here replaces the nulls that the wrappers start with,
            // and bound views update.
            _viewModel.Money = _money.ViewModel;
            _viewModel.Energy = _energyModel.ViewModel;
            _viewModel.PVPEnergy = _PVPEnergyModel.ViewModel;
            _viewModel.Rating = _rating.ViewModel;
            _viewModel.Model = this;
            _viewModel.Player = _player.ViewModel;
            
            _viewModel.CountryId = _sharedLogicCore.Context.Queries.Country;
            _viewModel.IsProfileVisited = _sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.ProfileTutor);
            
            _Gui.OnChangeScreen += OnScreenChanged;
            _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerName += OnPlayerInfoChanged;
            _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerCountry += OnPlayerInfoChanged;
            
            // This sets the initial position, which matches the main-menu target.
            MovementProfilePosX(PlayerNameTabPosition);
        }

        void OnPlayerInfoChanged()
        {
            _viewModel.CountryId = _sharedLogicCore.Context.Queries.Country;
            // Start must have run first, because Player is set there; before Start this line would
            // dereference null.
            _viewModel.Player.Name = _sharedLogicCore.Context.PlayerIdentity.PlayerName;
        }

        private void OnDestroy()
        {
            // Unsubscribing is skipped when _Gui was never injected. The code assumes
            // _sharedLogicCore is set whenever _Gui is.
            if(_Gui != null)
            {
                _Gui.OnChangeScreen -= OnScreenChanged;
                _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerName -= OnPlayerInfoChanged;
                _sharedLogicCore.Context.PlayerIdentity.OnChangePlayerCountry -= OnPlayerInfoChanged;
            }
        }

        [BindableMethod]
        public void OpenBank()
        {
            if (SceneLoader.IsLoading)
                return;
            
            BankScreen.Show();
        }

        [BindableMethod]
        public void OpenProfile()
        {
            if (SceneLoader.IsLoading)
                return;

            _viewModel.IsProfileVisited = true;
            // The value is read before the command below marks the step passed. It is true when
            // the profile tutorial had not been passed yet, and it is handed to SelectProfile.
            var isStepPassed = !_sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.ProfileTutor);
            _commandProcessor.ExecuteCommand(new S.CommandTutorInfoPassed { Flag = S.TutorialFlags.ProfileTutor });
            
            var profileScreen = _Gui.Get<ProfileTabsScreen>();
            // The profile screen is shown only if it is missing or inactive. If it is already
            // visible, only the visited flag and the command take effect.
            if (profileScreen == null || !profileScreen.gameObject.activeSelf)
            {
                profileScreen = _Gui.Show<ProfileTabsScreen>(GuiScreenType.Fence);
                profileScreen.SelectProfile(isStepPassed);
            }
        }

        [BindableMethod]
        public void OnClickEnergy()
        {
            if (SceneLoader.IsLoading)
                return;
            
            var energyScreen = _Gui.Show<EnergyScreen>(GuiScreenType.FullScreen);
            energyScreen.EnergyModel = _energyModel;
        }

        [BindableMethod]
        public void OnClickLevel()
        {
            // This shows a message box using localization keys, an empty second button label and a
            // callback that does nothing.
            MessageBoxScreen.Show("stats_rating", "stats_rating_desc", "common_yes", string.Empty, () => { });
        }

        [BindableMethod]
        public void ShowInfo()
        {
            _tutorialInfoDispatcher.DetectScreenAndShowInfo();
        }

        [BindableMethod]
        public void ShowFeedback()
        {
            Application.OpenURL($"http://feedback.example/forms/feedback");
        }
        
        /// <summary>
        /// Transitions are checked in order. The first show of the main menu (from null) leaves the
        /// panel where Start put it. Any later arrival at the main menu moves it to 20. Leaving the
        /// main menu moves it to 85. Reaching the campaign or profile screens moves it to 85. Any
        /// other transition leaves the panel where it is.
        /// </summary>
        private void OnScreenChanged(Component from, Component to)
        {
            var toType = to.GetType();
            var mainScreenType = typeof(MainMenuScreen);
            var campaignScreenType = typeof(CampaignMMXScreen);
            var profileScreenType = typeof(ProfileTabsScreen);
           
            if (from == null && toType == mainScreenType)
            {
            }
            else if (from != null && toType == mainScreenType)
            {
                MovementProfilePosX(PlayerNameTabPosition);
            }
            else if (from != null && from.GetType() == mainScreenType)
            {
                MovementProfilePosX(PlayerNameTabPositionWithOffset);
            }
            else if (toType == campaignScreenType)
            {
                MovementProfilePosX(PlayerNameTabPositionWithOffset);
            }
            else if (toType == profileScreenType)
            {
                MovementProfilePosX(PlayerNameTabPositionWithOffset); 
            }
        }
        
        private void MovementProfilePosX(int posX)
        {
            if (_tween != null)
            {
                _tween.Kill();
            } 
            // The tween runs for 0.3 s from the current position to (posX, start y). For example,
            // with a start y of -10 and posX 85, it ends at (85, -10).
            _tween = DOTween.To(() => _levelPanelRect.anchoredPosition, x => _levelPanelRect.anchoredPosition = x, new Vector2(posX, _startPosition.y), 0.3f);
        }
        
        /// <summary>
        /// This is required by IScreen; no screen event is handled.
        /// </summary>
        public void OnScreenEvent(ScreenEvent evt)
        {
        }
    }
}
