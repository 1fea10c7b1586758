// Stand-in for the Unity engine (UnityEngine): Object — name, identity, Instantiate, Destroy and Unity's null semantics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int _nextId;
        int _id = System.Threading.Interlocked.Increment(ref _nextId);
        string _name = "";
        internal bool _destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value ?? "";
        }

        public override string ToString() => _name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => _id;

        static bool IsNull(Object o) => o is null || o._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Clone(original, parent, worldPositionStays, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, true, position, rotation);

        public static Object Instantiate(Object original) => Clone(original, null, true, null, null);

        static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // an asset (Material, Texture2D, ...): a shallow copy
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyHierarchy(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null)
                t.SetParentNoNotify(parent, false);
            if (position.HasValue || (parent != null && worldPositionStays))
            {
                t.position = position ?? source.transform.position;
                t.rotation = rotation ?? source.transform.rotation;
            }
            clone.EnterScene();
            return original is GameObject ? clone : map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform, false);
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go._activeSelf = source._activeSelf;
            Transform st = source.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (st is RectTransform sr)
                ((RectTransform)t).CopyFrom(sr);
            foreach (Component c in source._components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                if (c is Behaviour b)
                    ((Behaviour)copy)._enabled = b._enabled;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st._children)
                CopyHierarchy(child.gameObject, map).transform.SetParentNoNotify(t, false);
            return go;
        }

        // What the engine's loading of a scene or prefab gives a script's serialized field (public or [SerializeField])
        // of a list, array or [Serializable] class type that the prefab leaves unset: an empty list or array, a new
        // instance whose own such fields are filled alike (to the engine's depth limit, 10).
        internal static void FillSerialized(object target, int depth = 0)
        {
            for (Type t = target.GetType(); depth < 10 && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(target) != null)
                        continue;
                    if (ft.IsArray)
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType ? ft.GetGenericTypeDefinition() == typeof(List<>) : ft.IsClass && !ft.IsAbstract
                        && ft.IsDefined(typeof(SerializableAttribute), false) && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft)
                        && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        FillSerialized(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
        }

        static readonly Dictionary<Type, FieldInfo[]> _fieldCache = new Dictionary<Type, FieldInfo[]>();

        // What the engine copies: a script's serialized fields (public or [SerializeField], not [NonSerialized] or
        // readonly), and an engine component's data (values, object references and collections).
        static FieldInfo[] CopiedFields(Type type)
        {
            lock (_fieldCache)
            {
                if (_fieldCache.TryGetValue(type, out var fields))
                    return fields;
                var list = new List<FieldInfo>();
                for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Type ft = f.FieldType;
                        bool data = ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray
                            || typeof(IList).IsAssignableFrom(ft) || typeof(IDictionary).IsAssignableFrom(ft);
                        // A script field of a type Unity does not serialize, such as a Dictionary
                        // or a class without [Serializable], is still copied here when it is
                        // public or [SerializeField]; Unity instead leaves such a field as the
                        // clone's constructor set it.
                        if (engine ? data : (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
                            && !typeof(Delegate).IsAssignableFrom(ft))
                            list.Add(f);
                    }
                }
                return _fieldCache[type] = list.ToArray();
            }
        }

        // References to objects inside the copied hierarchy point at their copies; arrays, lists and dictionaries
        // are new collections; other values are copied shallowly.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (value is Array array)
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Map(copy.GetValue(i)), i);
                    value = copy;
                }
                else if (value is IList items)
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in items)
                        copy.Add(Map(item));
                    value = copy;
                }
                else if (value is IDictionary)
                    value = Activator.CreateInstance(value.GetType(), value);
                // Only engine objects inside the copied hierarchy are remapped, so an instance of
                // a [Serializable] class in a field, array or list is the same reference in the
                // clone and in the original, while Unity's Instantiate gives the clone its own
                // copy.
                f.SetValue(to, Map(value));
            }
        }

        internal virtual Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy._id = System.Threading.Interlocked.Increment(ref _nextId);
            return copy;
        }

        // ---- Destroy ----

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
                obj.DestroyNow();
        }

        [Obsolete]
        public static void DestroyObject(Object obj) => Destroy(obj);

        /// <summary>
        /// Does nothing in this stub, whereas Unity moves the object's root into a scene that
        /// outlives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal virtual void DestroyNow() => _destroyed = true;

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        // Live objects in active GameObjects (components of disabled behaviours included, as in the engine).
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    result.Add(go);
                foreach (Component c in go._components)
                    if (type.IsInstanceOfType(c) && !c._destroyed)
                        result.Add(c);
            }
            return result.ToArray();
        }
    }
}
