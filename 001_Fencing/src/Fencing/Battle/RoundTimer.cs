using System;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The bout clock: counts game time down while running and says once when it has run out.
    /// </summary>
    public class RoundTimer : IDisposable
    {
        [Dependency]
        private UpdateProvider _updateProvider;

        private bool _isRunning;

        public event Action OnTimerRunnedOut = () => { };

        public RoundTimer(float time)
        {
            ContainerHolder.Container.BuildUp(this);
            RemainTime = time;
            _updateProvider.OnUpdate += Tick;
        }

        public float RemainTime { get; private set; }

        public void RunTimer()
        {
            _isRunning = RemainTime > 0f;
        }

        public void StopTimer()
        {
            _isRunning = false;
        }

        public void Dispose()
        {
            _isRunning = false;
            _updateProvider.OnUpdate -= Tick;
        }

        private void Tick()
        {
            if (!_isRunning)
            {
                return;
            }
            RemainTime -= Time.deltaTime;
            if (RemainTime > 0f)
            {
                return;
            }
            RemainTime = 0f;
            _isRunning = false;
            OnTimerRunnedOut();
        }
    }
}
