/*
 * Drives the game's main menu: it injects its services in Awake, binds itself as the model of the
 * attached MainMenuContext, and keeps that view model's flags in step with the shared-logic state
 * (visited menus, lockers, new items, missions, tournaments, login). On first start it routes the
 * player to registration or gender choice. Button handlers marked BindableMethod switch screens,
 * open dialogs or send commands through the command processor, and several of them are debug
 * tools. UnlockMenuButton queues unlock effects, and OnChangeScreen plays them when the player
 * comes back to this screen. While the menu is shown, a coroutine polls club missions every five
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FacebookIntegration;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.QualitySwitcher;
using PestelLib.ServerClientUtils;
using PestelLib.ServerShared;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.UI.RateApp;
using PestelLib.Utils;
using ValbeVo;
using S;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityDI;

namespace Fencing
{
    [RequireComponent(typeof(MainMenuContext))]
    public class MainMenuScreen : AnimatedGuiScreen, IScreen
    {
        /// <summary>
        /// Unlock animations queued by UnlockMenuButton. PlayAnimation replays every entry each
        /// time the menu is returned to, and an entry leaves the list only through
        /// DestroyAnimation.
        /// </summary>
        List<Animation> animations = new List<Animation>();
        /// <summary>
        /// Particle systems queued together with the animations. PlayAnimation plays each one once
        /// and then clears the list.
        /// </summary>
        List<ParticleSystem> particles = new List<ParticleSystem>();

        [Dependency]
        Money _money;

        [Dependency("Player")]
        Player _player;
        [Dependency("Opponent")]
        AISportsman _opponent;
        [Dependency]
        Rating _rating;
        [Dependency]
        GameBBMediator _gameBbMediator;
        [Dependency]
        TrainingBBMediator _trainingBbMediator;
        [Dependency]
        CommandProcessor _commandProcessor;
        [Dependency]
        Config _config;
        [Dependency]
        RequestQueue _requestQueue;
        [Dependency]
        SportsmenRoom _sportsmenRoom;
        [Dependency]
        CityGrid _cityGrid;
        [Dependency]
        Definitions _defs;
        [Dependency]
        SharedLogicCore _sharedLogicCore;
        [Dependency]
        FencingNotificationManager _fencingNotificationManager;
        [Dependency]
        FacebookLogin _facebookLogin;
        [Dependency]
        Gui _gui;
        [Dependency]
        TutorialInfoDispatcher _tutorialInfoDispatcher;
        [Dependency]
        NetworkState _networkState;
        [Dependency]
        IFencingStats _fencingStats;

        [SerializeField]
        Animation _unlockPVPAnim;
        [SerializeField]
        Animation _unlockCustomizationAnim;
        [SerializeField]
        Animation _unlockMovesAnim;
        [SerializeField]
        Animation _unlockClubAnim;

        [SerializeField]
        ParticleSystem _pvpParticleSystem;
        [SerializeField]
        ParticleSystem _custParticleSystem;
        [SerializeField]
        ParticleSystem _movesParticleSystem;
        [SerializeField]
        ParticleSystem _clubParticleSystem;

        /// <summary>
        /// Preview component found under the sportsmen room's preview object. It is disabled every
        /// time this menu is enabled.
        /// </summary>
        ObjectPreview _playerObjectPreview;

        private MainMenuContext _viewModel;

        /// <summary>
        /// Localization keys shared by the four Show*Info lock hints.
        /// </summary>
        private const string ScreenLockCaption = "locked_menu_caption";
        private const string ScreenLockMessage = "screen_lock_hint";

        /// <summary>
        /// Holds the exit dialog while it exists, so a second Escape press does not open another
        /// one.
        /// </summary>
        private GameObject _exitGameScreen;

        /// <summary>
        /// Awake runs before OnEnable, and OnEnable reads injected fields such as _sharedLogicCore
        /// and _playerObjectPreview, so injection and the preview lookup have to happen here.
        /// </summary>
        private void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            _viewModel = GetComponent<MainMenuContext>();
            _viewModel.Model = this;

            _playerObjectPreview = _sportsmenRoom.PreviewRoom.GetComponentInChildren<ObjectPreview>();
        }

        protected override void Start()
        {
            base.Start();

            // Registration takes precedence. The gender dialog opens only when a name is already
            // set but the gender is still PlayerChar.All.
            if (string.IsNullOrEmpty(_sharedLogicCore.Context.PlayerIdentity.PlayerName))
            {
                _Gui.Show<RegistrationScreen>();
            }
            else if (_sharedLogicCore.Context.Queries.Gender == PlayerChar.All)
            {
                GenderSelectionDialog();
            }

            // Moves the opponent's whole object hierarchy onto the layer named "Hidden", and shows
            // the current AI mode in the view model.
            _opponent.GetComponent<SportsmanCustomizationAI>().gameObject.ChangeLayersRecursively("Hidden");
            _viewModel.AIState = _opponent.BrainMode.ToString();
            _viewModel.IsLeaderboardVisited = _sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.LeaderboardsTutor);
            _viewModel.IsEditor = Application.isEditor;

            // Lockers are rebuilt after every battle as well as once below. This subscription and
            // the screen-change one are removed in OnDestroy.
            _gameBbMediator.OnReturnFromBattle += UpdateLockers;

            UpdateLockers();
            _gui.OnChangeScreen += OnChangeScreen;

            // The visited command is sent only on the first start. Later starts find MainMenu
            // already marked as visited.
            if (!_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("MainMenu"))
            {
                _commandProcessor.ExecuteCommand(new CommandSetMenuVisited { MenuId = "MainMenu" }, null);
            }
        }

        /// <summary>
        /// Polling loop started on every ScreenShown event. Every 5 seconds it walks the missions
        /// in Id order and refreshes the completed-missions flag at the first mission whose view
        /// model reports Finished, then stops scanning for that pass.
        /// </summary>
        IEnumerator IsMissionState()
        {
            while (true)
            {
                var missionStates = _sharedLogicCore.Context.ClubModule.GetMissionsClone().OrderBy(x => x.Id).ToList();
                for (int i = 0; i < missionStates.Count; i++)
                {
                    var model = new ClubMissionModel(missionStates[i]);
                    if (model.ViewModel.Finished)
                    {
                        UpdateCompletedMissions();
                        break;
                    }
                }
                yield return new WaitForSeconds(5);
            }
        }

        protected override void Update()
        {
            base.Update();

            // Escape opens the exit dialog only while no exit dialog object is held.
            if (Input.GetKeyDown(KeyCode.Escape) && _exitGameScreen == null)
            {
                MessageBoxScreen messageBox = MessageBoxScreen.ShowExit("ExitGameScreen");
                _exitGameScreen = messageBox.gameObject;
                messageBox.IsAutoHide = false;
                // Auto-hide is off, so the buttons do not hide the box themselves. The first
                // action closes it through the Gui, and the second quits the application.
                messageBox.Setup("exit_game_box_caption", null, "exit_game_continue", "exit_game_accept",
                    () =>
                    {
                        _gui.Close(_exitGameScreen);
                    },
                    () =>
                    {
                        UnityEngine.Application.Quit();
                        
                    }, null);
            }
        }

        /// <summary>
        /// Unsubscribes the two handlers added in Start, so the mediator and the Gui keep no
        /// reference to a destroyed screen.
        /// </summary>
        void OnDestroy()
        {
            _gameBbMediator.OnReturnFromBattle -= UpdateLockers;
            _gui.OnChangeScreen -= OnChangeScreen;
        }

        /// <summary>
        /// Runs each time the menu becomes active. It makes the canvas interactable, jumps the
        /// animator straight to "Show", and re-reads login, visited-menu and unused-revenue state
        /// so the badges match the shared logic.
        /// </summary>
        void OnEnable()
        {
            _canvasGroup.interactable = true;
            _animator.CrossFade("Show", 0f);
            _playerObjectPreview.enabled = false;

            _viewModel.OnlyPlayAvailable = false;

            _viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
            _viewModel.IsClubVisited = _sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Club");
            _viewModel.IsPvpVisited = _sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Pvp");
            _viewModel.IsCustomizationVisited = _sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Customization");
            _viewModel.IsStylesVisited = _sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("StyleGroups");
            _viewModel.RevenueUnused = _sharedLogicCore.Context.PlayerIdentity.GetUnusedRevenueCount();
        }

        /// <summary>
        /// Builds a locker view model for each of the four gated buttons. First throws if
        /// MenuButtons has no entry with the given Id.
        /// </summary>
        private void UpdateLockers()
        {
            var menuPVP = new LockerModel(_defs.MenuButtons.First(x => x.Id == "Pvp").LockerId);
            _viewModel.PvpLocker = menuPVP.ViewModel;

            var menuCustom = new LockerModel(_defs.MenuButtons.First(x => x.Id == "Customization").LockerId);
            _viewModel.CustomizationLocker = menuCustom.ViewModel;

            var menuStyleGroups = new LockerModel(_defs.MenuButtons.First(x => x.Id == "StyleGroups").LockerId);
            _viewModel.StyleGroupsLocker = menuStyleGroups.ViewModel;

            var menuClub = new LockerModel(_defs.MenuButtons.First(x => x.Id == "Club").LockerId);
            _viewModel.ClubLocker = menuClub.ViewModel;
        }

        [BindableMethod]
        public void GenderSelectionDialog()
        {
            // Button A picks Man and button B picks Woman, using the CharacterMessageBox prefab.
            // No tap-anywhere action is passed, so tapping outside does nothing and Escape closes
            // the box.
            MessageBoxScreen.Show("choose_gender_caption", string.Empty, "reg_male", "reg_female", () => SetGender(PlayerChar.Man), () => SetGender(PlayerChar.Woman), null, "CharacterMessageBox");
        }

        void SetGender(PlayerChar gender)
        {
            _player.SetGender(gender);
        }

        
        [BindableMethod]
        public void ToBattle()
        {
            SwitchToScreen<CampaignMMXScreen>(false, 0.1f);
        }
        
        [BindableMethod]
        public void PvpTournament()
        {
            // The visited flag is set in the view model right away, so the badge disappears before
            // the screen switch.
            _viewModel.IsPvpVisited = true;
            SwitchToScreen<PvpScreen>(false, 0.1f);
        }

        [BindableMethod]
        public void Customization()
        {
            _viewModel.IsCustomizationVisited = true;
            SwitchToScreen<CustomizationScreen>(true, 0.2f);
        }
        
        [BindableMethod]
        public void SetupRepertuar()
        {
            _Gui.Show<StylesGroupsScreen>();
        }

        [BindableMethod]
        public void ShowFriendsScreen()
        {
            // The view model flag is set every time, but the visited command is only sent while
            // the shared state still reports Club as unvisited.
            _viewModel.IsClubVisited = true;
            if (!_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Club"))
            {
                _commandProcessor.ExecuteCommand(new CommandSetMenuVisited { MenuId = "Club" }, null);
            }

            _Gui.Show<ClubScreen>();
        }


        [BindableMethod]
        public void LeaderboardScreen()
        {
            _viewModel.IsLeaderboardVisited = true;
            // Switches only when the leaderboard screen does not exist yet or is inactive, so
            // tapping again while it is open does nothing.
            var screen = _gui.Get<LeaderboardScreen>();
            if (screen == null || !screen.gameObject.activeSelf)
            {
                SwitchToScreen<LeaderboardScreen>(true, 0.2f);
            }
        }

        /// <summary>
        /// Removes the animation from the queue before destroying it, so PlayAnimation never
        /// iterates a destroyed component. A null argument is ignored.
        /// </summary>
        void DestroyAnimation(Animation anim)
        {
            if (anim != null)
            {
                if (animations.Contains(anim))
                {
                    animations.Remove(anim);
                }
                UnityEngine.Object.DestroyObject(anim);
            }
        }

        [BindableMethod]
        public void ToggleDebugMode()
        {
            _viewModel.IsDebugMode = !_viewModel.IsDebugMode;
        }

        
        [BindableMethod]
        public void ToDebugTraining()
        {
            // Debug path: puts the training mediator into its debug setup before starting training
            // through the game mediator.
            _trainingBbMediator.SetTrainDebug();
            _gameBbMediator.StartTraining();
        }

        [BindableMethod]
        public void ChangeCharacter()
        {
            _Gui.Show<ChangeCharacterScreen>();
        }

        [BindableMethod]
        public void ClearState()
        {
            // Logs out of Facebook in both modes. Offline, the local wipe happens at once. Online,
            // it waits for the server reset reply and ignores the response contents.
            _facebookLogin.FBLogout();

            if (_networkState.OfflineMode)
            {
                OnResetStateComplete();
            }
            else
            {
                _requestQueue.SendRequest(
                new Request { ResetRequest = new ResetRequest() },
                (response, container) =>
                {
                    OnResetStateComplete();
                });
            }
        }

        /// <summary>
        /// Deletes all PlayerPrefs and the saved player-state file, then quits. It uses no instance
        /// state, which is why it can be static.
        /// </summary>
        static void OnResetStateComplete()
        {
            PlayerPrefs.DeleteAll();
            File.Delete(TaskInitPlayerState.SavePath);
            Application.Quit();
        }

        [BindableMethod]
        public void ChangeWeapon()
        {
            _Gui.Show<ChangeWeaponScreen>();
        }

        [BindableMethod]
        public void TestCrashFeedback()
        {
            throw new Exception("Test exception from Camelot");
        }

        [BindableMethod]
        public void ToDebugCampaign()
        {
            SwitchToScreen<CampaignMMXScreen>(false, 0.1f);
        }

        [BindableMethod]
        public void UnlockAll()
        {
            // After the unlock command runs, a local-state setup quits outright. Otherwise the
            // player is shown a box asking them to restart.
            Unlock();
            if (_config.UseLocalState)
                Application.Quit();
            else
                MessageBoxScreen.ShowError("Restart App", "Restart app");
        }

        [BindableMethod]
        public void ToggleDebugUI()
        {
            _config.IsDebugUI = !_config.IsDebugUI;
        }

        [BindableMethod]
        public void AddLevel()
        {
            // Debug grant: with unlockAll false and no match result, the command adds 100000
            // in-game currency, 99 real currency and no experience.
            _commandProcessor.ExecuteCommand(new CommandUnlockAll
            {
                CommandPvpProcessResults = null,
                unlockAll = false,
                ingameAmount = 100000,
                realAmount = 99,
                expAmount = 0
            }, null);
        }

        [BindableMethod]
        public void UnlockCities()
        {
            _cityGrid.DebugNoMap = true;
        }

        void Unlock()
        {
            // Synthetic winning match result sent along with the unlock-all command, with
            // unlockAll true and the same currency amounts as AddLevel.
            var level = new CommandPvpProcessResults
            {
                Result = EloRatingGameResult.GameResultWin,
                CurrentLevel = "ladder1_group",
                PlayerHits = 1,
                OpponentPoints = 1,
                OpponentHits = 1,
                Blocks = 0
            };

            _commandProcessor.ExecuteCommand(new CommandUnlockAll
            {
                CommandPvpProcessResults = level,
                ingameAmount = 100000,
                realAmount = 99,
                unlockAll = true
            }, null);

            _viewModel.OnlyPlayAvailable = false;
        }

        [BindableMethod]
        public void FBLogin()
        {
            // Acts as a toggle: when logged in it logs out and clears the flag, otherwise it
            // starts a login and marks it as in progress.
            if (FacebookWrapper.IsLoggedIn)
            {
                _facebookLogin.FBLogout();
                _viewModel.LoggedIn = false;
            }
            else
            {
                // The same handler serves as both callbacks, so success and failure alike re-read
                // the login state and clear the in-progress flag.
                _facebookLogin.FBLogin(FaceboolLoginResult, FaceboolLoginResult);
                _viewModel.IsLoggingInFB = true;
            }
        }

        void FaceboolLoginResult()
        {
            _viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
            _viewModel.IsLoggingInFB = false;
        }

        [BindableMethod]
        public void StartTutorialFightBasics()
        {
            _gameBbMediator.StartMoveTutorial("tutorial_riposte");
        }


        [BindableMethod]
        public void ToggleAI()
        {
            // Cycles the AI mode by integer value and wraps at the number of enum names. For
            // example, with 3 names the sequence is 0, 1, 2, 0. This relies on AIMode values being
            // numbered from 0 without gaps.
            int curr = (int)_opponent.BrainMode;
            curr++;
            string[] names = Enum.GetNames(typeof(AIMode));
            if (curr >= names.Length)
            {
                curr = 0;
            }
            _opponent.BrainMode = (AIMode)curr;
            _viewModel.AIState = _opponent.BrainMode.ToString();
        }

        [BindableMethod]
        public void SetStyleClassic()
        {
            _commandProcessor.ExecuteCommand(new CommandSetStyle { StyleId = "classic_3" }, null);
        }

        [BindableMethod]
        public void SetStyleDevil()
        {
            _commandProcessor.ExecuteCommand(new CommandSetStyle { StyleId = "attack_1" }, null);
        }

        [BindableMethod]
        public void Settings()
        {
            _Gui.Show<SettingsScreen>();
        }

        [BindableMethod]
        public void Achievements()
        {
            _Gui.Show<AchievementsScreen>();
        }

        [BindableMethod]
        public void DebugDailyReward()
        {
            _commandProcessor.ExecuteCommand(new CommandDebugDailyReward(), null);
        }

        /// <summary>
        /// Queues the unlock animation and particles for one menu button, but only if that menu has
        /// not been visited yet. Unknown ids add nothing, and repeated calls add duplicate entries.
        /// </summary>
        public void UnlockMenuButton(string menuId)
        {
            if (_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited(menuId)) return;

            switch (menuId)
            {
                case "Pvp":
                    animations.Add(_unlockPVPAnim);
                    particles.Add(_pvpParticleSystem);
                    break;
                case "Customization":
                    animations.Add(_unlockCustomizationAnim);
                    particles.Add(_custParticleSystem);
                    break;
                case "StyleGroups":
                    animations.Add(_unlockMovesAnim);
                    particles.Add(_movesParticleSystem);
                    break;
                case "Club":
                    animations.Add(_unlockClubAnim);
                    particles.Add(_clubParticleSystem);
                    break;
            }
        }

        /// <summary>
        /// Plays the queued unlock effects only on a transition from another screen into this one
        /// (from is non-null) and only while no dialog is visible.
        /// </summary>
        void OnChangeScreen(Component from, Component to)
        {
            var toType = to.GetType();
            var myType = typeof(MainMenuScreen);
            if (from != null && toType == myType)
            {
                if (!_gui.AnyVisibleDialog)
                {
                    StartCoroutine(PlayAnimation());
                }
            }
        }

        /// <summary>
        /// Yields one frame so playback starts after the frame in which the screen change happened.
        /// </summary>
        IEnumerator PlayAnimation()
        {
            yield return null;

            if (animations.Count > 0)
            {
                foreach (var a in animations)
                {
                    // Rewind restarts each queued animation from its beginning. These entries are
                    // kept, so they replay on the next return as well.
                    a.Rewind();
                    a.Play();
                }
            }

            if (particles.Count > 0)
            {


                foreach (var visited in particles)
                {
                    visited.Play();
                }

                // Particles are cleared once played, so each burst happens only once per unlock.
                particles.Clear();
            }
        }

        [BindableMethod]
        public void ShowPVPInfo()
        {
            // All four Show*Info methods show the same lock hint in the CoachHintScreen prefab.
            // The empty tap action means a tap anywhere dismisses it.
            MessageBoxScreen.Show(ScreenLockCaption, ScreenLockMessage, null, null, null, null, () => { }, "CoachHintScreen");
        }

        [BindableMethod]
        public void ShowCustomizationInfo()
        {
            MessageBoxScreen.Show(ScreenLockCaption, ScreenLockMessage, null, null, null, null, () => { }, "CoachHintScreen");
        }

        [BindableMethod]
        public void ShowStylesInfo()
        {
            MessageBoxScreen.Show(ScreenLockCaption, ScreenLockMessage, null, null, null, null, () => { }, "CoachHintScreen");
        }

        [BindableMethod]
        public void ShowClubInfo()
        {
            MessageBoxScreen.Show(ScreenLockCaption, ScreenLockMessage, null, null, null, null, () => { }, "CoachHintScreen");
        }

        public void OnScreenEvent(ScreenEvent evt)
        {
            switch (evt)
            {
                // On each show it refreshes the four badge flags, starts the mission poll and
                // shows pending notifications. The other events are ignored.
                case ScreenEvent.ScreenShown:

                    UpdateCustomizationItems();
                    UpdateStyleGroupItems();
                    UpdateTournament();
                    UpdateCompletedMissions();
                    
                    StartCoroutine(IsMissionState());
                    _fencingNotificationManager.ShowNotifications();

                    break;
                case ScreenEvent.BackButtonPressed:
                    break;
                case ScreenEvent.ButtonDown:
                    break;
                case ScreenEvent.ButtonUp:
                    break;
                case ScreenEvent.ButtonClick:
                    break;
                default:
                    break;
            }
        }

        void UpdateCompletedMissions()
        {
            // The flag comes straight from the club module, so the view model mirrors its current
            // value.
            var haveAnyMissionCompleted = _sharedLogicCore.Context.ClubModule.HaveAnyCompletedMissions;
            _viewModel.IsNewCompletedMissions = haveAnyMissionCompleted;
        }

        void UpdateTournament()
        {
            // A tournament counts as new whenever the last visited tournament id differs from the
            // current one.
            var tournamentActive = _sharedLogicCore.Context.PvpModule.LastVisitedPvpTournamentId != _sharedLogicCore.Context.PvpModule.CurrentTournamentId;
            _viewModel.IsNewTournament = tournamentActive;
        }

        /// <summary>
        /// Clears the flag first, then sets it and returns at the first style group that IsItemNew
        /// reports.
        /// </summary>
        void UpdateStyleGroupItems()
        {
            _viewModel.IsNewStyleGroup = false;
            foreach (var stylesGroupsDef in _defs.StyleGroups)
            {
                var isNew = IsItemNew(stylesGroupsDef.Id, stylesGroupsDef.LockerId);
                if (isNew)
                {
                    _viewModel.IsNewStyleGroup = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Checks in order: head, body and legs items of the player's gender, then every weapon,
        /// then banners that are not country flags. The first new item sets the flag and ends the
        /// search.
        /// </summary>
        void UpdateCustomizationItems()
        {
            _viewModel.IsNewCustomization = false;

            var parts = new[] { CustomizationPart.CustomizationPartHead, CustomizationPart.CustomizationPartBody, CustomizationPart.CustomizationPartLegs };
            var gender = _sharedLogicCore.Context.Queries.Gender;
            foreach (var p in parts)
            {
                foreach (var customizationDef in _defs.CustomizationDefs)
                {
                    if (customizationDef.Part != p || customizationDef.Gender != gender)
                        continue;

                    var isNew = IsItemNew(customizationDef.Id, customizationDef.LockerId);
                    if (isNew)
                    {
                        _viewModel.IsNewCustomization = true;
                        return;
                    }
                }
            }

            foreach (var weaponDef in _defs.WeaponDefs)
            {
                var isNew = IsItemNew(weaponDef.Id, weaponDef.LockerId);
                if (isNew)
                {
                    _viewModel.IsNewCustomization = true;
                    return;
                }
            }

            foreach (var banner in _defs.Banners)
            {
                if (banner.IsCountryFlag)
                    continue;

                var isNew = IsItemNew(banner.Id, banner.LockerId);
                if (isNew)
                {
                    _viewModel.IsNewCustomization = true;
                    return;
                }
            }
        }

        /// <summary>
        /// An item is new when its locker is open and the player has not spotted it yet. For
        /// example, unlocked and unspotted gives true, while locked gives false whatever the
        /// spotted state is.
        /// </summary>
        bool IsItemNew(string itemId, string lockerId)
        {
            var locked = _sharedLogicCore.Context.LockerModule.IsLocked(lockerId);
            var spotted = !locked && !_sharedLogicCore.Context.PlayerIdentity.IsItemSpotted(itemId);
            return spotted;
        }

        [BindableMethod]
        public void RateThisApp()
        {
            _gui.Show<RatingScreen>(GuiScreenType.NonModalityDialog);
        }

        /// <summary>
        /// Index into the achievement quests for AchievementTest. It only grows, and the modulo
        /// wraps it.
        /// </summary>
        int _achievementIndex = 0;
        [BindableMethod]
        public void AchievementTest()
        {
            var achievementsHolder = UnityDI.ContainerHolder.Container.Resolve<AchievementsHolder>();
            var quests = _defs.Quests.Where(x => x.QuestClass == QuestClass.Achievement).ToList();
            // Reports each achievement quest in turn at 100 progress. For example, with 4 quests
            // successive calls use 0, 1, 2, 3, 0. With no achievement quests, the modulo divides
            // by zero and throws.
            var quest = quests[(_achievementIndex++) % quests.Count];
            achievementsHolder.ReportProgress(quest.GooglePlayId, 100);
        }

        [BindableMethod]
        public void AchievementScreen()
        {
            Social.ShowAchievementsUI();
        }

        [BindableMethod]
        public void GetSomePocketMoney()
        {
            // Sends two purchase commands, one for each test money packet id.
            _commandProcessor.ExecuteCommand(new CommandBuyMoney { PacketId = "ru.mail.ios.fencing.test_ingame_3" }, null);
            _commandProcessor.ExecuteCommand(new CommandBuyMoney { PacketId = "ru.mail.ios.fencing.test_real_3" }, null);
        }
    }
}
