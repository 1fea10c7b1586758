/*
 * Switches a tabbed profile area between three child screens (profile, achievements and settings)
 * by hiding the screen tied to the old TabState and showing the one tied to the new. Awake injects
 * dependencies and binds a PlayerTabsContext to the UI root. Start then points that context back
 * at this object so bound commands reach ShowProfile, ShowAchievements, ShowSettings and GoBack.
 * Every tab change, from a bound command, SelectProfile or GoBack, goes through the TabState
 * setter into ProcessNewState. Resetting to NotInitialized hides the current tab screen and shows
 * none.
 */
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityEngine;
using UnityDI;

namespace Fencing
{
    public class ProfileTabsScreen : MonoBehaviour
    {
        PlayerTabsContext _viewModel;
        TabState _tabState;
        private FencingToggleGroup _toggleGroup;

        [Dependency]
        private Gui _gui;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private CommandProcessor _commandProcessor;

        public TabState TabState
        {
            get { return _tabState; }
            // The setter never stores the value itself; ProcessNewState hides and shows the
            // screens and updates the field.
            set { ProcessNewState(value); }
        }

        #region Unity hooks

        [UsedImplicitly]
        void Awake()
        {
            _toggleGroup = GetComponent<FencingToggleGroup>();
            // The injected fields are filled here by the container, so BuildUp must run before
            // Update or any command touches _gui or _commandProcessor.
            ContainerHolder.Container.BuildUp(this);

            _viewModel = new PlayerTabsContext();
            // The context is bound now, but its Model is only assigned in Start.
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
        }

        [UsedImplicitly]
        void Start()
        {
            _viewModel.Model = this;
        }

        void Update()
        {
            // Escape is only handled while no dialog is visible; it resets the tabs and then
            // closes this screen.
            if (Input.GetKeyDown(KeyCode.Escape) && !_gui.AnyVisibleDialog)
            {
                GoBack();
                _gui.Close<ProfileTabsScreen>();
            }
        }

        #endregion

        #region Commands

        [UsedImplicitly, BindableMethod]
        public void GoBack()
        {
            // Turning the toggles off and resetting to NotInitialized hides whichever tab screen
            // is shown without opening another.
            _toggleGroup.SetAllTogglesOff();
            TabState = TabState.NotInitialized;
            if (!_gui.AnyVisibleDialog)
            {
                _gui.GoBack();
            }
        }

        [UsedImplicitly, BindableMethod]
        public void ShowProfile()
        {
            TabState = TabState.Profile;
        }

        [UsedImplicitly, BindableMethod]
        public void ShowAchievements()
        {
            TabState = TabState.Achievements;
        }

        [UsedImplicitly, BindableMethod]
        public void ShowSettings()
        {
            TabState = TabState.Settings;
        }

        #endregion

        public void SelectProfile(bool firstTime)
        {
            // The first toggle is selected so the toggle group matches the Profile state set next.
            _toggleGroup.SelectFirst();
            TabState = TabState.Profile;

            if (firstTime)
            {
                _commandProcessor.ExecuteCommand(new S.CommandResetShowed());

                MessageBoxScreen msgBox = MessageBoxScreen.Show("CoachHintScreen");
                GameObject msgWindow = msgBox.gameObject;
                // The close callback captures msgWindow and closes it only when the box is not
                // auto-hiding.
                msgBox.Setup("tutorial_profile_caption", "tutorial_profile_desc", null, "unlock_yes", null, null,
                    () =>
                    {
                        if (!msgBox.IsAutoHide)
                        {
                            _gui.Close(msgWindow);
                        }
                    });

            }
        }

        private void ProcessNewState(TabState newValue)
        {
            // Setting the current value again returns early, so a repeated Show call does not hide
            // and reshow the same screen.
            if (_tabState == newValue)
                return;
            // The hide step reads the old state, so it must run before _tabState is overwritten.
            // Example: going from Profile to Achievements hides ProfileScreen, stores
            // Achievements, then shows AchievementsScreen.
            switch (_tabState)
            {
                case TabState.Achievements:
                    _gui.Hide<AchievementsScreen>(false);
                    break;
                case TabState.Profile:
                    _gui.Hide<ProfileScreen>(false);
                    break;
                case TabState.Settings:
                    _gui.Hide<SettingsScreen>(false);
                    break;
                case TabState.NotInitialized:
                    break;
            }

            _tabState = newValue;

            switch (newValue)
            {
                case TabState.Achievements:
                    _gui.Show<AchievementsScreen>(GuiScreenType.Screen, false);
                    break;
                case TabState.Profile:
                    _gui.Show<ProfileScreen>(GuiScreenType.Screen, false);
                    break;
                case TabState.Settings:
                    _gui.Show<SettingsScreen>(GuiScreenType.Screen, false);
                    break;
                case TabState.NotInitialized:
                    break;
            }
        }
    }
}
