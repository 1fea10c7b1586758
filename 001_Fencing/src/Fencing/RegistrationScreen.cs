/*
 * Runs a two-step registration screen. On the first step the player picks a country and gender,
 * and on the second the player enters a name; after that, registration commands are sent and the
 * screen closes. Awake injects dependencies and binds a RegistrationContext view model. Start
 * fills the country list sorted by localized name, preselects the configured default and scrolls
 * the grid to it. Apply is the forward action for both steps: the first call advances the Animator
 * to the name step, and the second validates the name and opens a coach hint whose confirmation
 * starts a fade. When the fade completes, OnCompleteHideAnimation sends the commands and raises
 * OnClose, while GoBack and Escape return to the country step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using DarkTonic.MasterAudio;
using S;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using PestelLib.ClientConfig;
using PestelLib.Log;
using PestelLib.Localization;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;

namespace Fencing
{
    public class RegistrationScreen : MonoBehaviour
    {
        /// <summary>
        /// Longest accepted name after whitespace normalization; a longer name triggers a prompt
        /// that offers its first 12 characters instead.
        /// </summary>
        private const int MAX_NAME_LENGTH = 12;

        /// <summary>
        /// Invoked last in OnCompleteHideAnimation; it starts as an empty delegate, so invoking it
        /// needs no null check.
        /// </summary>
        public Action OnClose = () => { };

        [DependencyAttribute("Player")]
        private Player _player;

        [DependencyAttribute("Opponent")]
        private AISportsman _opponent;

        [Dependency]
        private CommandProcessor _commandProcessor;

        [Dependency]
        private Gui _gui;

        [DependencyAttribute]
        private DefinitionsComponent _defs;

        [DependencyAttribute]
        private SportsmenRoom _sportsmenRoom;

        [DependencyAttribute]
        private FadeEffect _fadeEffect;

        [DependencyAttribute]
        private LocalizationData _localization;

        [DependencyAttribute]
        private GameBBMediator _gameMediator;

        [Dependency]
        private Initializer _initializer;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency]
        private PestelLib.SharedLogic.SharedLogicCore _sharedLogicCore;

        /// <summary>
        /// Country id preselected in Start; if no country in the filtered list has this id, index 0
        /// is selected instead.
        /// </summary>
        [SerializeField]
        private string _defaultCountry = "fie";

        [SerializeField]
        private GridLayoutGroup _countriesGrid;

        [SerializeField]
        private RectTransform _countriesList;

        [SerializeField]
        private GameObject _backButton;

        [SerializeField]
        private InputField _nameInputField;

        /// <summary>
        /// False on the country step and true on the name step; Apply and GoBack flip it together
        /// with the matching Animator trigger.
        /// </summary>
        private bool _countrySelected;

        private RegistrationContext _viewModel;

        private Animator _sportsmenRoomAnimator;

        private Animator _animator;

        /// <summary>
        /// Coach hint opened by a fully validated Apply; OnDisable and OnDestroy close it if it is
        /// still set, so it does not outlive this screen.
        /// </summary>
        private GameObject _closeScreen;

        /// <summary>
        /// Set by the hint's confirm callback so the fade, the OnFadeComplete subscription and the
        /// tutorial stats run at most once.
        /// </summary>
        private bool _isCloseSequenceStarted;

        private void Awake()
        {
            // The injected fields must be filled here, before OnEnable, Start and Update read
            // them.
            ContainerHolder.Container.BuildUp(this);
            _animator = GetComponent<Animator>();
            // The view model keeps a reference back to this screen and is handed to UIRootContext,
            // so bound UI reads and writes it.
            _viewModel = new RegistrationContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);
            _viewModel.IsAndroid = Application.platform == RuntimePlatform.Android;
        }

        /// <summary>
        /// Runs as a coroutine so the preview room animator and the character FSM events are
        /// touched only after a 0.1 second wait.
        /// </summary>
        private IEnumerator Start()
        {
            int defaultCountryIndex = 0;

            // Sorting by localized name keeps list indices in the order the player sees, which the
            // scroll offset below relies on.
            var countries =
                _defs.Defs.Countries.OrderBy(x => _localization.Get(x.Name))
                    .ToList();
            
            // Two country ids are removed after sorting, so the indices used below still match the
            // visible rows.
            countries.RemoveAll(
                country =>
                    country.Id == "bra" ||
                    country.Id == "wuxi");

            for (int i = 0; i < countries.Count; i++)
            {
                _viewModel.Countries.Add(new CountryContext
                {
                    Id = countries[i].Id,
                    Name = countries[i].Name
                });

                // If no id matches, defaultCountryIndex stays 0; if several match, the last one
                // wins.
                if(countries[i].Id == _defaultCountry)
                {
                    defaultCountryIndex = i;
                }
            }
            // The handler is attached before SelectItem, so any selection change that SelectItem
            // raises already reaches it.
            _viewModel.Countries.OnSelectionChange += CountriesOnOnSelectionChange;
            _viewModel.Countries.SelectItem(defaultCountryIndex);

            _viewModel.Gender = (int)_player.GetGender();

            // Scrolls so the default country sits two rows below the top: with cells 80 high and
            // spacing 10, index 7 gives (7 - 2) * 90 = 450; indices 0 and 1 give a negative
            // offset.
            var itemHeight = _countriesGrid.cellSize.y + _countriesGrid.spacing.y;
            var verticalOffset = (defaultCountryIndex - 2) * itemHeight;

            _countriesList.anchoredPosition = new Vector2(_countriesList.anchoredPosition.x, verticalOffset);

            yield return new WaitForSeconds(0.1f);

            _sportsmenRoomAnimator = _sportsmenRoom.PreviewRoom.GetComponent<Animator>();
            _sportsmenRoomAnimator.CrossFade("CustomizationPreviewScreneCharLeftIdle", 0f);

            var _playerPlayMakerFsm = _player.GetComponent<CharacterFSMHolder>();
            var _opponentPlayMakerFsm = _opponent.GetComponent<CharacterFSMHolder>();

            _playerPlayMakerFsm.ProcessEvent(CharacterFSM.FsmEvent.OnRegistrationScreen);
            _opponentPlayMakerFsm.ProcessEvent(CharacterFSM.FsmEvent.OnRegistrationScreen);
            _gui.Hide<PlayerStatsScreen>(false);
        }

        private void OnEnable()
        {
            _animator.SetTrigger("Next");

            // When the platform social user is signed in, the name is prefilled from it in both
            // the view model and the input field; the player can still edit it.
            if (Social.localUser.authenticated)
            {
                var name = Social.localUser.userName;
                _viewModel.Name = name;
                _nameInputField.text = name;
            }

            // Entry to this screen is reported to stats only once initialization has completed.
            if (_initializer.InitCompleted)
            {
                _fencingStats.EnterRegistartionScreen();
            }

            // The appearance sound plays 1 second after enable; GoBack reuses the same coroutine
            // with a 0.1 second delay.
            StartCoroutine(PlaySound(1f));
        }
        
        private IEnumerator PlaySound(float delay)
        {
            yield return new WaitForSeconds(delay);
            MasterAudio.PlaySound("RegistrationScreenAppear");
        }

        private void OnDisable()
        {
            // неожиданно закрыли экран ещё до ввода имени
            if (_closeScreen != null)
            {
                _gui.Close(_closeScreen);
            }
            
            // Clearing the field lets a later disable or destroy skip closing the hint twice.
            _closeScreen = null;
        }

        private void OnDestroy()
        {
            // Detaches the handler attached in Start, so the view model's collection stops calling
            // into this destroyed screen.
            _viewModel.Countries.OnSelectionChange -= CountriesOnOnSelectionChange;

            if (_closeScreen != null)
            {
                _gui.Close(_closeScreen);
            }

            _closeScreen = null;
        }

        private void CountriesOnOnSelectionChange()
        {
            // Selections made before initialization completes leave the room flags untouched.
            if (!_initializer.InitCompleted)
            {
                return;
            }
            _sportsmenRoom.SetAllFlagsTo(_viewModel.Countries.SelectedItem.Id);
        }

        [BindableMethod]
        public void Apply()
        {
            // Each touch is tested against the back button first; a touch over the active back
            // button goes back instead of advancing.
            if(Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    var touch = Input.GetTouch (i);
                    var point = touch.position;
                    if(TestBackButton(point))
                    {
                        GoBack();
                        return;
                    }
                }
            }
            
            // The default customization for the current gender is reapplied on every Apply call,
            // on both steps.
            ApplyCustomization();

            if(!_countrySelected)
            {
                _countrySelected = true;
                _animator.SetTrigger("Next");
                _fencingStats.ShowInputNameField();
            }
            else
            {
                if (!string.IsNullOrEmpty(_viewModel.Name))
                {
                    // Normalizes the name, for example "  Ann   Lee " becomes "Ann Lee"; a name of
                    // only whitespace becomes empty and is caught by the next check.
                    _viewModel.Name = _viewModel.Name.Trim();
                    _viewModel.Name = Regex.Replace(_viewModel.Name, @"\s+", " ");
                }
                
                if (string.IsNullOrEmpty(_viewModel.Name))
                {
                    MessageBoxScreen.Show("choose_name_caption", "choose_name_description", "common_yes", null, () =>
                    {
                    }, null);
                    return;
                }

                // Collects every character that is not a letter, digit, underscore or whitespace;
                // those that are also neither punctuation nor symbols are shown as '?', so "Bob!"
                // reports "!".
                var badSymbols = string.Empty;

                for (var i = 0; i < _viewModel.Name.Length; ++i)
                {
                    var symbol = _viewModel.Name[i];

                    if (!char.IsLetterOrDigit(symbol) && symbol != '_' && !Char.IsWhiteSpace(symbol))
                    {
                        if (!char.IsDigit(symbol) && !char.IsPunctuation(symbol) && !char.IsSymbol(symbol) &&
                            !char.IsWhiteSpace(symbol))
                        {
                            symbol = '?';
                        }

                        badSymbols += symbol;
                    }
                }

                if (badSymbols != string.Empty)
                {
                    MessageBoxScreen.Show("common_warning",
                                          string.Format(_localization.Get("choose_name_explicit_symbol"), badSymbols),
                                          "common_yes", null,
                                          () =>
                                          {
                                          }, null);
                    return;
                }

                if (BadWordsFilter.IsBadWord(_viewModel.Name))
                {
                    MessageBoxScreen.Show("common_warning",
                        "choose_name_explicit_lyrics",
                        "common_yes", null,
                        () =>
                        {
                        }, null);
                    return;  
                }
                
                // For example, "Alexander Smith" (15 characters) offers "Alexander Sm"; accepting
                // stores the cut name and calls Apply again, which repeats every check, while
                // cancelling leaves the name unchanged.
                if (_viewModel.Name.Length > MAX_NAME_LENGTH)
                {
                    var cut = _viewModel.Name.Substring(0, MAX_NAME_LENGTH);
                    
                    MessageBoxScreen.Show("common_warning",
                                          string.Format(_localization.Get("choose_name_max_length"), MAX_NAME_LENGTH, cut),
                                          "common_yes", "common_cancel",
                                          () =>
                                          {
                                              _viewModel.Name = cut;
                                              Apply();
                                          },
                                          () =>
                                          {
                                          }
                                          , null, "CoachQuestionScreen");
                    return;  
                }
                
                // Only a name that has passed every check reaches the player's view model, which
                // OnCompleteHideAnimation later reads.
                _player.ViewModel.Name = _viewModel.Name;

                // The hint is remembered in _closeScreen so that OnDisable or OnDestroy can close
                // it if the screen goes away first.
                var msgBox = MessageBoxScreen.Show("CoachHintScreen");
                _closeScreen = msgBox.gameObject;
                msgBox.Setup(
                    "tutorial_fight_basics_intro_caption",
                    "tutorial_first_battle_finish",
                    null,
                    "unlock_yes",
                    null,
                    null,
                    () =>
                    {
                        // Repeated presses, or presses while the hint's hide animation blocks it,
                        // return early so that OnFadeComplete is never subscribed twice.
                        if (_isCloseSequenceStarted)
                        {
                            return;
                        }

                        if (msgBox.IsHIdeBlockedByAnim)
                        {
                            return;
                        }

                        _isCloseSequenceStarted = true;
                        // Subscribed before FadeIn so the completion is observed; OnFadeComplete
                        // removes itself afterwards.
                        _fadeEffect.OnFadeComplete += OnFadeComplete;
                        _fadeEffect.FadeIn();
                        _fencingStats.OnTutorialFinished();
                        _fencingStats.OnTutorialPhaseEnd();
                    });

                // This is reported as soon as the hint is shown, not when it is confirmed.
                _fencingStats.HideInputNameField();
            }
        }

        /// <summary>
        /// Raycasts all UI under the given screen point and returns true only if the back button is
        /// among the hits and is itself active.
        /// </summary>
        private bool TestBackButton(Vector2 pos)
        {
            var cur = new PointerEventData(EventSystem.current);
            cur.position = pos;
            
            var raycastResults = new List<RaycastResult>();
            
            EventSystem.current.RaycastAll(cur, raycastResults);

            return raycastResults.Any(x => x.gameObject == _backButton) && _backButton.activeSelf;
        }

        private void Update()
        {
            // Escape, which is also the Android back key, goes back only when no dialog is
            // visible, so it does not act behind a message box.
            if (Input.GetKeyDown(KeyCode.Escape) && !_gui.AnyVisibleDialog)
            {
                GoBack();
            }
        }

        [BindableMethod]
        public void GoBack()
        {
            // GoBack does nothing on the country step; only the name step can go back.
            if (_countrySelected)
            {
                _countrySelected = false;
                _animator.SetTrigger("Back");
                StartCoroutine(PlaySound(0.1f));
            }
        }

        [BindableMethod]
        public void SetMaleGender()
        {
            SetGenderInternal(PlayerChar.Man);
        }

        [BindableMethod]
        public void SetFemaleGender()
        {
            SetGenderInternal(PlayerChar.Woman);
        }

        /// <summary>
        /// Runs once the fade-in has covered the screen, finishes registration behind it, and then
        /// fades out over 1 second.
        /// </summary>
        private void OnFadeComplete()
        {
            _fadeEffect.OnFadeComplete -= OnFadeComplete;
            OnCompleteHideAnimation();
            _fadeEffect.FadeOut(1f);
        }

        private void SetGenderInternal(PlayerChar gender)
        {
            _player.SetGender(gender);
            _viewModel.Gender = (int) gender;

            // Sets the room flags again for the selected country after the gender change.
            CountriesOnOnSelectionChange();
        }

        /// <summary>
        /// The registration command sends the validated name and the selected country, which also
        /// becomes the home country. The registration-date command follows after the screen is
        /// closed, and OnClose runs last.
        /// </summary>
        public void OnCompleteHideAnimation()
        {
            _commandProcessor.ExecuteCommand(
                new CommandRegistration
                {
                    Name = _player.ViewModel.Name,
                    Country = _viewModel.Countries.SelectedItem.Id,
                    SetHomeCountry = true
                });

            _sportsmenRoom.SetupScene(true);
            _gameMediator.SetFirstBattleTutorialDone();

            _gui.Close<RegistrationScreen>();
            _fencingStats.OnBeginTierA();

            _commandProcessor.ExecuteCommand(new CommandPlayerRegistrationDate());

            OnClose();
        }

        private void ApplyCustomization()
        {
            // Picks the customization defs flagged Default for the player's current gender and
            // sends one change command per def; if there are none, nothing is sent.
            var defaultItems = _sharedLogicCore.Defs.CustomizationDefs.Where(x => x.Default && x.Gender == _player.GetGender());

            foreach (CustomizationDef item in defaultItems)
            {
                _commandProcessor.ExecuteCommand(new CommandChangeCustomization{Id = item.Id, Part = item.Part});
            }
        }
    }
}
