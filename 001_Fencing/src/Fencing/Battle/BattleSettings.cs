using System;
using PestelLib.Utils;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The fight's balance numbers: focus (the bar's size, where it starts, how fast it refills)
    /// and the percent chances of the dodge roll (the defender's evasion, the attacker's break
    /// through, the bonus per full focus).
    /// </summary>
    public class BattleSettings : MonoBehaviour
    {
        [SerializeField]
        private float _maxFocus = 100f;

        [SerializeField]
        private float _normalizedStartFocusLevel = 0.5f;

        /// <summary>
        /// Focus units per second.
        /// </summary>
        [SerializeField]
        private float _concentrationRecovery = 5f;

        [SerializeField]
        private float _evasionChance = 20f;

        [SerializeField]
        private float _breakChance = 15f;

        [SerializeField]
        private float _concentrationBonusPercent = 0.2f;

        public float MaxFocus
        {
            get { return _maxFocus; }
        }

        public float NormalizedStartFocusLevel
        {
            get { return _normalizedStartFocusLevel; }
        }

        public float ConcentrationRecovery
        {
            get { return _concentrationRecovery; }
        }

        public float EvasionChance
        {
            get { return _evasionChance; }
        }

        public float BreakChance
        {
            get { return _breakChance; }
        }

        public float ConcentrationBonusPercent
        {
            get { return _concentrationBonusPercent; }
        }
    }

    /// <summary>
    /// Calls the action once the given seconds of game time have passed since Run; Stop holds it,
    /// Dispose lets go of the frame events.
    /// </summary>
    public class Timer : IDisposable
    {
        private readonly UpdateProvider _updateProvider;
        private readonly Action _action;
        private bool _isRunning;

        public Timer(UpdateProvider updateProvider, float time, Action action)
        {
            _updateProvider = updateProvider;
            TimeLeft = time;
            _action = action;
            _updateProvider.OnUpdate += Tick;
        }

        protected float TimeLeft { get; private set; }

        public void Run()
        {
            _isRunning = true;
        }

        public void Stop()
        {
            _isRunning = false;
        }

        public void Dispose()
        {
            _isRunning = false;
            _updateProvider.OnUpdate -= Tick;
        }

        protected virtual void Elapsed()
        {
            _action();
        }

        private void Tick()
        {
            if (!_isRunning)
            {
                return;
            }
            TimeLeft -= Time.deltaTime;
            if (TimeLeft > 0f)
            {
                return;
            }
            TimeLeft = 0f;
            _isRunning = false;
            Elapsed();
        }
    }
}
