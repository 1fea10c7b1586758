/*
 * Runs a timed quick-time training minigame on top of a battle round. Init must be called after
 * Awake: it hooks the sequence generator, sets the mistake allowance to 5 and starts a countdown,
 * and when the countdown ends it enables battle input and marks the game active. Player attack and
 * parry input, coming from the player's CompositeInput, is checked against the generator's active
 * element. Misses and elements the generator reports as failed both go to Fail, which spends
 * mistakes and then raises OnGameFailed. Each frame it publishes the round's remaining time and,
 * while active, advances the sequence by the round's elapsed fraction.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    /// <summary>
    /// View model for the training overlay; the screen writes countdown, time, score, mistake and
    /// fail-flash values here and the bound UI reads them through the observable properties.
    /// </summary>
    public class TrainingProcessContext : MonoBehaviourContext, IModelReference
    {
        public object Model { get; set; }

        private readonly Property<bool> _privateIsMinigameStartedProperty = new Property<bool>(false);
        private readonly Property<bool> _privateIsMinigameActiveProperty = new Property<bool>(false);
        private readonly Property<int> _privateStartCountdownProperty = new Property<int>(false);
        private readonly Property<string> _privateRemainingTimeProperty = new Property<string>(false);
        private readonly Property<int> _privateScoresProperty = new Property<int>(false);
        private readonly Property<float> _privateMultiplicatorProgressProperty = new Property<float>(false);
        private readonly Property<int> _privateMultiplicatorProperty = new Property<int>(false);
        private readonly Property<bool> _privateMultiplicatorIncreasedProperty = new Property<bool>(false);
        private readonly Property<bool> _privateFailActionProperty = new Property<bool>(false);
        /// <summary>
        /// Mistakes left before a miss raises OnGameFailed; Init sets it to 5.
        /// </summary>
        private readonly Property<int> _privateMistakesProperty = new Property<int>(false);

        public Property<bool> IsMinigameStartedProperty
        {
            get { return _privateIsMinigameStartedProperty; }
        }

        public bool IsMinigameStarted
        {
            get { return IsMinigameStartedProperty.GetValue(); }
            set { IsMinigameStartedProperty.SetValue(value); }
        }

        public Property<bool> IsMinigameActiveProperty
        {
            get { return _privateIsMinigameActiveProperty; }
        }

        public bool IsMinigameActive
        {
            get { return IsMinigameActiveProperty.GetValue(); }
            set { IsMinigameActiveProperty.SetValue(value); }
        }

        public Property<int> StartCountdownProperty
        {
            get { return _privateStartCountdownProperty; }
        }

        public int StartCountdown
        {
            get { return StartCountdownProperty.GetValue(); }
            set { StartCountdownProperty.SetValue(value); }
        }

        public Property<string> RemainingTimeProperty
        {
            get { return _privateRemainingTimeProperty; }
        }

        public string RemainingTime
        {
            get { return RemainingTimeProperty.GetValue(); }
            set { RemainingTimeProperty.SetValue(value); }
        }

        public Property<int> ScoresProperty
        {
            get { return _privateScoresProperty; }
        }

        public int Scores
        {
            get { return ScoresProperty.GetValue(); }
            set { ScoresProperty.SetValue(value); }
        }

        public Property<float> MultiplicatorProgressProperty
        {
            get { return _privateMultiplicatorProgressProperty; }
        }

        public float MultiplicatorProgress
        {
            get { return MultiplicatorProgressProperty.GetValue(); }
            set { MultiplicatorProgressProperty.SetValue(value); }
        }

        public Property<int> MultiplicatorProperty
        {
            get { return _privateMultiplicatorProperty; }
        }

        public int Multiplicator
        {
            get { return MultiplicatorProperty.GetValue(); }
            set { MultiplicatorProperty.SetValue(value); }
        }

        public Property<bool> MultiplicatorIncreasedProperty
        {
            get { return _privateMultiplicatorIncreasedProperty; }
        }

        public bool MultiplicatorIncreased
        {
            get { return MultiplicatorIncreasedProperty.GetValue(); }
            set { MultiplicatorIncreasedProperty.SetValue(value); }
        }

        public Property<bool> FailActionProperty
        {
            get { return _privateFailActionProperty; }
        }

        public bool FailAction
        {
            get { return FailActionProperty.GetValue(); }
            set { FailActionProperty.SetValue(value); }
        }

        public Property<int> MistakesProperty
        {
            get { return _privateMistakesProperty; }
        }

        public int Mistakes
        {
            get { return MistakesProperty.GetValue(); }
            set { MistakesProperty.SetValue(value); }
        }

    }

    [RequireComponent(typeof(TrainingProcessContext))]
    public class TrainingProcessScreen : BaseScreenModel
    {
        [SerializeField]
        private int _startDelay = 3;
        [SerializeField]
        private QTESequenceGenerator _sequenceGenerator;
        [Dependency]
        private BattleActionsSequencePreset _sequencePreset;
        [Dependency("Opponent")]
        private AISportsman _opponent;
        [Dependency("Player")]
        private Player _player;

        /// <summary>
        /// Both events start with an empty handler, so Invoke is safe without subscribers.
        /// </summary>
        public event Action OnGameFailed = () => { };
        public event Action OnGameStarted = () => { };


        private CompositeInput _input;

        private TrainingProcessContext _viewModel;
        [SerializeField] private AudioSource _sndMiss;
        [SerializeField] private AudioSource _sndHit;

        private bool IsMinigameStarted
        {
            get { return _viewModel.IsMinigameStarted; }
            set { _viewModel.IsMinigameStarted = value; }
        }
        private bool IsMinigameActive
        {
            get { return _viewModel.IsMinigameActive; }
            set { _viewModel.IsMinigameActive = value; }
        }
        private int Scores
        {
            get { return _viewModel.Scores; }
            set { _viewModel.Scores = value; }
        }

        private SlideTapRound _round;
        private Coroutine _failIndicateRoutine;

        /// <summary>
        /// Dependencies are injected before _player is used; the input handler is attached here and
        /// detached in OnDestroy.
        /// </summary>
        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _input = _player.GetComponent<CompositeInput>();
            _input.ActionSelected += OnPlayerInputAction;
            Gui.Get<HUDScreen>().SetTutorialMode(true);
        }

        /// <summary>
        /// Must run before Update, because Update and the countdown both read _round and
        /// _viewModel, which are set here. Battle input stays disabled until StartSequence finishes
        /// counting down.
        /// </summary>
        public void Init(SlideTapRound round)
        {
            InitParent();
            _sequenceGenerator.Init(round);
            _viewModel = GetComponent<TrainingProcessContext>();
            _viewModel.Model = this;
            _round = round;
            _viewModel.Mistakes = 5;

            BattleInputContainerScreen inputContainer = Gui.Get<BattleInputContainerScreen>();

            inputContainer.InputScreen.SetEnabled(false);
            _sequenceGenerator.OnActionStateChanged += OnSequenceElementStateChanged;

            StartCoroutine(StartSequence());
        }


        [BindableMethod]
        public void ExecuteAttack()
        {
            CheckAction(QTESequenceElementType.Attack);
        }

        [BindableMethod]
        public void ExecuteParry()
        {
            CheckAction(QTESequenceElementType.Defence);
        }

        public void FinishGame()
        {
            IsMinigameActive = false;
        }

        /// <summary>
        /// Counts down by frame time and publishes the whole seconds still left. Example: with a
        /// delay of 3, a timer of 2.98 shows 3, 0.4 shows 1, and the last step falls to 0 or just
        /// below, which CeilToInt shows as 0.
        /// </summary>
        private IEnumerator StartSequence()
        {
            float timer = _startDelay;
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                _viewModel.StartCountdown = Mathf.CeilToInt(timer);
                yield return null;
            }

            BattleInputContainerScreen inputContainer = Gui.Get<BattleInputContainerScreen>();
            inputContainer.InputScreen.SetEnabled(true);
            OnGameStarted.Invoke();
            // The game is marked active only after input is enabled and OnGameStarted has fired,
            // so CheckAction ignores presses made during the countdown.
            IsMinigameActive = true;
            IsMinigameStarted = true;
        }



        /// <summary>
        /// Inputs arriving while the game is not active are dropped; otherwise the generator
        /// decides whether the type matches its active element.
        /// </summary>
        private void CheckAction(QTESequenceElementType type)
        {
            if (IsMinigameActive == false)
                return;

            bool success = _sequenceGenerator.CheckActiveElement(type);
            if (success)
            {
                Success(type);
            }
            else
            {
                Fail();
            }
        }

        private void Success(QTESequenceElementType type)
        {
            MasterAudio.PlaySound("UI_TrainingHit");
            UpdateUI();
        }

        /// <summary>
        /// With 5 mistakes allowed, the first five misses count down to 0, and every miss after
        /// that raises OnGameFailed again. Every miss also restarts the fail flash and plays the
        /// miss sound.
        /// </summary>
        private void Fail()
        {
            if (_viewModel.Mistakes <= 0)
            {
                OnGameFailed.Invoke();
            }
            else
            {
                _viewModel.Mistakes--;
            }

            // A running flash is stopped and its flag reset, so overlapping misses give one fresh
            // half-second flash.
            if (_failIndicateRoutine != null)
            {
                StopCoroutine(_failIndicateRoutine);
                _viewModel.FailAction = false;
            }
            _failIndicateRoutine = StartCoroutine(IndicateFail());
            MasterAudio.PlaySound("UI_TrainingMiss");
            UpdateUI();
        }


        private IEnumerator IndicateFail()
        {
            // Waits a frame after the reset in Fail so the flag goes false before it turns true
            // again.
            yield return null;
            _viewModel.FailAction = true;
            yield return new WaitForSeconds(0.5f);
            _viewModel.FailAction = false;
        }

        private void IndicateMultiplicatorIncrease()
        {
            UpdateUI();
            StartCoroutine(DoIndicateMultiplicatorIncrease());
        }

        /// <summary>
        /// Raises the multiplier-increase flag for one second.
        /// </summary>
        private IEnumerator DoIndicateMultiplicatorIncrease()
        {
            _viewModel.MultiplicatorIncreased = true;
            yield return new WaitForSeconds(1f);
            _viewModel.MultiplicatorIncreased = false;
        }

        /// <summary>
        /// Elements the generator marks as failed count as misses, just like a wrong button press.
        /// </summary>
        private void OnSequenceElementStateChanged(QTESequenceElementState state, QTESequenceElementType type)
        {
            if (state == QTESequenceElementState.Failed)
            {
                Fail();
            }
        }

        private void UpdateUI()
        {
        }


        private void Update()
        {
            UpdateRemainingTime();
            if (!IsMinigameActive)
            {
                return;
            }

            // Progress through the round from 0 to 1. Example: RoundTime 60 and RemainTime 45 give
            // (60-45)/60 = 0.25.
            float value = (_round.RoundTime - _round.RemainTime) / _round.RoundTime;
            _sequenceGenerator.Move(value);
        }

        private void OnPlayerInputAction(S.BattleActionSlot slot)
        {
            switch (slot)
            {
                case S.BattleActionSlot.SlotAttack:
                    ExecuteAttack();
                    break;
                case S.BattleActionSlot.SlotParry:
                    ExecuteParry();
                    break;
            }
        }

        /// <summary>
        /// Unhooks handlers and reactivates the opponent's GameObject; each reference is
        /// null-checked because destruction order is not fixed.
        /// </summary>
        private void OnDestroy()
        {
            if (_sequenceGenerator != null)
            {
                _sequenceGenerator.OnActionStateChanged -= OnSequenceElementStateChanged;
            }
            if (_opponent != null)
            {
                _opponent.gameObject.SetActive(true);
            }
            if (_player != null)
            {
                _input.ActionSelected -= OnPlayerInputAction;
            }
        }

        /// <summary>
        /// Formats the remaining time as m:ss from whole seconds. Example: 125.7 becomes 125, so
        /// minute 2, tens (125-120)/10 = 0 and ones 5, giving "2:05".
        /// </summary>
        private void UpdateRemainingTime()
        {
            int minute = (int) _round.RemainTime / 60;
            int secondsTen = ((int) _round.RemainTime - minute * 60) / 10;
            int secondsOnes = (int) _round.RemainTime - minute * 60 - secondsTen * 10;

            _viewModel.RemainingTime = string.Format("{0}:{1}{2}", minute, secondsTen, secondsOnes);
        }
    }
}
