/*
 * Loops a firework show and plays a "Fireworks" sound whenever the main particle system's particle
 * count changes. Each loop starts the emitters one after another with a fixed delay, then waits
 * for the last emitter's duration plus a pause. It then fires all emitters at once and rests a
 * random interval before repeating.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Fencing
{
    public class RioFireworkController : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem _mainFirework;

        [SerializeField]
        private ParticleSystem[] _fireworks;

        [SerializeField]
        private float _delayBetweenEmittersOnStart = 0.5f;

        [SerializeField]
        private float _timePauseBeforeLast = 0.7f;

        [SerializeField]
        private float _minTimeBetweenLoops = 2.0f;

        [SerializeField]
        private float _maxTimeBetweenLoops = 3.0f;

        private int _lastFrameParticles;

        private void OnEnable()
        {
            StartCoroutine(DoFirework());
        }

        private IEnumerator DoFirework()
        {
            while (true)
            {
                for (int i = 0; i < _fireworks.Length; i++)
                {
                    _fireworks[i].Play();
                    yield return new WaitForSeconds(_delayBetweenEmittersOnStart);
                }
                // With the defaults and 4 emitters, starting takes 2 s (0.5 s each), and this wait
                // is the last emitter's duration plus 0.7 s.
                yield return new WaitForSeconds(_fireworks[_fireworks.Length-1].duration + _timePauseBeforeLast);
                for (int i = 0; i < _fireworks.Length; i++)
                {
                    _fireworks[i].Play();
                }
                // With the default values this rests a random time between 2 and 3 seconds.
                yield return new WaitForSeconds(Random.Range(_minTimeBetweenLoops, _maxTimeBetweenLoops));
            }
        }

        void Update() {
            // Any change in particle count, up or down, triggers the sound, so it can play on
            // consecutive frames.
            if (_lastFrameParticles != _mainFirework.particleCount)
            {
                MasterAudio.PlaySound("Fireworks");
                _lastFrameParticles = _mainFirework.particleCount;
            }
        }
    }
}
