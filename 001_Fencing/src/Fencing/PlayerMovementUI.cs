/*
 * Keeps the battle screen's on-screen input registered with CompositeInput only during a fight.
 * SafeUpdate polls every frame. Outside a fight it removes the registered input. During a fight it
 * adds the screen's InputScreen once, and only for the main player. _currentInput remembers the
 * single registered source, so it is added at most once and removed when the fight ends or the
 * object is destroyed.
 */
using UnityDI;
using PestelLib.UI;

namespace Fencing
{
    public class PlayerMovementUI : InitableMonoBehaviour
    {
        [Dependency] private Gui _Gui;
        [Dependency] private GameBBMediator _gameManager;
        [Dependency] private CompositeInput _compositeInput;
        [Dependency] private PlayerMovement _playerMovement;
        [Dependency] private PlayerAttack _playerAttack;
        [Dependency] private Sportsman _player;

        private IPlayerInput _currentInput;

        public override void SafeUpdate()
        {
            if (!_gameManager.IsInFight)
            {
                TryCleanUpInput();
                return;
            }

            // The screen is looked up by name each frame, so input registers as soon as the screen
            // appears.
            var battleScreen = _Gui.Get<BattleInputContainerScreen>("BattleInputContainerScreen");
            if (_player.IsMainPlayer && battleScreen != null && battleScreen.InputScreen != null && _player.IsMainPlayer)
                RegisterInput(battleScreen);
        }

        private void OnDestroy()
        {
            TryCleanUpInput();
        }

        void RegisterInput(BattleInputContainerScreen ui)
        {
            // Once a source is held, a different InputScreen is ignored until cleanup clears
            // _currentInput.
            if (_currentInput == null)
            {
                _currentInput = ui.InputScreen;
                _compositeInput.AddInput(_currentInput);
            }
        }

        private void TryCleanUpInput()
        {
            if (_currentInput != null)
            {
                _compositeInput.RemoveInput(_currentInput);
                _currentInput = null;
            }
        }
    }
}
