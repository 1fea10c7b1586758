/*
 * Abstract base that turns forward and backward input into Animator parameters. SafeStart injects
 * dependencies and subscribes to the input events and to model changes. Subclasses decide in
 * ProcessInputForward and ProcessInputBackward how presses set the protected flags.
 * UpdateMovementState derives the direction from those flags. Each frame SafeUpdate writes
 * MoveDirection and a damped StepDist while a fight is on, and clears input otherwise. StepDist
 * targets 1 after the first-step animation event and resets to 0 once no key is held.
 */
using PestelLib.MecanimExtensions;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public abstract class SportsmanMovement : InitableMonoBehaviour
    {
        /// <summary>
        /// These limits are handed to the AnimatorAligner every time a new body is built.
        /// </summary>
        private const float _minDistanceToOpponent = 1.55f;
        private const float _maxDistanceToOpponent = 5f;
        private const float _maxPosition = 4.5f;
        /// <summary>
        /// Damp time for the StepDist parameter, so it approaches its target gradually instead of
        /// jumping.
        /// </summary>
        private const float _stepDistanceBlendSpeed = 0.1f;
        [Dependency]
        private SportsmanConstructor _sportsmanConstructor;
        [Dependency]
        private GameBBMediator _gameManager;
        [Dependency]
        private CompositeInput _playerInput;
        [Dependency]
        private Sportsman _player;
        [Dependency]
        private SportsmanConstructor _constructor;
        [Dependency]
        private GamePause _gamePause;

        private SportsmanMovement.MovementDirectionEnum _movementDirectionEnum;
        private float _stepDist = 0;
        
        protected bool _backwardPressed;
        protected bool _forwardPressed;

        /// <summary>
        /// Returns -1 for backward, 0 for none and 1 for forward.
        /// </summary>
        public int MovementDirection
        {
            get { return (int) _movementDirectionEnum; }
        }

        private Animator _animator
        {
            get { return _constructor.Animator; }
        }

        public float MinDistanceToOpponent
        {
            get { return _minDistanceToOpponent; }
        }

        public float MaxDistanceToOpponent
        {
            get { return _maxDistanceToOpponent; }
        }

        protected override void SafeStart()
        {
            ContainerHolder.Container.BuildUp(this);

            _playerInput.OnBackwardPressed += PlayerInputOnOnBackwardPressed;
            _playerInput.OnForwardPressed += PlayerInputOnOnForwardPressed;
            _playerInput.OnResetMovement += PlayerInputOnResetMovement;
            _constructor.SubscribeOnModelChanged(UpdateBodyData);
        }
        
        private void PlayerInputOnOnForwardPressed(bool pressed)
        {
            // An event that repeats the current flag state is ignored.
            if (_forwardPressed == pressed)
            {
                return;
            }
            
            // New presses are dropped during a single-player pause, but releases still pass, so a
            // key let go during the pause does not stay held.
            if (pressed && _gamePause.IsSinglePlayerPause)
            {
                return;
            }
            
            ProcessInputForward(pressed);            
        }

        private void PlayerInputOnOnBackwardPressed(bool pressed)
        {
            if (_backwardPressed == pressed)
            {
                return;
            }
            
            if (pressed && _gamePause.IsSinglePlayerPause)
            {
                return;
            }

            ProcessInputBackward(pressed);            
        }

        private void PlayerInputOnResetMovement()
        {
            _backwardPressed = false;
            _forwardPressed = false;
            UpdateMovementState();
        }

        /// <summary>
        /// Runs on every model build, and at once if a body already exists. It configures the new
        /// body's aligner and hooks the new body's first-step event.
        /// </summary>
        private void UpdateBodyData()
        {
            _constructor.AnimatorAligner.SetDistanceBetweenOpponents(
                _minDistanceToOpponent,
                _maxDistanceToOpponent
            );
            _constructor.AnimEventDispatcher.OnFirstStepEnd += OnFirstStepEnd;
        }

        protected void UpdateMovementState()
        {
            // With no key held, the direction becomes None, pending "FirstStep" events are removed
            // and the step blend target returns to 0.
            if (!_backwardPressed && !_forwardPressed)
            {
                _movementDirectionEnum = MovementDirectionEnum.None;
                
                _sportsmanConstructor.AnimEventProcessor.RemoveEvents("FirstStep");
                _stepDist = 0;
            }

            // When both keys are held, none of these branches match, so the previous direction is
            // kept.
            if (!_forwardPressed && _backwardPressed)
            {
                _movementDirectionEnum = MovementDirectionEnum.Backward;
            }

            if (_forwardPressed && !_backwardPressed)
            {
                _movementDirectionEnum = MovementDirectionEnum.Forward;
            }
        }

        public override void SafeUpdate()
        {
            if (_constructor.Body == null)
            {
                return;
            }

            // Outside a fight, held input is cleared every frame and the animator is forced to no
            // movement.
            if (!_gameManager.IsInFight)
            {
                _backwardPressed = _forwardPressed = false;
                UpdateMovementState();
                _animator.SetInteger("MoveDirection", 0);
                return;
            }
            
            _animator.SetInteger("MoveDirection", (int) _movementDirectionEnum);
            _animator.SetFloat("StepDist", _stepDist, _stepDistanceBlendSpeed, Time.deltaTime);
        }

        private void OnFirstStepEnd()
        {
            // The step distance target moves to 1 only while a direction is still held.
            if (_movementDirectionEnum != MovementDirectionEnum.None){                
                _stepDist = 1;
            }            
        }

        protected abstract void ProcessInputForward(bool pressed);
        protected abstract void ProcessInputBackward(bool pressed);

        /// <summary>
        /// Unhooks everything, checking first that each source still exists, since input,
        /// constructor or body may be gone during teardown.
        /// </summary>
        private void OnDestroy()
        {
            if (_playerInput != null)
            {
                _playerInput.OnBackwardPressed -= PlayerInputOnOnBackwardPressed;
                _playerInput.OnForwardPressed -= PlayerInputOnOnForwardPressed;
                _playerInput.OnResetMovement -= PlayerInputOnResetMovement;
            }
            if (_constructor != null)
            {
                _constructor.UnsubscribeOnModelChanged(UpdateBodyData);
                if (_constructor.AnimEventDispatcher != null)
                {
                    _constructor.AnimEventDispatcher.OnFirstStepEnd -= OnFirstStepEnd;                    
                }
            }
        }

        private enum MovementDirectionEnum
        {
            Backward = -1,
            None = 0,
            Forward = 1,
        }
    }
}
