/*
 * Drives the sabre-mode input screen, where the single attack button shows Attack while the player
 * is the attacker and PassiveThrust otherwise. OnEnable injects dependencies, sets the button from
 * the round's current attacker, and hooks round start and finish. As a result, the handler listens
 * to the SabreRound's OnAttackerChanged only during a round. OnDisable detaches all three
 * handlers.
 */
using System.Linq;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class BattleInputSabreScreen : BattleInputBaseScreen
    {
        [Dependency]
        private GameBBMediator _gameMediator;
     
        [DependencyAttribute("Player")]
        private Player _player;
        
        protected override void OnEnable()
        {
            // Must run before UpdateInput, which reads _gameMediator and _player.
            ContainerHolder.Container.BuildUp(this);
            
            UpdateInput();
            
            var round = (SabreRound)_gameMediator.RoundLogic;
            // The attacker handler is attached at each round start and detached at round finish,
            // so each subscription is paired with a removal.
            _gameMediator.OnRoundStarted += SubscribeOnAttackChanged;
            _gameMediator.OnRoundFinish  += UnsubscribeOnAttackChanged;

            RootContext.SetContext(_viewModel);
        }

        private void SubscribeOnAttackChanged()
        {
            ((SabreRound) _gameMediator.RoundLogic).OnAttackerChanged += ProcessAttackerChange;
        }

        private void UnsubscribeOnAttackChanged()
        {
            ((SabreRound) _gameMediator.RoundLogic).OnAttackerChanged -= ProcessAttackerChange;
        }

        private void OnDisable()
        {
            var round = _gameMediator.RoundLogic;
            // Detaches from the current round in case the screen is disabled mid-round, before
            // OnRoundFinish fires.
            if (round != null)
            {
                ((SabreRound) round).OnAttackerChanged -= ProcessAttackerChange;
            }

            if (_gameMediator != null)
            {
                _gameMediator.OnRoundFinish  -= UnsubscribeOnAttackChanged;
                _gameMediator.OnRoundStarted -= SubscribeOnAttackChanged;
            }
        }

        public override void UpdateInput()
        {
            base.UpdateInput();
            
            var round = ((SabreRound) _gameMediator.RoundLogic);
            ProcessAttackerChange(round.Attacker);
        }

        private void ProcessAttackerChange(Sportsman attacker)
        {
            if (attacker == _player)
            {
                SetActiveButton(BattleActionType.Attack);
            }
            else
            {
                SetActiveButton(BattleActionType.PassiveThrust);
            }
        }

        private void SetActiveButton(BattleActionType actionType)
        {
            // First throws if the player has no action of this type, so both Attack and
            // PassiveThrust must be among AllActions.
            var action = this.Player.AllActions.First(act => act.Type == actionType);
            _viewModel.AttackAction = action.ViewModel;
        }

        public void ClickAction(int actionIndex)
        {
            this.SelectAction(actionIndex);
        }


        public void ClickLeft(bool press)
        {
            this.SelectBackward(press);
        }

        public void ClickRight(bool press)
        {
            this.SelectForward(press);
        }
    }
}
