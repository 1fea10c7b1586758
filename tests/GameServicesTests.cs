/*
 * Builds each service by hand in a fresh Container over the instance's own data folder,
 * registering only what that service resolves. Time is driven with EngineHost.Step, including
 * steps of a given length, to watch periodic and timed behaviour. Config files are written under a
 * temporary Resources folder, and MakeConfig points EngineHost at it only while reading, so the
 * shipped resources are used otherwise. The constructor installs the container and an
 * UpdateProvider before any fact runs, and Dispose restores the resources root and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using FacebookIntegration;
using Fencing;
using PestelLib.ClientConfig;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicBase;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game's services as the start-up registers them, each in a fresh scene and container over a data folder of
    /// its own: what they keep, whom they tell, and how they behave without a server or a platform.
    /// </summary>
    [Collection("Engine")]
    public class GameServicesTests : IDisposable
    {
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "game-services-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The root is saved so Dispose can put it back after a fact or MakeConfig has changed it.
        /// </summary>
        private readonly string _resourcesRoot = EngineHost.ResourcesRoot;
        /// <summary>
        /// There is one container per test instance. The constructor installs it as
        /// ContainerHolder.Container, so services that resolve through the holder find it.
        /// </summary>
        private readonly Container _container = new Container();

        public GameServicesTests()
        {
            EngineHost.Reset();
            EngineHost.PersistentDataPath = _dataFolder;
            ContainerHolder.Container = _container;
            // UpdateProvider is registered for every fact before any service is resolved.
            _container.RegisterUnitySingleton<UpdateProvider>();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            EngineHost.ResourcesRoot = _resourcesRoot;
            if (Directory.Exists(_dataFolder))
            {
                Directory.Delete(_dataFolder, true);
            }
        }

        /// <summary>A config as the shipped one is read: a settings file under Resources.</summary>
        private Config MakeConfig(string json)
        {
            var resources = Path.Combine(_dataFolder, "Resources");
            Directory.CreateDirectory(resources);
            File.WriteAllText(Path.Combine(resources, "configTest.json"), json);
            // The root points at the temporary folder only around the Config constructor. The file
            // is read from there, while everything else still loads from the shipped resources.
            EngineHost.ResourcesRoot = resources;
            // The name is given without the .json extension, matching the file written above.
            var config = new Config("configTest");
            EngineHost.ResourcesRoot = _resourcesRoot;
            return config;
        }

        [Fact]
        public void VolumeSettingsAreKeptAcrossARestartAndTheMusicVolumeIsHandedToTheMenuMusic()
        {
            _container.RegisterUnitySingleton<UIVolumeControl>();
            var volume = _container.Resolve<UIVolumeControl>();
            Assert.Equal(1f, volume.Sound);
            Assert.Equal(1f, volume.Music);
            Assert.True(volume.HitSound);

            volume.Sound = 0.25f;
            volume.Music = 0.5f;
            volume.HitSound = false;
            // Setting Music pushes the value straight to the MainMenuAmbient group, which is
            // checked at once.
            Assert.Equal(0.5f, MasterAudio.GetGroupVolume("MainMenuAmbient"));

            EngineHost.Reset();
            // The group is forced back to 1, so a later reading of 0.5 can only come from the
            // restarted control applying its saved volume.
            MasterAudio.SetGroupVolume("MainMenuAmbient", 1f);
            ContainerHolder.Container = new Container();
            ContainerHolder.Container.RegisterUnitySingleton<UIVolumeControl>();
            var restarted = ContainerHolder.Container.Resolve<UIVolumeControl>();

            // A different instance shows that the values were reloaded from storage and not read
            // off the old object.
            Assert.NotSame(volume, restarted);
            Assert.Equal(0.25f, restarted.Sound);
            Assert.Equal(0.5f, restarted.Music);
            Assert.False(restarted.HitSound);
            Assert.Equal(0.5f, MasterAudio.GetGroupVolume("MainMenuAmbient"));
        }

        [Fact]
        public void NetworkStateGoesOfflineWhenTheServerCannotBeReachedAndBackOnlineWhenTheCheckerReachesIt()
        {
            var requestQueue = new RequestQueue();
            _container.RegisterInstance(MakeConfig("{ \"ServerUnreachable\": true }"));
            _container.RegisterInstance(requestQueue);
            // BuildUp fills the queue's dependencies from the container, including the config just
            // registered.
            _container.BuildUp(requestQueue);
            _container.RegisterUnitySingleton<NetworkState>();
            var networkState = _container.Resolve<NetworkState>();
            Assert.False(networkState.OfflineMode);

            new GameObject("ConnectionChecker").AddComponent<ConnectionChecker>();
            // The checker needs two steps to try the unreachable server and turn the state
            // offline.
            EngineHost.Step();
            EngineHost.Step();
            Assert.True(networkState.OfflineMode);

            // The server can be reached again; the next periodic check finds it.
            _container.RegisterInstance(MakeConfig("{ }"));
            // Injecting again is needed, because the queue still holds the config it got from the
            // first BuildUp.
            _container.BuildUp(requestQueue);
            // After 10 seconds the next check has not come round yet. After a further 25 seconds
            // and one more step it has, so the check falls somewhere in that span.
            EngineHost.Step(10f);
            Assert.True(networkState.OfflineMode);
            EngineHost.Step(25f);
            EngineHost.Step();
            Assert.False(networkState.OfflineMode);
        }

        [Fact]
        public void PlayingOnLocalDataIsOfflineWhateverTheServerAnswers()
        {
            var requestQueue = new RequestQueue();
            // UseLocalState alone turns offline mode on after one checker step, with no
            // ServerUnreachable flag set.
            _container.RegisterInstance(MakeConfig("{ \"UseLocalState\": true }"));
            _container.RegisterInstance(requestQueue);
            _container.BuildUp(requestQueue);
            _container.RegisterUnitySingleton<NetworkState>();
            new GameObject("ConnectionChecker").AddComponent<ConnectionChecker>();
            EngineHost.Step();

            Assert.True(_container.Resolve<NetworkState>().OfflineMode);
        }

        [Fact]
        public void FacebookLoginHandsTheUserToTheSharedLogicAndGraphQueriesNeedALogin()
        {
            var defs = new GameObject("Definitions").AddComponent<DefinitionsComponent>().Defs;
            // A new player's default state, built from the definitions, backs the shared logic
            // that the login writes into.
            var core = new SharedLogicCore(DefaultState.CreateDefaultState(defs, -1), defs);
            _container.RegisterInstance<ISharedLogic>(core);
            _container.RegisterInstance(MakeConfig("{ }"));
            var requestQueue = new RequestQueue();
            _container.RegisterInstance(requestQueue);
            _container.BuildUp(requestQueue);
            _container.RegisterUnitySingleton<SharedTime>();
            _container.RegisterUnitySingleton<CommandProcessor>();
            _container.RegisterUnitySingleton<FacebookLogin>();
            _container.RegisterUnitySingleton<FacebookApiRequestQueue>();
            var login = _container.Resolve<FacebookLogin>();
            var graph = _container.Resolve<FacebookApiRequestQueue>();
            // One step lets the singletons finish their start-up before the handlers are attached.
            EngineHost.Step();
            var events = new List<string>();
            login.OnLogin += () => events.Add("login");
            login.OnLogout += () => events.Add("logout");

            // Before login, the graph query calls its error handler during the call, which is why
            // error comes first in the events.
            graph.Execute("/me/friends/", data => events.Add("friends"), error => events.Add("error"));
            Assert.False(FacebookWrapper.IsLoggedIn);

            login.FBLogin(() => events.Add("success"), () => events.Add("fail"));
            Assert.False(FacebookWrapper.IsLoggedIn);
            // Login completes on this step and not during FBLogin. Only then does IsLoggedIn turn
            // true, success and login are recorded, and the user id lands in the state's
            // FacebookId.
            EngineHost.Step();
            Assert.True(FacebookWrapper.IsLoggedIn);
            Assert.Equal(Facebook.Unity.FB.LocalUserId, core.State.FacebookId);

            IDictionary<string, object> friends = null;
            // Once logged in, the same query answers with a data list, which is empty here.
            graph.Execute("/me/friends/", data => friends = data, error => events.Add("error"));
            Assert.Empty((IList<object>)friends["data"]);

            login.FBLogout();
            Assert.False(FacebookWrapper.IsLoggedIn);
            // The full order is error from the early query, success and login from the step, and
            // logout from FBLogout, which takes effect at once. The friends callback writes to its
            // own variable, not to the events.
            Assert.Equal(new[] { "error", "success", "login", "logout" }, events);
        }

        [Fact]
        public void AFadeEndsOnRealTimeWhileTheGameIsPausedAndANewFadeReplacesARunningOne()
        {
            _container.RegisterUnitySingleton<FadeEffect>();
            var fade = _container.Resolve<FadeEffect>();
            var completed = 0;
            fade.OnFadeComplete += () => completed++;
            // A time scale of zero pauses game time, so the fade can only finish if it counts real
            // time.
            Time.timeScale = 0f;

            fade.FadeIn(0.5f);
            Assert.True(fade.IsFadeInActive);
            EngineHost.Step(0.3f);
            // FadeOut at 0.3 seconds replaces the running fade in without raising OnFadeComplete.
            // Its own 0.5 seconds run from here: after 0.3 more it is still going, and after
            // another 0.3 (0.6 is more than 0.5) it completes exactly once.
            fade.FadeOut(0.5f);
            Assert.False(fade.IsFadeInActive);
            Assert.True(fade.IsFadeOutActive);
            EngineHost.Step(0.3f);
            Assert.Equal(0, completed);
            EngineHost.Step(0.3f);

            Assert.Equal(1, completed);
            Assert.False(fade.IsFadeOutActive);
        }

        [Fact]
        public void AFightSceneLoadsBehindALoadingScreenWhileIsLoadingHoldsOffAnotherStart()
        {
            _container.RegisterUnitySingleton<Gui>();
            var gui = _container.Resolve<Gui>();
            var loaded = new List<string>();

            // With false, an AppLoadingScreen is shown while IsLoading holds. The callback runs
            // and IsLoading clears on the next step.
            SceneLoader.LoadScene("arena_test", () => loaded.Add("arena_test"), false);
            Assert.True(SceneLoader.IsLoading);
            Assert.NotNull(gui.Get<AppLoadingScreen>());
            EngineHost.Step();
            Assert.Equal(new[] { "arena_test" }, loaded);
            Assert.False(SceneLoader.IsLoading);

            // With true, a LoadingScreen is shown instead, and it is gone once the scene has
            // loaded on the step.
            SceneLoader.LoadScene("arena_vs", () => loaded.Add("arena_vs"), true);
            Assert.NotNull(gui.Get<LoadingScreen>());
            EngineHost.Step();
            Assert.Equal(new[] { "arena_test", "arena_vs" }, loaded);
            Assert.Null(gui.Get<LoadingScreen>());
        }

        /// <summary>The shared logic of a new player with the notification manager, whose factories queue what it raises.</summary>
        private SharedLogicCore StartNotifications(out FencingNotificationManager manager)
        {
            var definitions = new GameObject("Definitions").AddComponent<DefinitionsComponent>();
            var defs = definitions.Defs;
            var core = new SharedLogicCore(DefaultState.CreateDefaultState(defs, -1), defs);
            // The same objects are registered under several types (component, core, interface and
            // definitions), so each service resolves whichever type it asks for.
            _container.RegisterInstance(definitions);
            _container.RegisterInstance(core);
            _container.RegisterInstance<ISharedLogic>(core);
            _container.RegisterInstance(defs);
            _container.RegisterInstance(MakeConfig("{ }"));
            _container.RegisterCustom(() => new RequestQueue());
            _container.RegisterUnitySingleton<SharedTime>();
            _container.RegisterUnitySingleton<CommandProcessor>();
            _container.RegisterUnitySingleton<GameBBMediator>();
            // The manager is added after the registrations and returned through out, so a fact can
            // destroy it later.
            manager = new GameObject("Notifications").AddComponent<FencingNotificationManager>();
            return core;
        }

        [Fact]
        public void UnlocksAndCompletedQuestsFromTheSharedLogicAreQueuedInTheSavedProfile()
        {
            var core = StartNotifications(out var manager);
            var defs = core.Defs;
            var commands = _container.Resolve<CommandProcessor>();

            // Winning the first level gives its revenue, which opens the styles menu's locker.
            commands.ExecuteCommand(new CommandPvpProcessResults { Result = EloRatingGameResult.GameResultWin, CurrentLevel = "test1" });
            // A property got opens the action that needs it.
            core.Context.PropertyModule.Give("prop_action_feint");

            // Both events queued notifications while the manager existed. The menu unlock is
            // matched through its menu button's locker id and the move unlock by action name, and
            // no new-banner notification is queued.
            var queued = core.Context.NotificationModule.GetNotifications();
            Assert.Contains(queued, x => x.CommandMenuUnlockNotification != null
                && defs.MenuButtons.Single(m => m.Id == x.CommandMenuUnlockNotification.menuId).LockerId == "lock_styles");
            Assert.Contains(queued, x => x.CommandMoveUnlockNotification != null && x.CommandMoveUnlockNotification.actionName == "action_feint_mastered");
            Assert.Contains(queued, x => x.CommandQuestNotification != null);
            Assert.DoesNotContain(queued, x => x.CommandOpenNewBanner != null);

            // With the manager destroyed, a further property gives no move-unlock notification, so
            // queuing depends on the manager being alive.
            UnityEngine.Object.DestroyImmediate(manager.gameObject);
            core.Context.PropertyModule.Give("prop_action_doublet");
            Assert.DoesNotContain(core.Context.NotificationModule.GetNotifications(), x => x.CommandMoveUnlockNotification != null
                && x.CommandMoveUnlockNotification.actionName == "action_doublet");
        }

        [Fact]
        public void PvpWinsPayingATournamentStepAndLevellingUpTheStyleQueueTheirNotifications()
        {
            var core = StartNotifications(out _);
            var commands = _container.Resolve<CommandProcessor>();

            // The tournament update comes before the wins. With it, four wins on pvp_1 queue a
            // prize for tournament_bronze_step_3 and a style level-up to classic_2.
            commands.ExecuteCommand(new CommanPvpUpdateTournament());
            for (var i = 0; i < 4; i++)
            {
                commands.ExecuteCommand(new CommandPvpProcessResults { Result = EloRatingGameResult.GameResultWin, CurrentLevel = "pvp_1" });
            }

            var queued = core.Context.NotificationModule.GetNotifications();
            Assert.Contains(queued, x => x.CommandPvpPrizeNotification != null && x.CommandPvpPrizeNotification.PvpTournamentStepId == "tournament_bronze_step_3");
            Assert.Contains(queued, x => x.CommandStyleLevelUpNotification != null && x.CommandStyleLevelUpNotification.StyleId == "classic_2");
        }

        [Fact]
        public void NoAdIsReadySoNothingIsShownAndNothingGiven()
        {
            _container.RegisterUnitySingleton<AdsManager>();
            var rewarded = false;

            _container.Resolve<AdsManager>().ShowAd(() => rewarded = true);
            // With no ad ready, ShowAd must not call the reward callback, even after a step gives
            // any deferred work a chance to run.
            EngineHost.Step();

            Assert.False(rewarded);
        }
    }
}
