/*
 * Pause menu behaviour. Awake injects dependencies and binds a view model with the pause caption.
 * Each enable refreshes the debug and tutorial flags and replaces caption and description with
 * tutorial texts for the current level. Escape resumes unless a dialog is open. Exit leaves the
 * battle, hides this screen and closes the HUD.
 */
using PestelLib.ClientConfig;
using PestelLib.UI;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class GamePauseScreen : MonoBehaviour
    {
        [DependencyAttribute]
        private GameBBMediator _gameMediator;

        private GamePauseContext _viewModel;

        [DependencyAttribute]
        private GamePause _gamePause;

        [DependencyAttribute]
        private Gui _guiManager;

        [DependencyAttribute]
        private TutorialInfoDispatcher _tutorialInfoDispatcher;

        [DependencyAttribute]
        private Config _config;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _viewModel = new GamePauseContext();
            _viewModel.Model = this;
            _viewModel.Caption = "pause_pause";
            _viewModel.Description = string.Empty;
            GetComponent<UIRootContext>().SetContext(_viewModel);
        }

		private void Start()
		{
		    _viewModel.IsDebugUI = _config.IsDebugUI;
		}

		private void OnEnable()
        {
            // Guarded because _config may still be null here; Start sets the flag again.
            if (_config != null)
            {
                _viewModel.IsDebugUI = _config.IsDebugUI;
            }
            _viewModel.IsTutorial = _gameMediator.RoundLogic.IsTutorial();
            // Overrides the Awake caption on every enable. An event type whose string form is X
            // gives the description key "tutorial_temp_X".
            Init("tutorial_temp_in_fight_caption", "tutorial_temp_" + _gameMediator.CurrentLevel.Def.EventType);
		}

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // An open dialog takes Escape first, so the game does not resume beneath it.
                if (_guiManager.AnyVisibleDialog) { return; }

                Resume();
            }
        }
        


        public void SetExitEnabled(bool isEnabled)
		{
			_viewModel.IsExitAllowed = isEnabled;
		}

        [BindableMethod]
        public void Resume()
        {
            // The IsPaused check stops a second Resume from toggling a running game back into
            // pause.
            if (_gamePause.IsPaused)
            {
                _gamePause.TogglePause();
                _guiManager.Hide(gameObject);
            }
        }

        [BindableMethod]
        public void Exit()
        {
            _gameMediator.CleanUpAndExitFromBattle();
            _guiManager.Hide(gameObject);
            _guiManager.Close<HUDScreen>();
        }

        [BindableMethod]
        public void ShowInfo()
        {
            _tutorialInfoDispatcher.DetectScreenAndShowInfo(false);
        }

        [BindableMethod]
        public void DebugWin()
        {
            // Unpauses before the debug win is applied to the round.
            Resume();
            _gameMediator.RoundLogic.DbgFinishBattle(S.EloRatingGameResult.GameResultWin);
        }

        public void Init(string caption, string description)
        {
            _viewModel.Caption = caption;
            _viewModel.Description = description;
        }
    }
}
