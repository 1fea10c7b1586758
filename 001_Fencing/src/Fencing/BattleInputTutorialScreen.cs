/*
 * Tutorial variant of the standard input screen that lets the running tutorial round switch
 * buttons off, restrict movement and highlight buttons. On enable, it looks up the round as
 * TutorialRoundBase and passes itself to ProcessInputScreen, which can then call the public Set
 * and Focus methods. Highlighting runs an endless yoyo colour tween per button, tracked in a
 * dictionary so that unfocusing can kill the tween and restore the normal colour. OnDisable undoes
 * every restriction before the base OnDisable re-enables exit.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    public class BattleInputTutorialScreen : BattleInputStandardScreen
    {
        [Dependency] private GameBBMediator _gameMediator;
        [Dependency] private Gui _gui;
        [Dependency] private GamePause _gamePause;
        [SerializeField] private Button _moveForwardButton;
        [SerializeField] private Button _moveBackwardButton;
        [SerializeField] private Button _pauseButton;
        /// <summary>
        /// Holds at most one tweener per button: FocusButton refuses a second one, and
        /// UnfocusButton removes the entry.
        /// </summary>
        private Dictionary<Button, Tweener> _activeTweeners = new Dictionary<Button, Tweener>();
        private TutorialRoundBase _round;
        /// <summary>
        /// Starts as an empty delegate so that ShowNotification can invoke it with no subscribers.
        /// </summary>
        public Action OnShowNotification = () => { };

        protected override void Awake()
        {
            base.Awake();

            // Injects this class's own Dependency fields, which OnEnable reads right after.
            ContainerHolder.Container.BuildUp(this);
        }

        protected override void OnEnable()

        {
            base.OnEnable();

            _round = _gameMediator.RoundLogic as TutorialRoundBase;
            // Without a tutorial round, the method stops after logging, so ProcessInputScreen is
            // not called and IsExitEnabled is left as the base code set it.
            if (_round == null)
            {
                Debug.LogError($"Tutorial input is shown in not tutorial mode or round ref is null", null);
                return;
            }

            _round.ProcessInputScreen(this);

            // Exit stays disabled for the whole tutorial; the base OnDisable sets it back to true.
            IsExitEnabled = false;
        }

        protected override void OnDisable()
        {
            // Restores every control and the pause button before base.OnDisable, so the screen
            // starts unrestricted the next time it is shown. Setting TweenIgnoreTimeScaleOnPause
            // back to true affects highlights created later.
            SetMovementRestricted(false);
            SetAttackButtonEnabled(true);
            SetParryButtonEnabled(true);
            SetSpecialButtonEnabled(true);
            SetPauseEnabled(true);
            TweenIgnoreTimeScaleOnPause = true;

            base.OnDisable();
        }

        public void SetMovementRestricted(bool isRestricted)
        {
            _viewModel.MoveRestricted = isRestricted;
            // Greys or restores each move button by copying the Button's own disabled or normal
            // colour onto its target graphic.
            _moveBackwardButton.targetGraphic.color = isRestricted
                ? _moveBackwardButton.colors.disabledColor
                : _moveBackwardButton.colors.normalColor;
            _moveForwardButton.targetGraphic.color = isRestricted
                ? _moveForwardButton.colors.disabledColor
                : _moveForwardButton.colors.normalColor;
        }

        public void SetAttackButtonEnabled(bool isEnabled)
        {
            // _actions index 0 is taken as the attack button, index 1 as special and index 2 as
            // parry, matching the flag each Set method changes.
            var attackButton = _actions[0].GetComponent<Button>();
            // Stops any highlight first; otherwise the looping tween would keep overwriting the
            // colour set below.
            UnfocusButton(attackButton);

            _viewModel.AttackActionDisabled = !isEnabled;
            attackButton.targetGraphic.color =
                isEnabled ? attackButton.colors.normalColor : attackButton.colors.disabledColor;
        }

        public void SetSpecialButtonEnabled(bool isEnabled)
        {
            var special = _actions[1].GetComponent<Button>();
            UnfocusButton(special);

            _viewModel.SpecActionDisabled = !isEnabled;
            special.targetGraphic.color =
                isEnabled ? special.colors.normalColor : special.colors.disabledColor;
        }

        public void SetParryButtonEnabled(bool isEnabled)
        {
            var parry = _actions[2].GetComponent<Button>();
            UnfocusButton(parry);

            _viewModel.DefenceActionDisabled = !isEnabled;
            parry.targetGraphic.color =
                isEnabled ? parry.colors.normalColor : parry.colors.disabledColor;
        }

        public void FocusMoveForwardButton(bool isFocused)
        {
            if (isFocused)
            {
                FocusButton(_moveForwardButton);
            }
            else
            {
                UnfocusButton(_moveForwardButton);
            }
        }

        public void FocusMoveBackwardButton(bool isFocused)
        {
            if (isFocused)
            {
                FocusButton(_moveBackwardButton);
            }
            else
            {
                UnfocusButton(_moveBackwardButton);
            }
        }

        public void FocusAttackButton(bool isFocused)
        {
            var attackButton = _actions[0].GetComponent<Button>();

            if (isFocused)
            {
                FocusButton(attackButton);
            }
            else
            {
                UnfocusButton(attackButton);
            }
        }

        public void FocusSpecialButton(bool isFocused)
        {
            var specialButton = _actions[1].GetComponent<Button>();

            if (isFocused)
            {
                FocusButton(specialButton);
            }
            else
            {
                UnfocusButton(specialButton);
            }
        }

        public void FocusParryButton(bool isFocused)
        {
            var parryButton = _actions[2].GetComponent<Button>();
            if (isFocused)
            {
                FocusButton(parryButton);
            }
            else
            {
                UnfocusButton(parryButton);
            }
        }

        public void SetPauseEnabled(bool isEnabled)
        {
            // Toggles only the CustomButton component on the pause button.
            _pauseButton.GetComponent<CustomButton>().enabled = isEnabled;
        }

        private void FocusButton(Button button)
        {
            // Focusing a button that is already focused logs an error and leaves the existing
            // tween running.
            if (_activeTweeners.ContainsKey(button))
            {
                Debug.LogError($"Button already has tweener", null);
                return;
            }

            var image = button.targetGraphic;

            // Cycles the graphic's colour to green over 0.3 s and back, without end. The last
            // SetUpdate argument decides whether the tween ignores Time.timeScale.
            var tween =
                DOTween.To(() => image.color, c => image.color = c, Color.green, 0.3f)
                    .SetLoops(-1, LoopType.Yoyo)
                    .SetUpdate(UpdateType.Normal, TweenIgnoreTimeScaleOnPause);

            _activeTweeners.Add(button, tween);
        }

        private void UnfocusButton(Button button)
        {
            // Unfocusing a button with no highlight does nothing, which lets the Set methods call
            // this unconditionally.
            if (!_activeTweeners.ContainsKey(button))
            {
                return;
            }

            _activeTweeners[button].Kill();
            _activeTweeners.Remove(button);

            // Resets to the normal colour even for a button being disabled; the Set methods apply
            // their own colour after this call.
            button.targetGraphic.color = button.colors.normalColor;
        }

        public void ShowNotification()
        {
            // Notifications are dropped, not queued, while a dialog is visible or the game is
            // paused.
            if (!_gui.AnyVisibleDialog && !_gamePause.IsPaused)
            {
                OnShowNotification();
            }
        }
    }
}
