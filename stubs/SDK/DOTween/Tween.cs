// Stand-in for the DOTween SDK (DG.Tweening): Tween, Tweener, Sequence and their enums. A tween's position runs from 0
// to its loops times its duration; each loop maps to an eased 0..1 progress that the tween applies to its target.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutSine,
        OutQuad,
        InOutCubic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    public enum UpdateType
    {
        Normal
    }

    public abstract class Tween
    {
        internal float _duration;
        internal float _delay;
        internal int _loops = 1;
        internal LoopType _loopType;
        internal Ease _ease;
        internal bool _independentUpdate = DOTween.defaultTimeScaleIndependent;
        internal bool _autoKill = DOTween.defaultAutoKill;
        internal bool _active = true;
        internal bool _playing = true;
        internal bool _backwards;
        internal bool _started;
        internal bool _complete;
        internal float _delayElapsed;
        internal float _position;
        internal TweenCallback _onStart;
        internal TweenCallback _onComplete;

        // Infinite loops (-1) never end.
        internal float FullDuration => _loops < 0 ? float.PositiveInfinity : _duration * _loops;

        // Reads the start values: at the first update after the delay, as DOTween does.
        protected abstract void Startup();

        protected abstract void Apply(float progress);

        // One frame of a running tween that no sequence holds.
        internal void Step(float deltaTime)
        {
            if (!_playing)
                return;
            if (!_backwards && _delayElapsed < _delay)
            {
                _delayElapsed += deltaTime;
                if (_delayElapsed < _delay)
                    return;
                deltaTime = _delayElapsed - _delay;
            }
            Goto(_position + (_backwards ? -deltaTime : deltaTime));
            if (!_active)
                return;
            if (_backwards ? _position <= 0f : _complete)
            {
                _playing = false;
                if (_complete && _autoKill)
                    this.Kill();
            }
        }

        internal void Goto(float position)
        {
            if (!_started)
            {
                _started = true;
                Startup();
                _onStart?.Invoke();
            }
            float full = FullDuration;
            _position = Math.Clamp(position, 0f, full);
            float progress = 1f;
            if (_duration > 0f)
            {
                int loop = (int)(_position / _duration);
                float inLoop = _position - loop * _duration;
                if (_position >= full)
                {
                    loop = _loops - 1;
                    inLoop = _duration;
                }
                progress = inLoop / _duration;
                if (_loopType == LoopType.Yoyo && loop % 2 == 1)
                    progress = 1f - progress;
            }
            Apply(Evaluate(progress));
            bool done = _position >= full;
            if (done && !_complete)
            {
                _complete = true;
                _onComplete?.Invoke();
            }
            else if (!done)
            {
                _complete = false;
            }
        }

        float Evaluate(float p)
        {
            switch (_ease)
            {
                case Ease.InOutSine:
                    return (float)(-(Math.Cos(Math.PI * p) - 1) / 2);
                case Ease.OutQuad:
                    return 1f - (1f - p) * (1f - p);
                case Ease.InOutCubic:
                    return p < 0.5f ? 4f * p * p * p : 1f - (float)Math.Pow(-2f * p + 2f, 3) / 2f;
                default:
                    return p;
            }
        }
    }

    // A tween of one value: its Startup reads the start value and returns how to set the value at a progress.
    public class Tweener : Tween
    {
        readonly Func<Action<float>> _startup;
        Action<float> _apply;

        internal Tweener(float duration, Func<Action<float>> startup)
        {
            _duration = duration;
            _ease = Ease.OutQuad;
            _startup = startup;
        }

        protected override void Startup()
        {
            _apply = _startup();
        }

        protected override void Apply(float progress)
        {
            _apply(progress);
        }
    }

    // Runs its tweens on one timeline: each appended tween starts where the sequence ended, a joined one with the last.
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float start)> _children = new List<(Tween, float)>();
        internal float _lastStart;

        internal Sequence()
        {
            _ease = Ease.Linear;
        }

        internal Sequence Add(Tween tween, float start)
        {
            DOTween.Remove(tween);
            _children.Add((tween, start));
            _lastStart = start;
            _duration = Math.Max(_duration, start + tween._delay + tween.FullDuration);
            return this;
        }

        protected override void Startup()
        {
        }

        // Moves each reached child to its own time; going backwards, the later children go first.
        protected override void Apply(float progress)
        {
            float time = progress * _duration;
            for (int i = 0; i < _children.Count; i++)
            {
                var (tween, start) = _children[_backwards ? _children.Count - 1 - i : i];
                float local = Math.Clamp(time - start - tween._delay, 0f, tween.FullDuration);
                if (!tween._active || (tween._started ? local == tween._position : time < start + tween._delay))
                    continue;
                tween.Goto(local);
            }
        }

        internal void KillChildren()
        {
            foreach (var (tween, _) in _children)
                tween._active = false;
        }
    }
}
