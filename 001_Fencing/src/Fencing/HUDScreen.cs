/*
 * Drives the fencing battle HUD by writing round state into the HUDContext view model on the same
 * object. Init must run first: it injects the dependency fields, binds both sportsmen's view
 * models, subscribes to score, round, cooldown and pause events, and sets up the level objective;
 * OnDestroy removes those subscriptions again. Update then formats the round clock every frame
 * and, when the level has a timer, plays a blink and a looping sound in the last six seconds.
 * Side-step cooldowns go to the left or right slot depending on whether the action belongs to the
 * main player.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using DarkTonic.MasterAudio;
using UiData;
using UnityEngine;
using DG.Tweening;
using UnityDI;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityEngine.UI;
using PestelLib.Localization;

namespace Fencing
{
public class HUDScreen : MonoBehaviour
{
    /// <summary>
    /// The objective banner fades its alpha to zero over ObjectivesFade seconds after waiting
    /// ObjectivesDelay seconds.
    /// </summary>
    private const float ObjectivesFade = 1.0f;
    private const float ObjectivesDelay = 6.0f;

    private HUDContext        _viewModel;           
    private RoundLogicBase    _roundLogic;
    private GameBBMediator    _gameLogic;           

    /// <summary>
    /// Cleared in Init for Score-type levels, which turns off the low-time warning in Update.
    /// </summary>
    private bool hasTimer = true;

    [Dependency("Player")]
    private Player _player;
    [Dependency("Opponent")]
    private AISportsman _opponent;
    [Dependency] private LocalizationData _localization;
    [Dependency] private DefinitionsComponent _definitions;
    [Dependency] 
    private GamePause _gamePause;
    [Dependency]
    private SharedLogicCore _sharedLogicCore;

    [SerializeField]
    private Animation _timerBlinkAnimation;
    [SerializeField] 
    private Image _objectivesImage;
    [SerializeField] 
    private Text _objectivesText;
    /// <summary>
    /// Last shown ones digit and tens digit of the seconds; starting at -1 makes the first Update
    /// write the text.
    /// </summary>
    private int _lastSeconds = -1;
    private int _lastSecondsD = -1;

    private Color _defaultTimerTextColor;

    private Text _timerText;
    /// <summary>
    /// True from the start of the warning loop until the clock is back at six seconds or more; it
    /// stays true while the group is muted.
    /// </summary>
    private bool _timerSoundOn;

    private StringBuilder _stringBuilder;

    void Awake()
    {
        // The timer Text sits on the same object as the blink animation; its starting color is
        // kept so Init can restore it.
        _timerText = _timerBlinkAnimation.GetComponent<Text>();
        _defaultTimerTextColor = _timerText.color;
        _timerSoundOn = false;
        _stringBuilder = new StringBuilder(50);
    }

    void UnpauseTimerSound(bool unpaused)
    {
        // Replays the loop when the pause event passes false while the warning loop is flagged on.
        if (!unpaused)
        {
            if (_timerSoundOn)
            {
                PlayTimerSound();
            }
        }
    }

    public void Init(RoundLogicBase round, GameBBMediator gameLogic)
    {
        // Fills the [Dependency] fields, which the following lines use, so it has to come first.
        ContainerHolder.Container.BuildUp(this);

        _viewModel = GetComponent<HUDContext>();

        _viewModel.Player = _player.ViewModel;
        _viewModel.Opponent = _opponent.ViewModel;
        _viewModel.IsTutorial = false;
        _viewModel.IsShowBattleMessage = false;

        _timerSoundOn = false;

        // Complete only outside a Tutorial battle, and then only when the FocusTutor step is
        // passed or the player is in the focus tutorial.
        _viewModel.IsConcentrationComplete = gameLogic.BattleMode != S.CampaignEventType.Tutorial && (_sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.FocusTutor) || _player.ViewModel.IsInFocusTutorial);

        _roundLogic = round;
        _gameLogic = gameLogic;

        _player.OnHitsChanged += SetPoints;
        _opponent.OnHitsChanged += SetPoints;
        _player.SportsmanAttack.OnStartCooldown += OnStartSideStepCooldown;
        _opponent.SportsmanAttack.OnStartCooldown += OnStartSideStepCooldown;
        _player.SportsmanAttack.OnUpdateCooldown += OnUpdateSideStepCooldown;
        _opponent.SportsmanAttack.OnUpdateCooldown += OnUpdateSideStepCooldown;

        _roundLogic.OnRoundFinished += OnRoundFinish;

        gameLogic.EndOfRound += UpdateData;
        gameLogic.OnRoundFinish += SetPoints;

        ClearWarningText();
        
        _timerText.color = _defaultTimerTextColor;
        _timerText.enabled = true;
        // Shows the round number straight away instead of waiting for the first EndOfRound.
        UpdateData();

        // FirstOrDefault gives null when no level has the current id, and the objective is then
        // cleared.
        CampaignLevelDef curLvl = _definitions.Defs.LevelDefs.FirstOrDefault(x => x.Id == _gameLogic.CurrentLevelId);
        if (curLvl != null)
        {
            if (curLvl.EventType == S.CampaignEventType.Score)
            {
                hasTimer = false;
            }

            string locLvl = _localization.Get(curLvl.Description);
            // If the localized text equals the description key itself, an empty objective is shown
            // and no fade starts.
            SetWithFadeObjective(locLvl != curLvl.Description ? locLvl : string.Empty);
        }
        else
        {
            SetObjective(string.Empty);
        }

        _gamePause.OnPauseToggle += UnpauseTimerSound;

        ResetConcentrationCooldown();
    }

    void OnStartSideStepCooldown(BattleAction action)
    {
        if (action.Type == S.BattleActionType.SideStep)
        {
            if (action.Owner.IsMainPlayer)
            {
                // The start handler stores the raw Def.Cooldown, while update events store
                // newRatio divided by it.
                _viewModel.LeftSportsmanCooldown = action.Def.Cooldown;
            }
            else
            {
                _viewModel.RightSportsmanCooldown = action.Def.Cooldown;
            }
        }
    }

    void OnUpdateSideStepCooldown(BattleAction action, float newRatio)
    {
        if (action.Type == S.BattleActionType.SideStep)
        {
            if (action.Owner.IsMainPlayer)
            {
                // Example: a Cooldown of 2 and newRatio of 1 give 0.5.
                _viewModel.LeftSportsmanCooldown = newRatio / action.Def.Cooldown;
            }
            else
            {
                _viewModel.RightSportsmanCooldown = newRatio / action.Def.Cooldown;
            }
        }
    }

    void OnRoundFinish()
    {
        ResetConcentrationCooldown();
    }

    public void ResetConcentrationCooldown()
    {
        _viewModel.LeftSportsmanCooldown = 0f;
        _viewModel.RightSportsmanCooldown = 0f;
    }

    public void SetWarningText(string text)
    {
        _viewModel.AddInfo = _localization.Get(text);
    }
    
    public void ClearWarningText()
    {
        _viewModel.AddInfo = String.Empty;
    }

    public void SetWithFadeObjective(string msg)
    {
        // Only a non-empty message starts the two fades; the objective text is set either way.
        if (!string.IsNullOrEmpty(msg))
        {
            Tweener tween = _objectivesImage.DOFade(0, ObjectivesFade).SetDelay(ObjectivesDelay);
            tween.Play();
            tween = _objectivesText.DOFade(0, ObjectivesFade).SetDelay(ObjectivesDelay);
            tween.Play();
        }
        _viewModel.Objective = msg;
    }
    
    public void SetObjective(string msg)
    {
        // Guards calls made before Init has found the view model.
        if (_viewModel != null)
            _viewModel.Objective = msg;
    }
    
    public void ShowBattleMessage(string msg)
    {
        _viewModel.BattleMessage = msg;
        _viewModel.IsShowBattleMessage = true;
        // The coroutine clears the show flag after half a second.
        StartCoroutine(CreateAndDestroyBattleMessage(msg));
    }

    IEnumerator CreateAndDestroyBattleMessage(string msg)
    {
        yield return new WaitForSeconds(0.5f);
        _viewModel.IsShowBattleMessage = false;
    }

    public void SetTutorialMode( bool isTutorial )
    {
        _viewModel.IsTutorial = isTutorial;
    }

    private void Update()
    {
        // Nothing to show until Init has supplied the game logic.
        if (_gameLogic == null)
        {
            return;
        }

        // Update timer:
        int minutes = (int)_gameLogic.RoundTime / 60;
        // The int cast binds before the division, so RoundTime 125.7 gives minutes 2, tens digit 0
        // and seconds 5, shown as 2:05; 47.3 gives 0, 4 and 7, shown as 0:47.
        int degree  = (int)(_gameLogic.RoundTime - minutes * 60) / 10;
        int seconds = (int)(_gameLogic.RoundTime - minutes * 60 - degree * 10);
        // A RoundTime of about float.MaxValue marks an endless round: the clock reads 0:00 and
        // EndlessRound is set.
        bool isEnd = Mathf.Approximately(_gameLogic.RoundTime, float.MaxValue);
        if (!isEnd)
        {
            // The string is rebuilt only when a digit of the seconds changes, reusing the same
            // StringBuilder each time.
            if (seconds != _lastSeconds || _lastSecondsD != degree)
            {
                _lastSeconds = seconds;
                _lastSecondsD = degree;
                _stringBuilder.Remove(0, _stringBuilder.Length);
                _stringBuilder.Append(minutes);
                _stringBuilder.Append(":");
                _stringBuilder.Append(degree);
                _stringBuilder.Append(seconds);
                _viewModel.RoundTime = _stringBuilder.ToString();
                _viewModel.EndlessRound = false;
            }
        }
        else
        {
            _viewModel.RoundTime = "0:00";
            _viewModel.EndlessRound = true;
        }
        

        if (hasTimer)
        {
            // Under six seconds the first frame starts the blink and the loop; _timerSoundOn keeps
            // later frames from starting them again.
            if (minutes == 0 && degree == 0 && seconds < 6 && !_timerSoundOn)
            {
                _timerBlinkAnimation.Play();
                PlayTimerSound();
            }

            // Below one second the loop group is muted; _timerSoundOn stays true, so the loop does
            // not start again until the clock is back above the warning range.
            if (minutes == 0 && degree == 0 && seconds < 1 && _timerSoundOn)
            {
                MuteTimerSound();
            }

            // Once the clock is at six seconds or more again, the loop is stopped, its group
            // unmuted and the flag cleared so the warning can fire next time.
            if ((minutes > 0 || degree > 0 || seconds >= 6) && _timerSoundOn)
            {
                _timerSoundOn = false;
                MasterAudio.StopAllOfSound("TimerLoop");
                MasterAudio.UnmuteGroup("TimerLoop");
            }
        }
    }

    void PlayTimerSound()
    {
        _timerSoundOn = true;
        MasterAudio.PlaySound("TimerLoop");
    }

    void MuteTimerSound()
    {
        MasterAudio.MuteGroup("TimerLoop");
    }

    void OnDestroy()
    {
        // Each removal is null-guarded because Init may never have run; the handlers match the
        // subscriptions made in Init.
        if (_gameLogic != null)
        {
            _gameLogic.EndOfRound -= UpdateData;
            _gameLogic.OnRoundFinish -= SetPoints;
        }
        if (_roundLogic != null)
        {
            _roundLogic.OnRoundFinished -= OnRoundFinish;
        }
        if (_player != null)
        {
            _player.OnHitsChanged -= SetPoints;
        }
        if (_opponent != null)
        {
            _opponent.OnHitsChanged -= SetPoints;
        }
        if (_gamePause != null)
        {
            _gamePause.OnPauseToggle -= UnpauseTimerSound;
        }
        if (_player != null)
        {
            _player.SportsmanAttack.OnStartCooldown -= OnStartSideStepCooldown;
        }
        if (_opponent != null)
        {
            _opponent.SportsmanAttack.OnStartCooldown -= OnStartSideStepCooldown;
        }
        if (_player != null)
        {
            _player.SportsmanAttack.OnUpdateCooldown -= OnUpdateSideStepCooldown;
        }
        if (_opponent != null)
        {
            _opponent.SportsmanAttack.OnUpdateCooldown -= OnUpdateSideStepCooldown;
        }
    }

    void SetPoints()
    {
        // Wired to both sportsmen's hit changes and to the game's round finish, so both scores are
        // refreshed together.
        _viewModel.PlayerPoints = _roundLogic.GetPlayerPoints();
        _viewModel.OpponentPoints = _roundLogic.GetOpponentPoints();
    }

    void UpdateData()
    {
        // RoundIdx counts from zero, so the first round shows 1.
        _viewModel.RoundNum = _roundLogic.RoundIdx + 1;
    }
}
}
