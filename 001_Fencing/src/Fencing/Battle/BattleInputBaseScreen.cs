using System;
using System.Collections.Generic;
using PestelLib.UI;
using S;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The player's on-screen controls of a battle: its action buttons (attack, special, parry, in
    /// that order) and move buttons are one of the player's inputs, which PlayerMovementUI joins to
    /// the player's composite input while a fight is on. Input can be switched off as a whole.
    /// </summary>
    public class BattleInputBaseScreen : MonoBehaviour, IPlayerInput
    {
        private static readonly BattleActionSlot[] Slots =
        {
            BattleActionSlot.SlotAttack,
            BattleActionSlot.SlotFeint,
            BattleActionSlot.SlotParry
        };

        [SerializeField]
        protected List<GameObject> _actions = new List<GameObject>();

        [Dependency("Player")]
        private Player _player;

        [Dependency]
        private Gui _gui;

        protected BattleInputContext _viewModel = new BattleInputContext();

        private bool _isEnabled = true;
        private bool _isExitEnabled = true;

        public event Action<BattleActionSlot> ActionSelected = x => { };
        public event Action<bool> OnBackwardPressed = x => { };
        public event Action<bool> OnForwardPressed = x => { };
        public event Action OnResetMovement = () => { };

        public Player Player
        {
            get { return _player; }
        }

        protected UIRootContext RootContext
        {
            get { return GetComponent<UIRootContext>(); }
        }

        public bool TweenIgnoreTimeScaleOnPause { get; set; } = true;

        /// <summary>
        /// Whether the pause menu lets the player leave the battle.
        /// </summary>
        public bool IsExitEnabled
        {
            set
            {
                _isExitEnabled = value;
                var pauseScreen = _gui.Get<GamePauseScreen>();
                if (pauseScreen != null)
                {
                    pauseScreen.SetExitEnabled(_isExitEnabled);
                }
            }
        }

        protected virtual void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _gui.OnScreenEvent += OnScreenEvent;
        }

        /// <summary>
        /// A pause screen made after the flag was set gets it from the layout in play.
        /// </summary>
        private void OnScreenEvent(GameObject screen, ScreenEvent evt)
        {
            var pauseScreen = screen.GetComponent<GamePauseScreen>();
            if (evt == ScreenEvent.Create && pauseScreen != null && _gui.Get<BattleInputContainerScreen>().InputScreen == this)
            {
                pauseScreen.SetExitEnabled(_isExitEnabled);
            }
        }

        protected virtual void OnEnable()
        {
            UpdateInput();
            RootContext.SetContext(_viewModel);
        }

        /// <summary>
        /// Refreshes what the buttons show from the player's actions.
        /// </summary>
        public virtual void UpdateInput()
        {
        }

        public void SetEnabled(bool isEnabled)
        {
            _isEnabled = isEnabled;
            if (!isEnabled)
            {
                OnResetMovement();
            }
        }

        public void SelectAction(int index)
        {
            if (_isEnabled && index >= 0 && index < Slots.Length)
            {
                ActionSelected(Slots[index]);
            }
        }

        public void SelectForward(bool pressed)
        {
            if (_isEnabled || !pressed)
            {
                OnForwardPressed(pressed);
            }
        }

        public void SelectBackward(bool pressed)
        {
            if (_isEnabled || !pressed)
            {
                OnBackwardPressed(pressed);
            }
        }

        private void OnDestroy()
        {
            _gui.OnScreenEvent -= OnScreenEvent;
        }
    }
}
