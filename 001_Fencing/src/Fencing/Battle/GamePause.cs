using System;
using System.Collections.Generic;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Game time is the product of the scales set here by kind: Standard (halted after a broken
    /// state), Global (the pause), Game (a tutorial freezing the fight) and Misc (a notification
    /// over the game).
    /// </summary>
    public static class TimeSwitcher
    {
        public enum TimeType
        {
            Standard,
            Global,
            Game,
            Misc
        }

        private static readonly Dictionary<TimeType, float> Scales = new Dictionary<TimeType, float>();

        public static void SetTimescale(TimeType type, float scale)
        {
            Scales[type] = scale;
            var timeScale = 1f;
            foreach (var value in Scales.Values)
            {
                timeScale *= value;
            }
            Time.timeScale = timeScale;
        }
    }

    /// <summary>
    /// The pause of the fight. A pause stops game time and the fighters' input, except in a pvp
    /// fight, which goes on while the menu is open.
    /// </summary>
    public class GamePause : MonoBehaviour
    {
        [Dependency]
        private GameBBMediator _gameMediator;

        public event Action<bool> OnPauseToggle = x => { };

        public bool IsPaused { get; private set; }

        public bool IsSinglePlayerPause { get; private set; }

        public void TogglePause()
        {
            IsPaused = !IsPaused;
            IsSinglePlayerPause = IsPaused && !_gameMediator.IsInPVPFight;
            TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Global, IsSinglePlayerPause ? 0f : 1f);
            OnPauseToggle(IsPaused);
        }
    }

    /// <summary>
    /// The training hall's mediator; the debug training makes the player's moves random ones.
    /// </summary>
    public class TrainingBBMediator : MonoBehaviour
    {
        private bool _isTrainDebug;

        public void SetTrainDebug()
        {
            _isTrainDebug = true;
        }
    }

    /// <summary>
    /// Shows the info message of the screen on top (a caption and a text per screen). Called for
    /// the screen (markPassed), it shows it only while that screen's tutorial step is unpassed and
    /// marks the step; the info buttons' call shows it always.
    /// </summary>
    public class TutorialInfoDispatcher : MonoBehaviour
    {
        private static readonly Dictionary<string, TutorialFlags> Flags = new Dictionary<string, TutorialFlags>
        {
            { "MainMenuScreen", TutorialFlags.MainMenuTutor },
            { "CampaignMMXScreen", TutorialFlags.PvEScreenTutor },
            { "PvpScreen", TutorialFlags.PvPScreenTutor },
            { "PvpOpponentsScreen", TutorialFlags.PvPOpponentsTutor },
            { "CustomizationScreen", TutorialFlags.CustomizationTutor },
            { "StylesGroupsScreen", TutorialFlags.StylesGroupsTutor },
            { "ClubScreen", TutorialFlags.ClubScreenTutor },
            { "GamePauseScreen", TutorialFlags.FightDescription }
        };

        [Dependency]
        private Gui _gui;

        [Dependency]
        private CommandProcessor _commandProcessor;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        public void DetectScreenAndShowInfo()
        {
            DetectScreenAndShowInfo(false);
        }

        public void DetectScreenAndShowInfo(bool markPassed)
        {
            var pause = _gui.Get<GamePauseScreen>();
            var screen = pause != null && pause.gameObject.activeSelf ? pause : _gui.TopScreen;
            if (screen == null)
            {
                return;
            }

            var name = screen.GetType().Name;
            TutorialFlags flag;
            var tracked = Flags.TryGetValue(name, out flag) && markPassed;
            if (tracked && _sharedLogicCore.Context.TutorialModule.IsStepPassed(flag))
            {
                return;
            }
            MessageBoxScreen.Show("tutorial_info_" + name + "_caption", "tutorial_info_" + name + "_desc", "common_yes",
                null, null, null, null, "CoachHintScreen");

            if (tracked)
            {
                _commandProcessor.ExecuteCommand(new CommandTutorInfoPassed { Flag = flag });
            }
        }
    }

    /// <summary>
    /// After the first fight, watches the screens: the first time the main menu, the campaign or the
    /// customization comes on top, its info is shown and marked as passed.
    /// </summary>
    public class TutorialInfoTracker : IDisposable
    {
        private readonly Gui _gui;

        public TutorialInfoTracker()
        {
            _gui = ContainerHolder.Container.Resolve<Gui>();
            _gui.OnChangeScreen += OnChangeScreen;
        }

        public void Dispose()
        {
            _gui.OnChangeScreen -= OnChangeScreen;
        }

        private void OnChangeScreen(Component from, Component to)
        {
            if (to is MainMenuScreen || to is CampaignMMXScreen || to is CustomizationScreen)
            {
                ContainerHolder.Container.Resolve<TutorialInfoDispatcher>().DetectScreenAndShowInfo(true);
            }
        }
    }
}
