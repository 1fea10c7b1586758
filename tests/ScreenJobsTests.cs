/*
 * Drives real UI screens in a scene built for each test. The constructor resets the engine host
 * and points its data path at a unique temp folder. It then fills a fresh UnityDI container with
 * the shared logic of a new default profile, the definitions, config, localization, the request
 * queue and the client singletons, and resolves Gui last. Tests attach the context root to a
 * screen's prefab, show the screen through Gui, call its button methods, step the engine frame by
 * frame, and read back the screen's context and the logic's state. Dispose resets the engine host
 * and deletes the folder, and the Engine collection keeps these tests off the shared statics while
 * other tests run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FacebookIntegration;
using Fencing;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.QualitySwitcher;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicBase;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Client jobs that a screen carries, in a fresh scene and container over the shared logic of a new player: the
    /// screen shown through Gui, its buttons pressed through its own methods, its context read back.
    /// </summary>
    [Collection("Engine")]
    public class ScreenJobsTests : IDisposable
    {
        /// <summary>
        /// Unique for each test instance, so saves written by one test never appear in another.
        /// </summary>
        private readonly string _data = Path.Combine(Path.GetTempPath(), "screen-jobs-" + Guid.NewGuid().ToString("N"));
        private readonly Container _container = new Container();
        private readonly SharedLogicCore _core;
        private readonly Gui _gui;

        public ScreenJobsTests()
        {
            // Resetting first clears whatever an earlier test in this process left behind, before
            // the data path and the global container are set.
            EngineHost.Reset();
            EngineHost.PersistentDataPath = _data;
            ContainerHolder.Container = _container;
            var defs = new GameObject("Definitions").AddComponent<DefinitionsComponent>().Defs;
            // The -1 becomes the profile's UserId, as the default-profile test in SharedLogicTests
            // checks.
            _core = new SharedLogicCore(DefaultState.CreateDefaultState(defs, -1), defs);
            _container.RegisterInstance(_core);
            _container.RegisterInstance<ISharedLogic>(_core);
            _container.RegisterInstance(defs);
            _container.RegisterInstance(new Config("configAndroidRelease"));
            _container.RegisterInstance(new LocalizationData());
            var requestQueue = new RequestQueue();
            _container.RegisterInstance(requestQueue);
            // The queue is registered as an instance, and BuildUp then fills its own injected
            // members from the container.
            _container.BuildUp(requestQueue);
            _container.RegisterUnitySingleton<SharedTime>();
            _container.RegisterUnitySingleton<CommandProcessor>();
            _container.RegisterUnitySingleton<UpdateProvider>();
            _container.RegisterUnitySingleton<Gui>();
            // Gui is resolved only after every registration, so it and whatever it pulls in find
            // their dependencies.
            _gui = _container.Resolve<Gui>();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            // The folder exists only if something wrote into it during the test.
            if (Directory.Exists(_data))
            {
                Directory.Delete(_data, true);
            }
        }

        /// <summary>
        /// The cup node and one of its stages both count as multi-staged, while the boss level does
        /// not. Each lookup throws if the id is missing or appears twice.
        /// Fencing.CampaignLevelState is named in full because the S namespace declares a type of
        /// the same name.
        /// </summary>
        [Fact]
        public void TheCupNodeAndItsStagesAreMultiStagedSoTheCupOpensItsFixtureListButTheBossIsOneFight()
        {
            var levels = _core.Context.CampaignModule.LevelStatesClone;
            Func<string, bool> multiStaged = id => new Fencing.CampaignLevelState(levels.Single(x => x.Id == id)).MultiStaged;

            Assert.True(multiStaged("city2_cup"));
            Assert.True(multiStaged("city2_cup_stage1"));
            Assert.False(multiStaged("ladder2_boss"));
        }

        [Fact]
        public void SettingsWaitForTheFacebookAnswerAndDeletingTheAccountWipesItOnTheServerAndTheDevice()
        {
            // The prefabs: the context roots that the screens bind to, and the volume sliders the settings are wired to.
            Resources.Load<GameObject>("MessageBoxScreen").AddComponent<UIRootContext>();
            var prefab = Resources.Load<GameObject>("SettingsScreen");
            prefab.AddComponent<UIRootContext>();
            var wired = prefab.AddComponent<SettingsScreen>();
            foreach (var slider in new[] { "_soundSlider", "_musicSlider" })
            {
                // The sliders are private fields, so reflection fills each one with a new Slider,
                // parented under the prefab.
                var field = typeof(SettingsScreen).GetField(slider, BindingFlags.Instance | BindingFlags.NonPublic);
                field.SetValue(wired, new GameObject(slider).AddComponent<Slider>());
                ((Slider)field.GetValue(wired)).transform.SetParent(prefab.transform, false);
            }
            _container.RegisterUnitySingleton<UIVolumeControl>();
            _container.RegisterUnitySingleton<QualitySettingsManager>();
            _container.RegisterUnitySingleton<FacebookLogin>();
            _container.RegisterUnitySingleton<MRGS>();
            // Runs the registration through the command processor before the screen opens, so the
            // context read below already carries the registered name.
            _container.Resolve<CommandProcessor>().ExecuteCommand(new CommandRegistration { Name = "Ann", Country = "ita" });
            EngineHost.Step();
            var screen = _gui.Show<SettingsScreen>();
            var context = (SettingsContext)screen.GetComponent<UIRootContext>().Context;
            Assert.Equal("Ann", context.Name);

            // The first press only starts the login and flags it as in progress. The answer lands
            // on the next frame, after which the profile holds the local Facebook user id. A
            // second press while logged in logs out.
            screen.FBLogin();
            Assert.True(context.IsLoggingInFB);
            EngineHost.Step();
            Assert.True(context.LoggedIn);
            Assert.False(context.IsLoggingInFB);
            Assert.Equal(Facebook.Unity.FB.LocalUserId, _core.State.FacebookId);
            screen.FBLogin();
            Assert.False(context.LoggedIn);

            // Deleting the account goes through a confirmation dialog answered with its B button.
            // One frame later, the server copy in the data folder and the PlayerId preference are
            // gone and the engine has been asked to quit.
            Assert.True(File.Exists(Path.Combine(_data, "server_profile.bin")));
            screen.DeleteAccount();
            ((MessageBoxScreen)_gui.TopDialog).OnPressB();
            EngineHost.Step();
            Assert.False(File.Exists(Path.Combine(_data, "server_profile.bin")));
            Assert.False(PlayerPrefs.HasKey("PlayerId"));
            Assert.True(EngineHost.QuitRequested);
        }

        /// <summary>
        /// The screen lists one item per achievement-class quest in the definitions. After one win,
        /// the first-win item shows a reward of 10 real money. Taking it credits exactly 10 and
        /// leaves no unused reward.
        /// </summary>
        [Fact]
        public void TheAchievementsScreenListsTheAchievementsAndEachClaimsItsReward()
        {
            Resources.Load<GameObject>("AchievementsScreen").AddComponent<UIRootContext>();
            _container.Resolve<CommandProcessor>().ExecuteCommand(new CommandPvpProcessResults { Result = EloRatingGameResult.GameResultWin, CurrentLevel = "test1" });

            var screen = _gui.Show<AchievementsScreen>(GuiScreenType.Screen, false);
            var context = (AchievementsContext)screen.GetComponent<UIRootContext>().Context;
            Assert.Equal(_core.Defs.Quests.Count(x => x.QuestClass == QuestClass.Achievement), context.Quests.Items.Count());
            var firstWin = context.Quests.Items.Single(x => x.Id == "ach_first_win");
            // Its reward panel shows what the reward gives.
            Assert.Equal(10, firstWin.Revenue.Real);
            ((QuestModel)firstWin.Model).GetRevenue();

            Assert.Equal(10, _core.Context.MoneyModule.Real);
            Assert.Equal(0, _core.Context.PlayerIdentity.GetUnusedRevenueCount());
        }

        /// <summary>
        /// The bad-word check runs when Apply is pressed. The name stays unset (the null-coalescing
        /// treats null and empty alike), and the top dialog shows the localized explicit-lyrics
        /// text.
        /// </summary>
        [Fact]
        public void ANameHoldingABadWordIsRefusedAndNotRegistered()
        {
            Resources.Load<GameObject>("MessageBoxScreen").AddComponent<UIRootContext>();
            Resources.Load<GameObject>("NameChangeScreen").AddComponent<UIRootContext>();
            var screen = _gui.Show<NameChangeScreen>(GuiScreenType.Dialog);
            EngineHost.Step();
            var context = (NameChangeContext)screen.GetComponent<UIRootContext>().Context;

            context.Name = "Big Bitch";
            screen.Apply();

            Assert.Equal("", _core.Context.PlayerIdentity.PlayerName ?? "");
            Assert.Equal(_container.Resolve<LocalizationData>().Get("choose_name_explicit_lyrics"), ((MessageBoxContext)_gui.TopDialog.GetComponent<UIRootContext>().Context).Description);
        }
    }
}
