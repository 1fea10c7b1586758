/*
 * Re-raises battle and sportsman notifications as its own events. SafeStart subscribes to the
 * mediator's round result and battle end, and to the sportsman's round begin and prepare events.
 * After each round result it raises win or loss from the current points. Every event starts with
 * an empty handler, so raising one needs no null check.
 */
using System;
using UnityDI;
using UnityEngine;
using S;
using PestelLib.SharedLogicClient;

namespace Fencing
{
    public class PlayerMiscActions : InitableMonoBehaviour
    {
        [Dependency] private GameBBMediator _gameBbMediator;
        [Dependency] private Sportsman _sportsman;

        public event Action OnSportsmanWin = () => { };
        public event Action OnSportsmanLoose = () => { };
        public event Action OnBattleEnd = () => { };

        public event Action OnRoundBegin = () => { };
        public event Action OnPrepareForBattle = () => { };


        protected override void SafeStart()
        {
            // BuildUp fills the [Dependency] fields. It must come before the subscriptions below,
            // which dereference them.
            ContainerHolder.Container.BuildUp(this);

            _gameBbMediator.OnBattleResult += OnRoundFinish;
            _gameBbMediator.OnBattleEnd += BattleEnd;

            _sportsman.OnRoundBegin += () =>
            {
                OnRoundBegin();
            };

            _sportsman.OnPrepareForBattle += () =>
            {
                OnPrepareForBattle();
            };
        }

        private void OnDestroy()
        {
            // The mediator stays null if the object is destroyed before SafeStart has injected it.
            if (_gameBbMediator != null)
            {
                _gameBbMediator.OnBattleResult -= OnRoundFinish;
                _gameBbMediator.OnBattleEnd -= BattleEnd;
            }
        }

        void OnRoundFinish()
        {
            // Tutorial rounds raise neither win nor loss.
            if (_gameBbMediator.RoundLogic != null && _gameBbMediator.RoundLogic.IsTutorial())
                return;

            // A win needs the mediator to report max points and this sportsman to be strictly
            // ahead. With points 3 to 2 but IsMaxPoints false, or a tie at max, OnSportsmanLoose
            // is raised.
            if (_gameBbMediator.IsMaxPoints && _sportsman.Points > _sportsman.Opponent.Points)
                OnSportsmanWin();
            else
                OnSportsmanLoose();
        }

        void BattleEnd()
        {
            OnBattleEnd();
        }
    }
}
