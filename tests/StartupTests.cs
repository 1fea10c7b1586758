using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Fencing;
using Newtonsoft.Json.Linq;
using PestelLib.ClientConfig;
using PestelLib.FencingSerialization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Tests that drive the engine stand-in, whose scene and frame loop are static, run one at a time.</summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    /// <summary>The start as the example host drives it: a fresh scene, the frame loop, a data folder per test.</summary>
    [Collection("Engine")]
    public class StartupTests : IDisposable
    {
        private readonly string _data = Path.Combine(Path.GetTempPath(), "startup-test-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            EngineHost.Reset();
            EngineHost.ResourcesRoot = null;
            if (Directory.Exists(_data))
            {
                Directory.Delete(_data, true);
            }
        }

        [Fact]
        public void NewPlayerGetsASavedProfileAndTheTutorialIntro()
        {
            Start();

            Assert.True(File.Exists(TaskInitPlayerState.SavePath));
            var saved = FencingSerializer.Deserialize<SportsmanState>(File.ReadAllBytes(TaskInitPlayerState.SavePath));
            // The policy was accepted through the dialog, and that command was saved.
            Assert.True(ContainerHolder.Container.Resolve<SharedLogicCore>().Context.TutorialModule.IsStepPassed(TutorialFlags.LisenceInfo));
            Assert.Equal(ContainerHolder.Container.Resolve<SharedLogicCore>().State.CommandSerialNumber, saved.CommandSerialNumber);
            // The mediator's flow, which start-up hands over to, takes a player who has not fought yet to the intro.
            var mediator = ContainerHolder.Container.Resolve<GameBBMediator>();
            Assert.Equal("tutorial_fight_intro", mediator.CurrentLevelId);
            Assert.Equal(GameMode.BasicTutorial, mediator.CurrentGameMode);
            Assert.NotNull(mediator.Player);
            Assert.NotNull(mediator.Opponent);
            // The quests' tracker started after the players were made, on the player's attack.
            var quests = ContainerHolder.Container.Resolve<QuestEventsProcessor>();
            Assert.Same(mediator.Player.GetComponent<PlayerAttack>(), typeof(QuestEventsProcessor).GetField("_playerAttack", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(quests));
        }

        [Fact]
        public void InRussianTheRegistrationListsTheCountriesByTheirRussianNames()
        {
            EngineHost.PersistentDataPath = _data;
            PlayerPrefs.SetString("CurrentLocale", "ru");
            PlayerPrefs.Save();

            Start();

            // The intro's fight ends in the registration.
            var screen = ContainerHolder.Container.Resolve<Gui>().Show<RegistrationScreen>(GuiScreenType.Window);
            var context = (RegistrationContext)typeof(RegistrationScreen).GetField("_viewModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
            // Италия, Международная, Франция.
            Assert.Equal(new[] { "ita", "fie", "fra" }, context.Countries.Items.Select(x => x.Id));
        }

        [Fact]
        public void SecondStartLoadsTheSavedProfileAndShowsTheMainMenu()
        {
            Start();
            Register(PlayerChar.Man);

            // Each showing of a screen is tracked once (Flurry's screen event): the menu is shown once.
            var written = Written(Start);

            Assert.Single(written.Split('\n'), line => line.Trim() == "[Flurry] Screen screen=MainMenuScreen");
            Assert.Equal("Tester", ContainerHolder.Container.Resolve<SharedLogicCore>().Context.PlayerIdentity.PlayerName);
            Assert.IsType<MainMenuScreen>(ContainerHolder.Container.Resolve<Gui>().TopScreen);
            Assert.Equal(GameBBMediatorFSM.FsmState.Menu, ContainerHolder.Container.Resolve<GameBBMediator>().GetComponent<GameBBMediatorFSMHolder>().Fsm.state);
        }

        [Fact]
        public void ARegisteredPlayersStartBringsTheDailyRewardOverTheMainMenu()
        {
            Start();
            Register(PlayerChar.Man);

            Start();
            EngineHost.Step();

            Assert.NotNull(ContainerHolder.Container.Resolve<Gui>().Get<DailyRewardsScreen>());
        }

        [Fact]
        public void ChoosingACharacterGivesThePlayersFencerItsGender()
        {
            Start();

            new ObjectContext { Id = PlayerChar.Woman }.SetAsActive();

            Assert.Equal(PlayerChar.Woman, ContainerHolder.Container.Resolve<Player>("Player").GetGender());
        }

        [Fact]
        public void ARegisteredMansSecondStartHasAManFencer()
        {
            Start();
            Register(PlayerChar.Man);

            Start();

            Assert.Equal(PlayerChar.Man, ContainerHolder.Container.Resolve<Player>("Player").GetGender());
        }

        /// <summary>The player, past the first fight, registers from the country, dressed as the given character (which makes it his).</summary>
        internal static void Register(PlayerChar character, string country = "fie")
        {
            var commands = ContainerHolder.Container.Resolve<CommandProcessor>();
            commands.ExecuteCommand(new CommandTutorInfoPassed { Flag = TutorialFlags.FirstFight });
            var part = ContainerHolder.Container.Resolve<Definitions>().CustomizationDefs.First(x => x.Default && x.Gender == character);
            commands.ExecuteCommand(new CommandChangeCustomization { Id = part.Id, Part = part.Part });
            commands.ExecuteCommand(new CommandRegistration { Name = "Tester", Country = country });
            EngineHost.Step();
        }

        [Fact]
        public void PreloadingTheScreensAtStartLeavesThePvpTutorialUnpassedUntilThePvpScreenIsShown()
        {
            Start();
            var tutorial = ContainerHolder.Container.Resolve<SharedLogicCore>().Context.TutorialModule;
            Assert.False(tutorial.IsStepPassed(TutorialFlags.PvPScreenTutor));

            ContainerHolder.Container.Resolve<Gui>().Show<PvpScreen>(GuiScreenType.Window);

            Assert.True(tutorial.IsStepPassed(TutorialFlags.PvPScreenTutor));
        }

        [Fact]
        public void EachClubMissionIsShownInItsOwnSlot()
        {
            Start();
            Register(PlayerChar.Man);
            var lockers = ContainerHolder.Container.Resolve<SharedLogicCore>().Context.LockerModule;
            lockers.Unlock("lock_club_slot2");
            lockers.Unlock("lock_club_slot3");

            var screen = ContainerHolder.Container.Resolve<Gui>().Show<ClubScreen>(GuiScreenType.Window);
            EngineHost.Step();

            var slots = ((ClubContext)screen.GetComponent<UiData.UIRootContext>().Context).Slots.Items.ToList();
            Assert.Equal(3, slots.Count(x => x.IsMissionAssigned));
            Assert.All(slots, x => Assert.Equal(x.SlotId, x.Mission.SlotId));
        }

        [Fact]
        public void TheClubsComputerFriendCarriesItsFencersNameAndLosesTheMissionColourWhenItEnds()
        {
            Start();
            Register(PlayerChar.Man);
            // The club trials are passed.
            ContainerHolder.Container.Resolve<SharedLogicCore>().State.Levels.Single(x => x.Id == "club_trials").EventState = EventState.Passed;
            var screen = ContainerHolder.Container.Resolve<Gui>().Show<ClubScreen>(GuiScreenType.Window);
            var club = (ClubContext)screen.GetComponent<UiData.UIRootContext>().Context;
            var friend = club.Friends.Items.Single();
            Assert.Equal("Club Captain", friend.Name);

            // The friend goes on the first mission, which then runs its hour out.
            ((FriendModel)friend.Model).SwitchMarked();
            EngineHost.Step();
            var mission = (ClubMissionModel)club.Slots.Items.First().Mission.Model;
            mission.StartMission();
            Assert.NotEqual("ffffff00", friend.MissionColor);
            var hour = TimeSpan.FromHours(1).Ticks;
            ContainerHolder.Container.Resolve<SharedLogicCore>().State.ClubMissionStates.Single(x => x.WasStarted).Timestamp -= hour;
            ((ClubMissionState)typeof(ClubMissionModel).GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mission)).Timestamp -= hour;
            EngineHost.Step();
            Assert.False(mission.ViewModel.IsSliderBlinking);
            mission.GetRevenue();

            Assert.False(friend.Occupied);
            Assert.Equal("ffffff00", friend.MissionColor);
        }

        [Fact]
        public void AnEnergyPanelShowsItsOwnPoolsRefillPrice()
        {
            Start();

            // definitions.json prices the tower's refill at 10 and the standard pool's at 5.
            Assert.Equal(10, ContainerHolder.Container.Resolve<MkEnergyModel>("MkEnergy").ViewModel.RefillCost);
        }

        [Fact]
        public void AMoveChosenOnTheMovesScreenIsShownAsItsSlotsChoice()
        {
            Start();
            Register(PlayerChar.Man);
            Resources.Load<GameObject>("RepertuarScreen").AddComponent<UiData.UIRootContext>();
            var context = (RepertuarContext)ContainerHolder.Container.Resolve<Gui>().Show<RepertuarScreen>(GuiScreenType.Window).GetComponent<UiData.UIRootContext>().Context;
            Func<RepertuarSlot> feints = () => context.Slots.Items.Single(x => x.Icon == "SlotFeint");

            // The slot lists fewer moves than it holds: the doublet before the beat is not owned.
            feints().InactiveActions.SelectItem(feints().InactiveActions.Items.ToList().FindIndex(x => x.Type == BattleActionType.Beat));

            Assert.Equal(BattleActionType.Beat, feints().Actions.SelectedItem.Type);
        }

        [Fact]
        public void AQueuedNotificationIsShownOverTheMainMenu()
        {
            Start();
            ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(new CommandRegistration { Name = "Tester", Country = "fie" });
            EngineHost.Step();
            Start();
            var notifications = ContainerHolder.Container.Resolve<SharedLogicCore>().Context.NotificationModule;
            var queued = notifications.GetNotifications().Count();
            Assert.NotEqual(0, queued);
            // The prefab's default list: notifications come up over the main menu.
            ContainerHolder.Container.Resolve<NotificationSettings>().Screens.Add(nameof(MainMenuScreen));

            ContainerHolder.Container.Resolve<Gui>().Show<MainMenuScreen>(GuiScreenType.AdditionalBackground);

            // The first is shown, the others wait for it.
            Assert.True(ContainerHolder.Container.Resolve<FencingNotificationManager>().IsShowingNotifications);
            Assert.Equal(queued - 1, notifications.GetNotifications().Count());
        }

        [Fact]
        public void AStoredStyleUnlockIsShownOverTheMainMenuUntilItIsAnswered()
        {
            Start();
            Register(PlayerChar.Man);
            Start();
            var notifications = ContainerHolder.Container.Resolve<SharedLogicCore>().Context.NotificationModule.GetNotifications();
            notifications.Clear();
            ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(new NotificationContainer { CommanOpenNewStyle = new CommanOpenNewStyle { StyleId = "attack_1" } });
            ContainerHolder.Container.Resolve<NotificationSettings>().Screens.Add(nameof(MainMenuScreen));

            var gui = ContainerHolder.Container.Resolve<Gui>();
            gui.Show<MainMenuScreen>(GuiScreenType.AdditionalBackground);

            Assert.True(ContainerHolder.Container.Resolve<FencingNotificationManager>().IsShowingNotifications);
            // Answered "later", it is not shown again.
            gui.Get<MessageBoxScreen>("RewardSplashScreen").OnPressA();
            Assert.False(ContainerHolder.Container.Resolve<FencingNotificationManager>().IsShowingNotifications);
            Assert.Empty(notifications);
        }

        [Fact]
        public void AFrenchPlayersClubTrialsDrawTheirBracketFromTheFrenchNames()
        {
            Start();
            Register(PlayerChar.Man, "fra");

            // The trials' fight button, as CampaignMMXEventModel presses it: tier A has no country of its own.
            var bracket = ContainerHolder.Container.Resolve<FixtureListDataContainer>();
            EngineHost.Step();
            ContainerHolder.Container.Resolve<GameBBMediator>().CurrentLevelId = "club_trials";
            bracket.SetNewRandomOpponents();

            var french = ContainerHolder.Container.Resolve<Definitions>().OpponentNames.Where(x => x.CountryId == "fra").Select(x => x.ManName);
            Assert.Equal(french.Skip(1), bracket._viewModel.Elements.Items.Skip(1).Take(7).Select(x => x.Name));
        }

        [Fact]
        public void WithTheServerUnreachableStartUpCompletesOnTheLocalState()
        {
            // A copy of the client's resources whose config makes the server stand-in unreachable.
            var config = Path.Combine(ResourcesCopy(), "configAndroidRelease.json");
            var settings = JObject.Parse(File.ReadAllText(config));
            settings["ServerUnreachable"] = true;
            File.WriteAllText(config, settings.ToString());

            Start();

            Assert.True(ContainerHolder.Container.Resolve<Config>().ServerUnreachable);
            Assert.True(File.Exists(TaskInitPlayerState.SavePath));
            Assert.False(File.Exists(Path.Combine(_data, "server_profile.bin")));
            Assert.Equal("tutorial_fight_intro", ContainerHolder.Container.Resolve<GameBBMediator>().CurrentLevelId);
        }

        [Fact]
        public void OnTheCampaignScreenATutorialCardSelectsNoEventATierWhoseBlockerHasNoStateStaysOpenAndATierOfOneEventScrollsToIt()
        {
            // Definitions in which the second city's strip holds its boss alone, and the city is blocked by a level
            // that no profile holds.
            var path = Path.Combine(ResourcesCopy(), "definitions.json");
            var definitions = JObject.Parse(File.ReadAllText(path));
            foreach (var level in definitions["LevelDefs"].Where(x => ((string)x["Id"]).StartsWith("city2_")))
            {
                level["Level"] = 0;
            }
            definitions["LevelTiers"][1]["BlockerId"] = "ladder1_final";
            File.WriteAllText(path, definitions.ToString());
            Start();
            Register(PlayerChar.Man);
            // The menu's city, with no city loaded.
            BattleTests.Set(ContainerHolder.Container.Resolve<CityGrid>(), "_citiesRoot", new GameObject("Cities").transform);
            var screen = ContainerHolder.Container.Resolve<Gui>().Show<CampaignMMXScreen>(GuiScreenType.Window);
            var context = (CampaignMMXContext)screen.GetComponent<UiData.UIRootContext>().Context;

            // A tutorial's card is tapped: it is not on the strip.
            ((CampaignMMXEventModel)context.Tiers.GetItem(0).Events.Items.Single(x => x.Id == "tutorial_jab").Model).OnSelect();
            Assert.False(context.HasSelectedEvent);

            // The arrow to the second city refreshes it: it stays open, as the first load left it.
            Assert.False(context.Tiers.GetItem(1).Locked);
            screen.Next();
            Assert.False(context.Tiers.GetItem(1).Locked);

            // Its one event is selected.
            screen.SelectEventItem(0);
            Assert.Equal("ladder2_boss", context.SelectedEvent.Id);
            Assert.Equal(0f, context.Tiers.GetItem(1).HorizontalScrollFocus);
        }

        /// <summary>A copy of the client's resources in the test's data folder, which the next start reads.</summary>
        private string ResourcesCopy()
        {
            var resources = Path.Combine(_data, "Resources");
            foreach (var file in Directory.GetFiles(EngineHost.ResourcesRoot, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(resources, Path.GetRelativePath(EngineHost.ResourcesRoot, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            EngineHost.ResourcesRoot = resources;
            return resources;
        }

        private void Start()
        {
            StartFresh(_data);
        }

        /// <summary>
        /// A start as in a new process: a fresh scene, the start-up's static caches and those of the given types
        /// emptied, the fencer prefab's parts built as the battle tests build them, then the example host's scene run
        /// to the end of start-up.
        /// </summary>
        /// <summary>What the run writes to the console (the analytics stand-ins write their events there).</summary>
        internal static string Written(Action run)
        {
            var console = Console.Out;
            var written = new StringWriter();
            Console.SetOut(written);
            try
            {
                run();
            }
            finally
            {
                Console.SetOut(console);
            }
            return written.ToString();
        }

        internal static void StartFresh(string data, params Type[] moreStatics)
        {
            EngineHost.Reset();
            foreach (var type in new[] { typeof(TaskInitDependencyInjection), typeof(PlayerPrefsCached) }.Concat(moreStatics))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                {
                    if (field.GetValue(null) is IDictionary cache)
                    {
                        cache.Clear();
                    }
                    else if (!field.IsInitOnly)
                    {
                        field.SetValue(null, null);
                    }
                }
            }
            EngineHost.PersistentDataPath = data;

            BattleTests.MakeFencerPrefabs(DefinitionsComponent.Load(Resources.Load<TextAsset>("definitions").text));
            // The context root of a screen that start-up preloads and a test reads.
            Resources.Load<GameObject>("ClubScreen").AddComponent<UiData.UIRootContext>();
            // The campaign screen's context root and the parts its prefab holds: the tier slider, the side panel.
            var campaign = Resources.Load<GameObject>("CampaignMMXScreen");
            campaign.AddComponent<UiData.UIRootContext>();
            var screen = campaign.AddComponent<CampaignMMXScreen>();
            var piano = new GameObject("Piano").AddComponent<PianoControl>();
            BattleTests.Set(piano, "_slider", new GameObject("Slider").AddComponent<UnityEngine.UI.Slider>());
            BattleTests.Set(screen, "_pianoControl", piano);
            BattleTests.Set(screen, "_canvasGroup", campaign.AddComponent<CanvasGroup>());
            BattleTests.Set(screen, "_sidePanel", new GameObject("SidePanel").AddComponent<UnityEngine.UI.Image>().rectTransform);
            var initializer = Host.MakeScene();
            Host.Run(initializer);

            Assert.True(initializer.InitCompleted);
        }
    }
}
