/*
 * When the opponent is about to block the owner's attack, this detector rolls whether the block
 * breaks. On a break it removes the block, marks the detector triggered and shows BREAK on the
 * HUD. The odds depend on the crit chance of the player's active weapon, whoever owns the
 * detector.
 */
using PestelLib.SharedLogic;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class OpponentBlockMinigameDetector: BaseMinigameDetector
    {
        [Dependency]
        GameBBMediator _gameMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private Gui _gui;

        private Sportsman _sportsman;
        private readonly PlayerAttack _sportsmanOpponentBlock;
        private readonly PlayerAttack _sportsmanAttack;
        private float _critChance;
        private float _chance;
        private float _baseChances = 1;
        private float _additionalChances= 0.1f;

        public OpponentBlockMinigameDetector(GameObject owner)
            :base(owner)
        {
            ContainerHolder.Container.BuildUp(this);

            _sportsman = Owner.GetComponent<Sportsman>();
            _sportsmanOpponentBlock = _sportsman.Opponent.GetComponent<PlayerAttack>();
            _sportsmanAttack = Owner.GetComponent<PlayerAttack>();

            _sportsmanOpponentBlock.OnPreBlock += OnSportsmanBlocked;
        }

        private bool IsBreak()
        {
               // For example, a crit value of 0.2 after the division gives _chance (1 + 0.1 - 0.2)
               // * 100 = 90. Rolls 0 to 90 keep the block and 91 to 99 break it, 9 out of 100, and
               // a crit value of 0.11 or less never breaks.
               _critChance = _sharedLogicCore.Defs.WeaponDefs.Find(x => x.Id == _sharedLogicCore.Context.WeaponModule.ActiveWeapon).CritChance / 100;
                _chance = (_baseChances + _additionalChances - _critChance) * 100;
                var value = Random.Range(0, 100);
                if (value <= _chance)
                {
                    return false;
                }
                return true;
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_sportsmanOpponentBlock != null)
            {
                _sportsmanOpponentBlock.OnPreBlock -= OnSportsmanBlocked;
            }
        }

        private void OnSportsmanBlocked()
        {
            if (IsBreak())
            {
                _sportsmanOpponentBlock.ForceRemoveBlock();

                WasTriggered = true;

                _gui.Get<HUDScreen>().ShowBattleMessage("BREAK");
            }
        }
    }
}
