// Replacement of the maker's framework (PestelLib.Replay): ReplayableEventsQueue records the events a battle queues
// (each run at once), ReplayManager plays back those of the last seconds before a replay was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityDI;
using UnityEngine;

namespace PestelLib.Replay
{
    public class ReplayableEventsQueue : MonoBehaviour
    {
        internal class QueuedEvent
        {
            public float Time;
            public Action Action;
            public Action OnReplayStart;
            public Action OnReplayEnd;
            public object Data;
        }

        private readonly List<QueuedEvent> _events = new List<QueuedEvent>();

        /// <summary>
        /// Runs the action now and records it to run again in a replay; onReplayStart and onReplayEnd run when a
        /// replay holding it starts and ends.
        /// </summary>
        public void ProcessEvent(Action action, Action onReplayStart, Action onReplayEnd, object data)
        {
            action();
            _events.RemoveAll(e => e.Time < UnityEngine.Time.time - ReplayManager.Length);
            _events.Add(new QueuedEvent { Time = UnityEngine.Time.time, Action = action, OnReplayStart = onReplayStart, OnReplayEnd = onReplayEnd, Data = data });
        }

        internal List<QueuedEvent> Since(float time)
        {
            return _events.Where(e => e.Time >= time).ToList();
        }
    }

    public class ReplayManager : MonoBehaviour
    {
        /// <summary>Seconds of battle a replay plays back.</summary>
        public const float Length = 3f;

        [Dependency] private ReplayableEventsQueue _queue;

        private bool _requested;
        private float _end;
        private List<ReplayableEventsQueue.QueuedEvent> _events;

        public bool IsPlaying { get; private set; }

        public float TimeToFinishReplay => IsPlaying ? Mathf.Max(0f, _end - Time.time) : 0f;

        public event Action OnReplayEnd;

        /// <summary>After the delay, plays back the events of the last Length seconds before this call.</summary>
        public void DelayedReplay(float delay)
        {
            _requested = true;
            _events = _queue.Since(Time.time - Length);
            StartCoroutine(Play(Time.time - Length, delay));
        }

        public void StopReplay()
        {
            StopAllCoroutines();
            Finish();
        }

        private IEnumerator Play(float from, float delay)
        {
            yield return new WaitForSeconds(delay);
            IsPlaying = true;
            var start = Time.time;
            _end = start + Length;
            foreach (var e in _events)
                e.OnReplayStart();
            foreach (var e in _events)
            {
                var wait = e.Time - from - (Time.time - start);
                if (wait > 0f)
                    yield return new WaitForSeconds(wait);
                e.Action();
            }
            if (_end > Time.time)
                yield return new WaitForSeconds(_end - Time.time);
            Finish();
        }

        private void Finish()
        {
            if (!_requested)
                return;
            _requested = false;
            if (IsPlaying)
                foreach (var e in _events)
                    e.OnReplayEnd();
            IsPlaying = false;
            OnReplayEnd?.Invoke();
        }
    }
}
