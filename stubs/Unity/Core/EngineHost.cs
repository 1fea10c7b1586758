// Stand-in for the Unity engine (UnityEngine): the host's side of the engine — the frame loop that drives the script
// lifecycle, coroutines and Time, and the settings (data folder, resources folder) a host or a test gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> _scene = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> _destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool _endOfFramePassed = true;
        static string _persistentDataPath;
        static string _resourcesRoot;

        // Backs Application.persistentDataPath; default: a folder under the system temp dir, created on first use.
        public static string PersistentDataPath
        {
            get
            {
                // Unity builds this path from the company and product names inside a per-platform
                // user folder; here it is one fixed folder under the system temp dir, shared by
                // every run until a host sets another.
                _persistentDataPath ??= Path.Combine(Path.GetTempPath(), "unity-standin-data");
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = value;
                PlayerPrefs.ClearCache();
            }
        }

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // Where Resources.Load finds its files.
        public static string ResourcesRoot
        {
            get => _resourcesRoot ??= Path.Combine(AppContext.BaseDirectory, "Resources");
            set
            {
                _resourcesRoot = value;
                Resources.ClearCache();
            }
        }

        // One frame: pending Start, Update, coroutines due, LateUpdate, end of frame, destroys.
        public static void Step(float deltaTime = 1f / 30f)
        {
            ProcessDestroys();
            // Time moves by the deltaTime passed in, one thirtieth of a second by default, not by
            // measured wall-clock time as in Unity, so a run of steps gives the same times every
            // time.
            Time.Advance(deltaTime);
            _endOfFramePassed = false;
            RunStarts();
            // No FixedUpdate or physics pass runs in this loop, unlike Unity, which calls
            // FixedUpdate on its fixed timestep before Update; scripts that rely on FixedUpdate
            // never get it here.
            foreach (MonoBehaviour mb in _behaviours.ToArray())
                if (mb._live && mb._started && !mb._destroyed)
                    Call(mb, "Update");
            foreach (Coroutine co in _coroutines.ToArray())
                if (!co._done && !(co._wait is WaitForEndOfFrame) && Ready(co))
                    Advance(co);
            RunStarts();
            foreach (MonoBehaviour mb in _behaviours.ToArray())
                if (mb._live && mb._started && !mb._destroyed)
                    Call(mb, "LateUpdate");
            _endOfFramePassed = true;
            foreach (Coroutine co in _coroutines.ToArray())
                if (!co._done && co._wait is WaitForEndOfFrame && co._resumeFrame <= Time.frameCount)
                    Advance(co);
            _coroutines.RemoveAll(co => co._done);
            ProcessDestroys();
        }

        // Destroys every object at once, resets Time and clears the PlayerPrefs and Resources caches.
        public static void Reset()
        {
            foreach (GameObject go in _scene.ToArray())
                if (go.transform._parent == null)
                    go.DestroyNow();
            _scene.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _destroys.Clear();
            _endOfFramePassed = true;
            Time.ResetTime();
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
            QuitRequested = false;
        }

        internal static IEnumerable<GameObject> SceneObjects() => _scene.ToArray();

        internal static void Register(GameObject go)
        {
            if (!go._inScene)
                _scene.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            go._inScene = false;
            _scene.Remove(go);
        }

        internal static void AddBehaviour(MonoBehaviour mb) => _behaviours.Add(mb);

        internal static void RemoveBehaviour(MonoBehaviour mb) => _behaviours.Remove(mb);

        static void RunStarts()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var pending = _behaviours.Where(mb => mb._live && !mb._started && !mb._destroyed).ToArray();
                if (pending.Length == 0)
                    return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb._started || !mb._live || mb._destroyed)
                        continue;
                    mb._started = true;
                    if (Call(mb, "Start") is IEnumerator routine && mb.gameObject.activeInHierarchy)
                        mb.StartCoroutine(routine);
                }
            }
        }

        // ---- reflection on script methods (private by convention), cached per type ----

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            lock (_methods)
            {
                if (_methods.TryGetValue((type, name, parameterCount), out var cached))
                    return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition);
                return _methods[(type, name, parameterCount)] = found;
            }
        }

        // Calls a lifecycle method if the script has it; an exception is logged and the loop goes on.
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, 0);
            return method == null ? null : Invoke(mb, method, null);
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0);
            if (method == null)
                return false;
            Invoke(mb, method, method.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // ---- coroutines ----

        internal static void StartCoroutine(Coroutine co)
        {
            _coroutines.Add(co);
            Advance(co);
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in _coroutines.Where(match).ToArray())
                co._done = true;
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount < co._resumeFrame)
                return false;
            switch (co._wait)
            {
                case WaitForSeconds _:
                    return Time.time >= co._resumeTime;
                case Coroutine other:
                    return other._done;
                default:
                    return true;
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, its end resuming the outer one.
        static void Advance(Coroutine co)
        {
            while (!co._done)
            {
                IEnumerator top = co._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co._done = true;
                    return;
                }
                if (co._done)
                    return;
                if (!moved)
                {
                    co._stack.Pop();
                    if (co._stack.Count > 0)
                        continue;
                    co._done = true;
                    foreach (Coroutine waiting in _coroutines.Where(c => c._wait == co && !c._done).ToArray())
                        Advance(waiting);
                    return;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co._stack.Push(nested);
                    continue;
                }
                co._wait = current;
                co._resumeFrame = Time.frameCount + 1;
                if (current is WaitForSeconds wait)
                    co._resumeTime = Time.time + wait._seconds;
                else if (current is WaitForEndOfFrame && !_endOfFramePassed)
                    co._resumeFrame = Time.frameCount;
                return;
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay) => _destroys.Add((obj, Time.time + delay));

        static void ProcessDestroys()
        {
            var due = _destroys.Where(d => d.time <= Time.time).ToArray();
            _destroys.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due)
                if (d.obj)
                    d.obj.DestroyNow();
        }
    }
}
