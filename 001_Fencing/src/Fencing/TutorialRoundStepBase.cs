/*
 * Base for one tutorial step. A round builds the step and configures it through Set/Setup methods
 * that only store values, then gives it the input screen. Prepare takes the completion callbacks
 * and applies the opponent's visibility, the camera, focus values and early notifications.
 * Activate applies input restrictions, the objective, the AI and the exit flags. Subclasses report
 * progress by incrementing CurrentRepeats, whose setter refreshes the HUD objective and fires the
 * callbacks. Coach notifications run as a chain of message boxes and can be replayed through the
 * input screen. Dispose restores input and releases the timer.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using JetBrains.Annotations;
using PestelLib.Localization;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fencing
{
    public abstract class TutorialRoundStepBase : IDisposable
    {
        [Dependency] private GameBBMediator _gameBbMediator;
        [Dependency] protected Gui Gui;
        [Dependency] protected LocalizationData Localization;
        [Dependency] protected GameBBMediator GameMediator;
        [Dependency] private EventSystem _eventSystem;
        [Dependency] protected GamePause GamePause;
        [Dependency] private UpdateProvider _updateProvider;
        [Dependency("Opponent")] protected AISportsman Opponent;
        [Dependency("Player")] protected Player Player;
        [Dependency] private IFencingStats _fencingStats;

        protected BattleInputTutorialScreen InputScreen;
        /// <summary>
        /// Number of CurrentRepeats increments that completes the step. It is also passed as the
        /// {0} and {2} arguments of the objective text.
        /// </summary>
        protected readonly int RepeatsToComplete;
        protected Action OnComplete;
        protected Action<int> OnRepeatsChanged;
        /// <summary>
        /// Slots whose buttons RestrictActions re-enables. Null leaves every action button
        /// disabled.
        /// </summary>
        protected readonly BattleActionSlot[] AllowedSlots;

        /// <summary>
        /// Caption and description localization keys, shown in the order they were added. With an
        /// empty list the notification chain finishes immediately.
        /// </summary>
        private readonly List<PestelLib.Utils.Tuple<string, string>> _notificationsList = new List<PestelLib.Utils.Tuple<string, string>>();
        protected TutorialRoundBase _owner;
        private readonly bool _isMovementRestricted;
        private string _objectiveText;
        private bool _isCameraOnPlayer;
        private bool _isAiEnabled;
        private string _aiPreset;
        private bool _isAiVisible = true;
        private bool _isFreezeTimeOnNotification;
        /// <summary>
        /// When above zero, it is passed to the coach message box's SetAutoHide and to the
        /// message-event box of the show-message step.
        /// </summary>
        protected float _timeToForceKeepNotification;
        /// <summary>
        /// -1 means "leave unchanged": Prepare applies a focus value only when it is zero or more.
        /// </summary>
        protected float _initialFocusValue = -1;
        protected float _initialAIFocusValue = -1;
        private bool _showNotificationOnPrepare;
        private float _notificationDelay;
        private bool _isExitFromBattleEnabled = true;
        private bool _isAIFocusOn = true;
        private int _currentRepeats;
        private Timer _currentTimer;
        private bool _tweenIgnoreTimeScaleOnPause = true;

        protected TutorialRoundStepBase(TutorialRoundBase owner,
            int repeatsToComplete,
            BattleActionSlot[] allowedSlots,
            bool isMovementRestricted)
        {
            ContainerHolder.Container.BuildUp(this);

            _owner = owner;
            RepeatsToComplete = repeatsToComplete;
            AllowedSlots = allowedSlots;
            _isMovementRestricted = isMovementRestricted;
            // Overrides the field's true initializer, so the AI's focus stays off unless
            // SetAIFocus(true) is called before Prepare.
            _isAIFocusOn = false;

            var battleOwner = owner as TutorialActionRoundBase;
            // For action rounds, leaving the battle is allowed only when the round is not being
            // played for the first time. SetExitFromBattleEnabled can still override this
            // afterwards.
            if (battleOwner != null) _isExitFromBattleEnabled = !battleOwner.IsPlayedFirstTime();
        }

        /// <summary>
        /// The setter refreshes the HUD objective, then raises OnRepeatsChanged, then invokes
        /// OnComplete once the target is reached. OnComplete is called without a null check, so
        /// Prepare must have run before any repeat is counted. Example: with RepeatsToComplete 2,
        /// the first increment only updates the HUD and listeners, and the second also fires
        /// OnComplete.
        /// </summary>
        protected int CurrentRepeats
        {
            get { return _currentRepeats; }
            set
            {
                _currentRepeats = value;

                UpdateObjective();

                if (OnRepeatsChanged != null) OnRepeatsChanged(_currentRepeats);
                
                // Uses >=, so every assignment at or past the target invokes OnComplete again.
                if (_currentRepeats >= RepeatsToComplete) OnComplete();
            }
        }

        public bool ContinueToNextRound { get; protected set; }
        public bool IsRoundEnding { get; private set; }

        public void SetRoundEnding()
        {
            IsRoundEnding = true;
        }

        public void SetFreezeTimeOnNotification()
        {
            _isFreezeTimeOnNotification = true;
        }

        public void SetupInputScreen(BattleInputTutorialScreen screen)
        {
            InputScreen = screen;
        }

        public void SetupObjective(string objective)
        {
            _objectiveText = objective;
        }

        public void SetupNotification(string caption, string description)
        {
            _notificationsList.Add(new PestelLib.Utils.Tuple<string, string>(caption, description));
        }

        protected abstract void ProcessInitialInputRestrictions();

        public void SetExitFromBattleEnabled(bool isEnabled)
        {
            _isExitFromBattleEnabled = isEnabled;
        }

        /// <summary>
        /// Must run before any repeat is counted, because it is the only place OnComplete is set.
        /// </summary>
        public virtual void Prepare(Action onComplete, Action<int> onRepeatsChanged = null)
        {
            OnComplete = onComplete;
            OnRepeatsChanged = onRepeatsChanged;
            // This only hides the opponent; OnResetSportsmans applies the visibility flag in both
            // directions.
            if (!_isAiVisible) Opponent.BodyConstructor.SetEnabled(_isAiVisible);
            // Player animation alignment ignores the opponent exactly when the opponent is hidden.
            // Activate sets this again and Dispose clears it.
            Player.BodyConstructor.AnimatorAligner.IgnoreOpponent = !_isAiVisible;

            if (_isCameraOnPlayer) _owner.BattleCamera.SetFollowTarget(Player.transform);

            if (_initialFocusValue >= 0)
                Player.SportsmanFocus.SetFocusValue(_initialFocusValue);
            if (_initialAIFocusValue >= 0)
                Opponent.SportsmanFocus.SetFocusValue(_initialAIFocusValue);
            Opponent.IsFocusOn = _isAIFocusOn;

            if (_showNotificationOnPrepare) ShowNotification();

            if (_notificationDelay > 0)
            {
                ShowNotificationWithDelay(_notificationDelay);
                // The start delay is used once: it is reset after scheduling, so a later Prepare
                // on the same step does not schedule it again.
                _notificationDelay = 0;
            }
        }

        /// <summary>
        /// Re-applies the opponent's visibility after the sportsmen are reset, and returns the
        /// camera to its default target unless this step keeps it on the player.
        /// </summary>
        public void OnResetSportsmans()
        {
            Opponent.BodyConstructor.SetEnabled(_isAiVisible);
            if (!_isCameraOnPlayer) _owner.BattleCamera.ResetFollowTarget();
        }

        /// <summary>
        /// Handler for InputScreen.OnShowNotification, subscribed in Activate: it closes the pause
        /// screen and replays all notifications from the first.
        /// </summary>
        private void GamePauseOnOnPauseToggle()
        {
            Gui.Close<GamePauseScreen>();
            ShowNotification();
        }

        public void SetShowNotificationOnPrepare(bool value)
        {
            _showNotificationOnPrepare = value;
        }

        public void SetStartNotificationDelay(float value)
        {
            _notificationDelay = value;
        }

        public void SetFocusValue(float focusValue)
        {
            _initialFocusValue = focusValue;
        }

        public void SetAIFocusValue(float focusValue)
        {
            _initialAIFocusValue = focusValue;
        }

        public void SetAIFocus(bool isOn)
        {
            _isAIFocusOn = isOn;
        }

        public void SetCameraOnPlayer()
        {
            _isCameraOnPlayer = true;
        }

        public void SetAiState(bool isOn, bool isVisible = true)
        {
            _isAiEnabled = isOn;
            _isAiVisible = isVisible;
        }

        public void SetAiPreset(string aiPreset)
        {
            _aiPreset = aiPreset;
        }

        public void SetDelayToForceNotificationWindow(float delay)
        {
            _timeToForceKeepNotification = delay;
        }

        public void SetTweenIgnoreTimeScaleOnPause(bool isIgnored)
        {
            _tweenIgnoreTimeScaleOnPause = isIgnored;
        }

        /// <summary>
        /// Requires SetupInputScreen beforehand, since InputScreen is used here without a null
        /// check.
        /// </summary>
        public virtual void Activate()
        {
            ProcessInitialInputRestrictions();

            UpdateObjective();
            Player.BodyConstructor.AnimatorAligner.IgnoreOpponent = !_isAiVisible;
            if (_isAiEnabled)
            {
                // An empty preset falls back to the current level definition's AI preset; for
                // example, TutorialRoundRiposte sets none.
                var preset = string.IsNullOrEmpty(_aiPreset) ? GameMediator.CurrentLevel.Def.AiBehaviourPreset : _aiPreset;
                Opponent.SetBehaviourById(preset);
                Opponent.RestartBrain();
            }
            else
            {
                Opponent.BrainMode = AIMode.Off;
            }

            InputScreen.IsExitEnabled = _isExitFromBattleEnabled;
            InputScreen.TweenIgnoreTimeScaleOnPause = _tweenIgnoreTimeScaleOnPause;

            // Removed again in Dispose.
            InputScreen.OnShowNotification += GamePauseOnOnPauseToggle;
        }

        /// <summary>
        /// Event hooks for subclasses; the base class ignores them.
        /// </summary>
        public virtual void OnPlayerAction(BattleAction action)
        {
        }

        public virtual void OnOpponentAction(BattleAction action)
        {
        }

        public virtual void OnPlayerActionEnd()
        {
        }

        public virtual void OnOpponentActionEnd()
        {
        }

        public virtual void OnPlayerDealDamage(BattleAction action)
        {
        }

        public virtual void OnOpponentDealDamage(BattleAction action)
        {
        }

        /// <summary>
        /// Runs on the update provider. When it fires, the callback shows the notifications, then
        /// stops and releases the timer. Only the latest timer is kept in _currentTimer.
        /// </summary>
        protected void ShowNotificationWithDelay(float delay)
        {
            _currentTimer = new Timer(_updateProvider, delay, () =>
            {
                ShowNotification();
                ClearTimer();
            });

            _currentTimer.Run();
        }

        private void ClearTimer()
        {
            if (_currentTimer != null)
            {
                _currentTimer.Stop();
                _currentTimer.Dispose();
                _currentTimer = null;
            }
        }

        /// <summary>
        /// Shows entry notificationIdx. When its box closes with auto-hide on, it calls itself with
        /// the next index. Example with two entries: 0, then 1, then 2; at 2 (&gt;= Count) it
        /// resumes the start-battle screen, calls NotificationsShown and onAllShown, and disables
        /// the EventSystem. With no entries, the first call goes straight to that finishing branch.
        /// </summary>
        protected void ShowNotification(Action onAllShown = null, int notificationIdx = 0)
        {
            var startBattleMsgScreen = Gui.Get<StartBattleScreen>();

            if (notificationIdx >= _notificationsList.Count)
            {
                if (startBattleMsgScreen != null)
                    startBattleMsgScreen.Suspend(false);
                NotificationsShown();
                if (onAllShown != null) onAllShown.Invoke();
                _eventSystem.enabled = false;
                return;
            }

            // The start-battle screen is suspended only while it is active, and the finishing
            // branch un-suspends it.
            if (startBattleMsgScreen != null && startBattleMsgScreen.gameObject.activeSelf)
                startBattleMsgScreen.Suspend(true);
            
            var message = _notificationsList[notificationIdx];

            // Game time stays at zero until this box's callback sets it back to 1.0, so each box
            // in the chain freezes time on its own.
            if (_isFreezeTimeOnNotification) TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Game, 0.0f);
            // UI input is turned on for the box and turned off again when the chain ends.
            _eventSystem.enabled = true;

            var msgBox = MessageBoxScreen.Show("CoachHintScreen");
            var msgWindow = msgBox.gameObject;

            if (_timeToForceKeepNotification > 0)
                msgBox.SetAutoHide(false, _timeToForceKeepNotification);

            msgBox.Setup(message.Item1, message.Item2, null, "unlock_yes", null, null, () =>
            {
                // Highlights the box background for every entry except the last, unless the box
                // disables highlighting.
                if (msgBox.DisableHighlighting == false && notificationIdx < _notificationsList.Count - 1)
                {
                    var panelBg = msgBox.transform.Find("PanelWindow/Background").transform as RectTransform;
                    if (panelBg != null) TutorialScreen.HighlightMessageBox(panelBg);
                }

                // Without auto-hide the callback stops here: this code does not hide the window,
                // restore time or show the next entry.
                if (!msgBox.IsAutoHide) return;

                Gui.Hide(msgWindow, false);
                if (_isFreezeTimeOnNotification)
                    TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Game, 1.0f);
                ShowNotification(onAllShown, ++notificationIdx);
            });
        }

        /// <summary>
        /// Called once the whole chain has been shown. TutorialRoundStepGainFocus uses it to end
        /// its waiting phase.
        /// </summary>
        protected virtual void NotificationsShown()
        {
            
        }

        /// <summary>
        /// Returns early without a HUD, and clears the objective when no key is set. Otherwise it
        /// formats the localized key with (RepeatsToComplete, CurrentRepeats, RepeatsToComplete);
        /// for example, 2 required and 1 done gives the arguments 2, 1, 2. Each refresh also
        /// reports the key and the count to the stats service.
        /// </summary>
        protected virtual void UpdateObjective()
        {
            var hudScreen = Gui.Get<HUDScreen>();
            if (hudScreen == null)
                return;

            if (string.IsNullOrEmpty(_objectiveText))
            {
                hudScreen.SetObjective(string.Empty);
                return;
            }

            var objectiveText = Localization.Get(_objectiveText);
            objectiveText = string.Format(objectiveText, RepeatsToComplete, CurrentRepeats, RepeatsToComplete);
            hudScreen.SetObjective(objectiveText);

            _fencingStats.TutorialBasicShowMessage(_gameBbMediator.BattleMode, _objectiveText,
                _owner.GetCurrentType(typeof(TutorialRoundStepTryAttackAction)), CurrentRepeats);
        }

        /// <summary>
        /// Applies the isMovementRestricted value given to the constructor.
        /// </summary>
        protected void RestrictMovement()
        {
            InputScreen.SetMovementRestricted(_isMovementRestricted);
        }

        /// <summary>
        /// Disables all three action buttons, then re-enables those listed in AllowedSlots. Slot
        /// values other than the three handled here leave their buttons disabled.
        /// </summary>
        protected void RestrictActions()
        {
            InputScreen.SetAttackButtonEnabled(false);
            InputScreen.SetSpecialButtonEnabled(false);
            InputScreen.SetParryButtonEnabled(false);

            if (AllowedSlots == null) return;

            for (var i = 0; i < AllowedSlots.Length; i++)
            {
                switch (AllowedSlots[i])
                {
                    case BattleActionSlot.SlotAttack:
                        InputScreen.SetAttackButtonEnabled(true);
                        break;
                    case BattleActionSlot.SlotFeint:
                        InputScreen.SetSpecialButtonEnabled(true);
                        break;
                    case BattleActionSlot.SlotParry:
                        InputScreen.SetParryButtonEnabled(true);
                        break;
                }
            }
        }

        protected void DisableAllInput()
        {
            InputScreen.SetAttackButtonEnabled(false);
            InputScreen.SetSpecialButtonEnabled(false);
            InputScreen.SetParryButtonEnabled(false);
            InputScreen.SetMovementRestricted(true);
        }

        /// <summary>
        /// Restores full input: all buttons enabled, movement free, the tween flag back to true,
        /// and the replay handler removed. InputScreen is null if the step was never given a
        /// screen.
        /// </summary>
        public virtual void Dispose()
        {
            Player.BodyConstructor.AnimatorAligner.IgnoreOpponent = false;
            if (_currentTimer != null) ClearTimer();

            if (InputScreen != null)
            {
                InputScreen.SetAttackButtonEnabled(true);
                InputScreen.SetSpecialButtonEnabled(true);
                InputScreen.SetParryButtonEnabled(true);
                InputScreen.SetMovementRestricted(false);
                InputScreen.TweenIgnoreTimeScaleOnPause = true;
                InputScreen.OnShowNotification -= GamePauseOnOnPauseToggle;
            }
        }

        /// <summary>
        /// The sign of direction picks the button: negative focuses backward, positive focuses
        /// forward, and zero unfocuses both. TutorialRoundStepTryAction also uses this as the
        /// landmark's OnTargetSideChanged handler.
        /// </summary>
        protected void FocusMovementButtonByLandmark(int direction)
        {
            if (direction < 0)
            {
                InputScreen.FocusMoveBackwardButton(true);
                InputScreen.FocusMoveForwardButton(false);
            }
            else if (direction > 0)
            {
                InputScreen.FocusMoveForwardButton(true);
                InputScreen.FocusMoveBackwardButton(false);
            }
            else
            {
                InputScreen.FocusMoveForwardButton(false);
                InputScreen.FocusMoveBackwardButton(false);
            }
        }
    }
}
