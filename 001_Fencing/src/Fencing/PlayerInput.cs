/*
 * Turns one player's key or pad input into game events, using Unity's legacy Input with button and
 * axis names built from a prefix. Start builds the names once, so KeyPrefix must be set before the
 * component's first frame. Each Update raises at most one action slot from the fire buttons. It
 * also raises press and release edges for forward and backward, read from the horizontal axis.
 */
using PestelLib.UI;
using UnityEngine;

namespace Fencing
{
    public class PlayerInput : MonoBehaviour, IPlayerInput
    {
        [SerializeField] private string _keyPrefix = "P2";
        private bool _backwardPressed;
        private bool _forwardPressed;
        private string _fire1Button;
        private string _fire2Button;
        private string _fire3Button;
        private string _horizontalAxis;

        public string KeyPrefix { get { return _keyPrefix; } set { _keyPrefix = value; } }

        public event System.Action<S.BattleActionSlot> ActionSelected;

        public event System.Action<bool> OnBackwardPressed;

        public event System.Action<bool> OnForwardPressed;

        public event System.Action OnResetMovement;

        void Start()
        {
            // With prefix "P1" these become "P1Fire1" and "P1Horizontal". Setting KeyPrefix after
            // Start has no effect.
            _fire1Button = KeyPrefix + "Fire1";
            _fire2Button = KeyPrefix + "Fire2";
            _fire3Button = KeyPrefix + "Fire3";
            _horizontalAxis = KeyPrefix + "Horizontal";
        }

        void Update()
        {
            // The else-if chain lets only one slot fire per frame, in the order Fire1, then Fire2,
            // then Fire3.
            if (Input.GetButtonDown(_fire1Button))
                ActionSelected(S.BattleActionSlot.SlotAttack);
            else if (Input.GetButtonDown(_fire2Button))
                ActionSelected(S.BattleActionSlot.SlotFeint);
            else if (Input.GetButtonDown(_fire3Button))
                ActionSelected(S.BattleActionSlot.SlotParry);


            // Press and release use different thresholds. Backward goes down below -0.2 and comes
            // up only above -0.1. A raw value such as -0.15 keeps the current state, so a value
            // hovering near one threshold does not toggle events every frame.
            if (Input.GetAxisRaw(_horizontalAxis) < -0.2f && !_backwardPressed)
            {
                _backwardPressed = true;
                OnBackwardPressed(true);
            }

            if (Input.GetAxisRaw(_horizontalAxis) > -0.1f && _backwardPressed)
            {
                _backwardPressed = false;
                OnBackwardPressed(false);
            }

            // Forward mirrors this, going down above 0.2 and coming up below 0.1.
            if (Input.GetAxisRaw(_horizontalAxis) > 0.2f && !_forwardPressed)
            {
                _forwardPressed = true;
                OnForwardPressed(true);
            }

            if (Input.GetAxisRaw(_horizontalAxis) < 0.1f && _forwardPressed)
            {
                _forwardPressed = false;
                OnForwardPressed(false);
            }
        }
    }
}
