/*
 * Tracks whether the player used a parry-slot action during the current battle and exposes this as
 * DefendActionUsed. It listens to the player's battle actions and resets the flag when the game
 * returns from battle. Start subscribes after dependency injection, and OnDestroy unsubscribes.
 */
using PestelLib;
using UnityDI;
using UnityEngine;
using Fencing;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;

namespace Fencing
{
    public class QuestEventsProcessor : MonoBehaviour
    {
        [Dependency("Player")]
        private PlayerAttack _playerAttack;

        [Dependency]
        private GameBBMediator _gameBbMediator;

        private bool _defendActionUsed;

        public bool DefendActionUsed { get { return _defendActionUsed; } }
        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _playerAttack.OnActionRun += PlayerAttackOnOnActionRun;
            _gameBbMediator.OnReturnFromBattle += GameBbMediatorOnOnReturnFromBattle;
        }

        private void OnDestroy()
        {
            _playerAttack.OnActionRun -= PlayerAttackOnOnActionRun;
            _gameBbMediator.OnReturnFromBattle -= GameBbMediatorOnOnReturnFromBattle;
        }

        private void PlayerAttackOnOnActionRun(BattleAction battleAction)
        {
            // Actions in any other slot leave the flag unchanged.
            if (battleAction.Def.Slot == S.BattleActionSlot.SlotParry)
                _defendActionUsed = true;
        }

        private void GameBbMediatorOnOnReturnFromBattle()
        {
            _defendActionUsed = false;
        }
    }
}
