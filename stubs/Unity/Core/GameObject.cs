// Stand-in for the Unity engine (UnityEngine): GameObject — components, activation, tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _inScene;
        string _tag = "Untagged";

        public GameObject(string name) : this(name, false, true)
        {
        }

        // A GameObject outside the scene (enterScene false) is a template: it gets no callbacks and is found by no search.
        internal GameObject(string name, bool rectTransform, bool enterScene)
        {
            this.name = name;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t._gameObject = this;
            _components.Add(t);
            if (enterScene)
                EnterScene();
        }

        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;

        public string tag
        {
            get => _tag;
            // Any string is stored here, unlike Unity, which throws when the tag is not defined in
            // the project's tag list.
            set => _tag = value;
        }

        /// <summary>
        /// Any int is stored here, unlike Unity, which rejects a layer outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        // Active in the parent chain, whether in the scene or a template.
        internal bool ActiveChain => _activeSelf && (transform._parent == null || transform._parent.gameObject.ActiveChain);

        public bool activeInHierarchy => _inScene && !_destroyed && ActiveChain;

        public bool CompareTag(string tag) => _tag == tag;

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            HierarchyActivityChanged(was);
        }

        internal void HierarchyActivityChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (!was && now)
                Activate();
            else if (was && !now)
                Deactivate();
        }

        // Puts this object and its children in the scene and runs their Awake/OnEnable if active.
        internal void EnterScene()
        {
            MarkInScene();
            if (activeInHierarchy)
                Activate();
        }

        void MarkInScene()
        {
            EngineHost.Register(this);
            _inScene = true;
            foreach (Transform child in transform._children)
                child.gameObject.MarkInScene();
        }

        // Awake (first time) and OnEnable of every behaviour in the active part of this hierarchy.
        internal void Activate()
        {
            foreach (Component c in _components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed && activeInHierarchy)
                    mb.Activate();
            foreach (Transform child in transform._children.ToArray())
                if (child.gameObject._activeSelf && activeInHierarchy)
                    child.gameObject.Activate();
        }

        // OnDisable of every behaviour that was in the active part of this hierarchy when the deactivation began.
        internal void Deactivate()
        {
            foreach (MonoBehaviour mb in ActiveBehaviours().ToList())
                mb.Deactivate(true);
        }

        IEnumerable<MonoBehaviour> ActiveBehaviours() =>
            _components.OfType<MonoBehaviour>().Concat(transform._children.Where(child => child.gameObject._activeSelf)
                .SelectMany(child => child.gameObject.ActiveBehaviours()));

        // ---- components ----

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
                return transform;
            if (componentType == typeof(RectTransform))
                return ToRectTransform();
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.m_Type0) == null)
                    AddComponent(require.m_Type0);
            var component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (component is MonoBehaviour)
                FillSerialized(component);
            if (component is MonoBehaviour mb && activeInHierarchy)
                mb.Activate();
            return component;
        }

        RectTransform ToRectTransform()
        {
            if (transform is RectTransform existing)
                return existing;
            Transform old = transform;
            var rect = new RectTransform { _gameObject = this };
            rect.TakeOver(old);
            _components[0] = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T t)
                    return t;
            return default;
        }

        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);

        // This object and its children, depth first; inactive ones only when asked for.
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect(this, includeInactive).OfType<T>().ToArray();

        static IEnumerable<Component> Collect(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.ActiveChain)
                yield break;
            foreach (Component c in go._components.ToArray())
                yield return c;
            foreach (Transform child in go.transform._children.ToArray())
                foreach (Component c in Collect(child.gameObject, includeInactive))
                    yield return c;
        }

        // This object or the nearest active parent that has one.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t._parent)
                if (t.gameObject.ActiveChain && t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1])
                    continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                for (; i >= 0 && t._parent != null && t._parent.name == path[i]; i--)
                    t = t._parent;
                if (i < 0 && (!rooted || t._parent == null))
                    return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject FindGameObjectWithTag(string tag) =>
            EngineHost.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go._tag == tag);

        // ---- messages ----

        // Calls the method on every script of this object that has it (with the value, if it takes one).
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed)
                    received |= EngineHost.CallMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- destroy ----

        internal override void DestroyNow()
        {
            if (_destroyed)
                return;
            if (activeInHierarchy)
                Deactivate();
            DestroyTree();
            transform._parent?._children.Remove(transform);
            transform._parent = null;
        }

        void DestroyTree()
        {
            foreach (Transform child in transform._children.ToArray())
                child.gameObject.DestroyTree();
            foreach (Component c in _components.ToArray())
                c.DestroyComponent();
            _destroyed = true;
            EngineHost.Unregister(this);
        }
    }
}
