// Stand-in for the Unity engine (UnityEngine): Animator and the legacy Animation. They keep the values set on them
// (parameters, speed, the current state); nothing is animated, and a clip that is not shipped is a blank one of length 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Motion : Object
    {
    }

    public class AnimationClip : Motion
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which poses the given object as the clip is at
        /// that time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> _overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController()
        {
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get => _overrides.TryGetValue(name, out var clip) ? clip : null;
            set => _overrides[name] = value;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string _name;

        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which gives the state's current duration in
        /// seconds.
        /// </summary>
        public float length => 0f;
        public float speed { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        readonly Dictionary<int, string> _states = new Dictionary<int, string>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// Always zero, unlike Unity, which reports the root motion of the last evaluated frame.
        /// </summary>
        public Vector3 deltaPosition => Vector3.zero;
        public Vector3 velocity => Vector3.zero;
        public Vector3 rootPosition => transform.position;

        public bool GetBool(string name) => _parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => _parameters[name] = value;
        /// <summary>
        /// Sets the value at once and ignores dampTime and deltaTime, unlike Unity, which moves the
        /// parameter toward the value over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => _parameters[name] = value;
        public float GetFloat(string name) => _parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => _parameters[name] = value;
        public void SetTrigger(string name) => _parameters[name] = true;
        public void ResetTrigger(string name) => _parameters[name] = false;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            _states[Math.Max(layer, 0)] = stateName;

        /// <summary>
        /// Switches the stored state at once with no blend, so IsInTransition stays false, unlike
        /// Unity, which fades over the given duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1,
            float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f) =>
            _states[Math.Max(layer, 0)] = stateName;

        /// <summary>
        /// Only the state name and the Animator's speed are filled in, so normalizedTime stays 0,
        /// unlike Unity, where it grows as the state plays.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { _name = _states.TryGetValue(layerIndex, out var s) ? s : null, speed = speed };

        // No clip plays, so no clip is reported.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];

        public bool IsInTransition(int layerIndex) => false;
    }

    public class AnimationState
    {
        internal float _startTime = float.NegativeInfinity;

        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public bool enabled { get; set; }
        public float length => clip != null ? clip.length : 0f;
    }

    // A state plays for its clip's length of scaled time from Play (blank clips: not at all).
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> _states = new List<AnimationState>();
        AnimationClip _clip;

        public AnimationClip clip
        {
            get => _clip;
            set
            {
                _clip = value;
                if (value != null && this[value.name] == null)
                    AddClip(value, value.name);
            }
        }

        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name] => _states.FirstOrDefault(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.RemoveAll(s => s.name == newName);
            _states.Add(new AnimationState { clip = clip, name = newName });
        }

        AnimationState StateOrBlank(string name)
        {
            if (this[name] == null)
                AddClip(new AnimationClip { name = name }, name);
            return this[name];
        }

        public bool Play() => _clip != null && Play(_clip.name);

        public bool Play(string animation)
        {
            foreach (AnimationState s in _states)
                s.enabled = false;
            AnimationState state = StateOrBlank(animation);
            state.enabled = true;
            state._startTime = Time.time;
            return true;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled && Time.time - s._startTime < s.length / Math.Max(Math.Abs(s.speed), 1e-6f);
        }

        public bool isPlaying => _states.Any(s => IsPlaying(s.name));

        public void Stop()
        {
            foreach (AnimationState s in _states)
                s.enabled = false;
        }

        public void Rewind()
        {
            foreach (AnimationState s in _states)
                s.time = 0f;
        }

        public void Sample()
        {
        }

        public IEnumerator GetEnumerator() => _states.ToArray().GetEnumerator();
    }

    // Evaluates linearly between its keys (none unless set: the curves' data is not shipped).
    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; } = new Keyframe[0];

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
            return keys[keys.Length - 1].value;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
    }
}
