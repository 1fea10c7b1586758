/*
 * Shows the battle input screen that fits the current battle mode and manages the container's HUD
 * state around it. Awake injects the dependencies. OnEnable picks one of four serialized screens
 * from the mediator's BattleMode, activates it and subscribes to pause and round events, and
 * OnDisable undoes all of this. The canvas group is interactable only from a round's start to its
 * finish. On pause, a DOTween sequence animates the private _scale and _alpha fields, and Update
 * copies them onto every pause-button group each frame while a sequence exists; on unpause the
 * same sequence plays backwards.
 */
using DG.Tweening;
using PestelLib.SharedLogic;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fencing
{
    public class BattleInputContainerScreen : MonoBehaviour
    {
        /// <summary>
        /// Candidate screens. For each listed mode, OnEnable assigns one of them to InputScreen,
        /// and only that one is activated.
        /// </summary>
        [SerializeField] private BattleInputStandardScreen _standardInput;
        [SerializeField] private BattleInputSabreScreen _sabreInput;
        [SerializeField] private BattleInputTapSlideScreen _slideTapInput;
        [SerializeField] private BattleInputTutorialScreen _tutorialScreen;
        /// <summary>
        /// Each group gets _scale and _alpha written to it in Update, so the tween animates these
        /// fields rather than the groups directly.
        /// </summary>
        [SerializeField] private CanvasGroup[] _pauseButtonsGroup;
        [SerializeField] private CustomButton[] _pauseCustomButtons;
        [SerializeField] private CanvasGroup _canvasGroup;
        /// <summary>
        /// Tween targets: OnEnable resets them to 1 and Vector3.one, and FadePauseButtons drives
        /// them toward a scale of (1.2, 1.2, 1) and an alpha of 0.
        /// </summary>
        private float _alpha = 1f;
        private Vector3 _scale;

        [Dependency] private GameBBMediator _gameManager;
        [Dependency] private GamePause _gamePause;
        [Dependency] private EventSystem _eventSystem;

        /// <summary>
        /// The sequence is kept after it completes, because autoKill is turned off before it is
        /// built, so unpause can play it backwards. Once set it is never cleared, so Update keeps
        /// applying the fields.
        /// </summary>
        private Sequence _sequence;

        public BattleInputBaseScreen InputScreen { get; private set; }

        private void Awake()
        {
            // Fills the Dependency fields from the container. OnEnable reads _gameManager and
            // _gamePause, and Unity runs Awake before the first OnEnable.
            ContainerHolder.Container.BuildUp(this);
        }

        /// <summary>
        /// Suspending turns off the pause buttons' CustomButton components and hides the whole
        /// container by setting its alpha to 0; resuming reverses both.
        /// </summary>
        public void SetSuspend(bool isSuspend)
        {
            foreach (var t in _pauseCustomButtons)
            {
                t.enabled = !isSuspend;
            }

            _canvasGroup.alpha = isSuspend ? 0 : 1;

            _eventSystem.enabled = isSuspend;
        }

        private void OnEnable()
        {
            // A mode not listed here leaves InputScreen as it was from an earlier enable. Sabre
            // and slide-tap each get their own screen, while every mode in the last group shares
            // _tutorialScreen.
            switch (_gameManager.BattleMode)
            {
                case CampaignEventType.GirlsTraining:
                case CampaignEventType.Ranking:
                case CampaignEventType.WeeklyTournament:
                case CampaignEventType.Rating:
                case CampaignEventType.RatingBattle:
                case CampaignEventType.ClanTournament:
                case CampaignEventType.WorldChampionship:
                case CampaignEventType.TestPvp:
                case CampaignEventType.CampaignEventTypeRegular:
                case CampaignEventType.Volt:
                case CampaignEventType.Boss:
                case CampaignEventType.CampaignEventTypeOneTouch:
                case CampaignEventType.CampaignEventTypeNonStop:
                case CampaignEventType.CampaignEventTypeInfiniteHits:
                case CampaignEventType.CampaignEventTypeDebug:
                case CampaignEventType.CampaignEventTypeTutorialFirstBattle:
                    InputScreen = _standardInput;
                    break;
                case CampaignEventType.CampaignEventTypeSabre:
                    InputScreen = _sabreInput;
                    break;
                case CampaignEventType.CampaignEventTypeSlideTap:
                    InputScreen = _slideTapInput;
                    break;
                case CampaignEventType.Tutorial:
                case CampaignEventType.Tutorial2:
                case CampaignEventType.RatingTutorial:
                case CampaignEventType.TutorialGirls:
                case CampaignEventType.BarMatch:
                case CampaignEventType.BossBattle:
                case CampaignEventType.TutorialRank:
                case CampaignEventType.GirlsTournamentTutorial:
                case CampaignEventType.TutorialSabre:
                case CampaignEventType.TutorialCrash:
                case CampaignEventType.TutorialClanTournament:
                case CampaignEventType.TutorialWorldChampionship:
                case CampaignEventType.CampaignEventTypeTutorialIntro:
                case CampaignEventType.CampaignEventTypeTutorialBasics:
                case CampaignEventType.CampaignEventTypeTutorialJab:
                case CampaignEventType.CampaignEventTypeTutorialLunge:
                case CampaignEventType.CampaignEventTypeTutorialParry:
                case CampaignEventType.CampaignEventTypeTutorialRiposte:
                case CampaignEventType.CampaignEventTypeTutorialFeint:
                case CampaignEventType.CampaignEventTypeTutorialDoublet:
                case CampaignEventType.CampaignEventTypeTutorialBeat:
                case CampaignEventType.CampaignEventTypeTutorialCounterTemp:
                case CampaignEventType.CampaignEventTypeTutorialVolt:
                case CampaignEventType.CampaignEventTypeTutorialFocus:
                    InputScreen = _tutorialScreen;
                    break;
            }

            InputScreen.gameObject.SetActive(true);
            // Input stays blocked until the mediator raises OnRoundStarted, and
            // DisableHuOnRoundFinished blocks it again at OnRoundFinish.
            _canvasGroup.interactable = false;

            // Each handler added here is removed in OnDisable, so repeated enable and disable
            // cycles do not stack duplicate handlers.
            _gamePause.OnPauseToggle += FadePauseButtons;
            _gameManager.OnRoundStarted += EnableHudOnRoundStarted;
            _gameManager.OnRoundFinish += DisableHuOnRoundFinished;

            // Resets the tween targets before killing any leftover sequence. Because _sequence
            // stays non-null, Update then writes full scale and alpha onto the pause buttons.
            _alpha = 1f;
            _scale = Vector3.one;
            if (_sequence != null)
            {
                _sequence.Kill();
            }
        }

        private void DisableHuOnRoundFinished()
        {
            _canvasGroup.interactable = false;
        }

        private void Update()
        {
            // Runs only after the first pause has created a sequence; before that, the groups keep
            // their scene values.
            if (_sequence != null)
            {
                foreach (var group in _pauseButtonsGroup)
                {
                    group.transform.localScale = _scale;
                    group.alpha = _alpha;
                }
            }
        }

        private void OnDisable()
        {
            // Hides the chosen screen and blocks input so the next enable starts from a
            // non-interactable state.
            if (InputScreen != null)
            {
                InputScreen.gameObject.SetActive(false);
                _canvasGroup.interactable = false;
            }

            _gamePause.OnPauseToggle -= FadePauseButtons;
            _gameManager.OnRoundStarted -= EnableHudOnRoundStarted;
            _gameManager.OnRoundFinish -= DisableHuOnRoundFinished;

            // Leaves the EventSystem enabled, whatever SetSuspend last set it to.
            if (_eventSystem != null)
            {
                _eventSystem.enabled = true;
            }
        }

        private void FadePauseButtons(bool pause)
        {
            if (pause)
            {
                // These change DOTween's global defaults for every tween created afterwards, not
                // only this one. With autoKill off, the sequence stays alive for PlayBackwards,
                // and time-scale independence lets it run regardless of Time.timeScale.
                DOTween.defaultAutoKill = false;
                DOTween.defaultTimeScaleIndependent = true;

                // On a repeated pause, the previous sequence is killed and alpha is restored to 1,
                // so the new fade starts from fully visible.
                if (_sequence != null)
                {
                    _sequence.Kill();

                    _alpha = 1f;
                }

                // The scale pulse to 1.2 lasts 0.05 s and is joined by a 0.2 s fade to alpha 0, so
                // the whole sequence takes 0.2 s.
                _sequence = DOTween.Sequence()
                    .Append(DOTween.To(() => _scale, x => _scale = x, new Vector3(1.2f, 1.2f, 1f), 0.05f)).SetLoops(1,LoopType.Yoyo)
                    .Join(DOTween.To(() => _alpha, x => _alpha = x, 0f, 0.2f));
            }
            else
            {
                // Rewinds the same sequence, returning alpha and scale to their start values, and
                // the sequence stays in place for the next pause.
                _sequence.PlayBackwards();
            }
        }

        private void EnableHudOnRoundStarted()
        {
            _canvasGroup.interactable = true;
        }
    }
}
