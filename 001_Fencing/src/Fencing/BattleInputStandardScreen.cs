/*
 * Standard input screen that fills the attack, special and defence buttons from the player's
 * attack, feint and parry slots each time input is updated. It disables exit during the first
 * battle, and OnDisable re-enables it.
 */
using PestelLib.SharedLogicClient;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class BattleInputStandardScreen : BattleInputBaseScreen
    {
        [Dependency]
        private TutorialInfoDispatcher _tutorialInfoDispatcher;

        [Dependency]
        private GameBBMediator _gameBbMediator;
        
        public override void UpdateInput()
        {
            base.UpdateInput();

            // Dependencies are injected here, after base.UpdateInput and before _gameBbMediator is
            // read below.
            ContainerHolder.Container.BuildUp(this);
            this._viewModel.AttackAction = this.Player.GetSlotAction(S.BattleActionSlot.SlotAttack).ViewModel;
            this._viewModel.SpecAction = this.Player.GetSlotAction(S.BattleActionSlot.SlotFeint).ViewModel;
            this._viewModel.DefenceAction = this.Player.GetSlotAction(S.BattleActionSlot.SlotParry).ViewModel;
            
            if (_gameBbMediator.RoundLogic.IsFirstBattle())
            {
                IsExitEnabled = false;
            }
        }

        /// <summary>
        /// Linear scan of RepertuarScreen.VisibleSlots against the action's slot; it returns false
        /// when the array is empty.
        /// </summary>
        private bool IsVisibleSlotsContains(BattleAction act)
        {
            for (int i = 0; i < RepertuarScreen.VisibleSlots.Length; i++)
            {
                if (RepertuarScreen.VisibleSlots[i] == act.Def.Slot)
                {
                    return true;
                }
            }
            return false;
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

        protected virtual void OnDisable()
        {
            IsExitEnabled = true;
        }
    }
}
