/*
 * Shows or hides a target object depending on whether the game is in the menu or in battle. Start
 * applies the current state once and then follows the mediator's battle-prepare and
 * return-from-battle events, which OnDestroy unsubscribes.
 */
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class HideInMenu : MonoBehaviour 
    {
        [Dependency]
        private GameBBMediator _gameBbMediator;

        [SerializeField]
        private GameObject _target;

        [SerializeField]
        private bool _invert;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            _gameBbMediator.OnReturnFromBattle += GameBbMediatorOnOnReturnFromBattle;
            _gameBbMediator.OnBattlePrepare += GameBbMediatorOnOnBattlePrepare;
            
            if (_gameBbMediator.IsInMenu)
            {
                GameBbMediatorOnOnReturnFromBattle();
            }
            else
            {
                GameBbMediatorOnOnBattlePrepare();
            }
        }

        private void OnDestroy()
        {
            _gameBbMediator.OnReturnFromBattle -= GameBbMediatorOnOnReturnFromBattle;
            _gameBbMediator.OnBattlePrepare -= GameBbMediatorOnOnBattlePrepare;
        }

        private void GameBbMediatorOnOnBattlePrepare()
        {
            // With _invert false the target is visible in battle and hidden in the menu, and true
            // swaps this.
            _target.SetActive(!_invert);
        }

        private void GameBbMediatorOnOnReturnFromBattle()
        {
            _target.SetActive(_invert);
        }
    }
}
