// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour with the script lifecycle and
// coroutines, driven by EngineHost's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;

        public override string name
        {
            get => _gameObject != null ? _gameObject.name : base.name;
            set
            {
                if (_gameObject != null)
                    _gameObject.name = value;
                else
                    base.name = value;
            }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            if (_destroyed)
                return;
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            DestroyComponent();
        }

        internal virtual void DestroyComponent()
        {
            if (!(this is Transform))
                _gameObject?._components.Remove(this);
            _destroyed = true;
        }
    }

    public partial class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (this is MonoBehaviour mb && !_destroyed && gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value)
                        mb.Activate();
                    else
                        mb.Deactivate(false);
                }
            }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _live;
        internal bool _started;

        // Awake the first time the object is active, then OnEnable when enabled; Start comes before the first Update.
        internal void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                EngineHost.AddBehaviour(this);
                EngineHost.Call(this, "Awake");
                if (_destroyed || !gameObject.activeInHierarchy)
                    return;
            }
            if (_enabled && !_live)
            {
                _live = true;
                EngineHost.Call(this, "OnEnable");
            }
        }

        internal void Deactivate(bool objectInactive)
        {
            if (objectInactive)
                StopAllCoroutines();
            if (_live)
            {
                _live = false;
                EngineHost.Call(this, "OnDisable");
            }
        }

        internal override void DestroyComponent()
        {
            if (_destroyed)
                return;
            Deactivate(true);
            if (_awoken)
                EngineHost.Call(this, "OnDestroy");
            EngineHost.RemoveBehaviour(this);
            base.DestroyComponent();
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = EngineHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            EngineHost.StartCoroutine(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(co => co == routine);

        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(co => co._owner == this && co._routine == routine);

        public void StopAllCoroutines() => EngineHost.StopCoroutines(co => co._owner == this);
    }
}
