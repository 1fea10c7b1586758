// Replacement of the maker's framework (PestelLib.Utils): Timer, a one-shot countdown in game time driven by an
// UpdateProvider's frames.
using System;
using UnityEngine;

namespace PestelLib.Utils
{
    public class Timer : IDisposable
    {
        private readonly UpdateProvider _updateProvider;
        private readonly float _duration;
        private Action _onComplete;
        private float _elapsed;
        private bool _isRunning;

        public Timer(UpdateProvider updateProvider, float duration, Action onComplete)
        {
            _updateProvider = updateProvider;
            _duration = duration;
            _onComplete = onComplete;
        }

        /// <summary>Starts counting from zero; the callback runs on the first frame the duration is reached.</summary>
        public void Run()
        {
            _elapsed = 0;
            if (!_isRunning)
            {
                _isRunning = true;
                _updateProvider.OnUpdate += Tick;
            }
        }

        public void Stop()
        {
            if (_isRunning)
            {
                _isRunning = false;
                _updateProvider.OnUpdate -= Tick;
            }
        }

        public void Dispose()
        {
            Stop();
            _onComplete = null;
        }

        private void Tick()
        {
            _elapsed += Time.deltaTime;
            if (_elapsed >= _duration)
            {
                Stop();
                _onComplete?.Invoke();
            }
        }
    }
}
