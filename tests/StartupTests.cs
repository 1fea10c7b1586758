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
        public void NewPlayerGetsASavedProfileAndTheRegistrationScreen()
        {
            Start();

            Assert.True(File.Exists(TaskInitPlayerState.SavePath));
            var saved = FencingSerializer.Deserialize<SportsmanState>(File.ReadAllBytes(TaskInitPlayerState.SavePath));
            // The policy was accepted through the dialog, and that command was saved.
            Assert.True(ContainerHolder.Container.Resolve<SharedLogicCore>().Context.TutorialModule.IsStepPassed(TutorialFlags.LisenceInfo));
            Assert.Equal(ContainerHolder.Container.Resolve<SharedLogicCore>().State.CommandSerialNumber, saved.CommandSerialNumber);
            Assert.IsType<RegistrationScreen>(ContainerHolder.Container.Resolve<Gui>().TopScreen);
        }

        [Fact]
        public void InRussianTheRegistrationListsTheCountriesByTheirRussianNames()
        {
            EngineHost.PersistentDataPath = _data;
            PlayerPrefs.SetString("CurrentLocale", "ru");
            PlayerPrefs.Save();

            Start();

            var screen = (RegistrationScreen)ContainerHolder.Container.Resolve<Gui>().TopScreen;
            var context = (RegistrationContext)typeof(RegistrationScreen).GetField("_viewModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
            // Италия, Международная, Франция.
            Assert.Equal(new[] { "ita", "fie", "fra" }, context.Countries.Items.Select(x => x.Id));
        }

        [Fact]
        public void SecondStartLoadsTheSavedProfileAndShowsTheMainMenu()
        {
            Start();
            ContainerHolder.Container.Resolve<CommandProcessor>().ExecuteCommand(new CommandRegistration { Name = "Tester", Country = "fie" });
            EngineHost.Step();

            Start();

            Assert.Equal("Tester", ContainerHolder.Container.Resolve<SharedLogicCore>().Context.PlayerIdentity.PlayerName);
            Assert.IsType<MainMenuScreen>(ContainerHolder.Container.Resolve<Gui>().TopScreen);
        }

        [Fact]
        public void WithTheServerUnreachableStartUpCompletesOnTheLocalState()
        {
            // A copy of the client's resources whose config makes the server stand-in unreachable.
            var resources = Path.Combine(_data, "Resources");
            foreach (var file in Directory.GetFiles(EngineHost.ResourcesRoot, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(resources, Path.GetRelativePath(EngineHost.ResourcesRoot, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var config = Path.Combine(resources, "configAndroidRelease.json");
            var settings = JObject.Parse(File.ReadAllText(config));
            settings["ServerUnreachable"] = true;
            File.WriteAllText(config, settings.ToString());
            EngineHost.ResourcesRoot = resources;

            Start();

            Assert.True(ContainerHolder.Container.Resolve<Config>().ServerUnreachable);
            Assert.True(File.Exists(TaskInitPlayerState.SavePath));
            Assert.False(File.Exists(Path.Combine(_data, "server_profile.bin")));
            Assert.IsType<RegistrationScreen>(ContainerHolder.Container.Resolve<Gui>().TopScreen);
        }

        private void Start()
        {
            StartFresh(_data);
        }

        /// <summary>
        /// A start as in a new process: a fresh scene, the start-up's static caches and those of the given types
        /// emptied, then the example host's scene run to the end of start-up.
        /// </summary>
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

            var initializer = Host.MakeScene();
            Host.Run(initializer);

            Assert.True(initializer.InitCompleted);
        }
    }
}
