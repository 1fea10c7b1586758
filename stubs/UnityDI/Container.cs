// Replacement of the maker's framework (UnityDI): the dependency container the client registers its services in
// (TaskInitDependencyInjection) and fills its [Dependency] fields and properties from.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityDI
{
    /// <summary>The one container of the running client, set by the start-up task before any registration.</summary>
    public static class ContainerHolder
    {
        public static Container Container { get; set; }
    }

    /// <summary>Marks a field or property that BuildUp fills; a name picks the registration made under that name.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DependencyAttribute : Attribute
    {
        public string Name { get; }

        public DependencyAttribute(string name = null)
        {
            Name = name;
        }
    }

    public class Container
    {
        // Every registration is a provider asked on each resolve; singletons keep what they made.
        private readonly Dictionary<(Type, string), Func<object>> _providers = new Dictionary<(Type, string), Func<object>>();
        // The tag of each registration by tag, so that whether its object is there can be asked without resolving.
        private readonly Dictionary<(Type, string), string> _tags = new Dictionary<(Type, string), string>();

        /// <summary>On first resolve a GameObject named after T is made holding a T, which is built up and kept.</summary>
        public void RegisterUnitySingleton<T>(string name = null) where T : Component
        {
            _providers[(typeof(T), name)] = Singleton(() => new GameObject(typeof(T).Name).AddComponent<T>());
        }

        /// <summary>The same, resolved as TInterface.</summary>
        public void RegisterUnitySingleton<TInterface, T>() where T : Component, TInterface
        {
            _providers[(typeof(TInterface), null)] = Singleton(() => new GameObject(typeof(T).Name).AddComponent<T>());
        }

        /// <summary>Each resolve returns the T of the live object with that tag, or null while there is none.</summary>
        public void RegisterUnityTag<T>(string tag, string name = null)
        {
            _tags[(typeof(T), name)] = tag;
            _providers[(typeof(T), name)] = () =>
            {
                var go = GameObject.FindWithTag(tag);
                return go == null ? null : go.GetComponent(typeof(T));
            };
        }

        /// <summary>On first resolve the prefab at the resources path is instantiated and its T kept.</summary>
        public void RegisterUnityResource<T>(string path) where T : Component
        {
            _providers[(typeof(T), null)] = Singleton(() =>
            {
                var go = Object.Instantiate(Resources.Load<GameObject>(path));
                return go.GetComponent<T>() ?? go.AddComponent<T>();
            });
        }

        /// <summary>Each resolve asks the factory.</summary>
        public void RegisterCustom<T>(Func<T> factory)
        {
            _providers[(typeof(T), null)] = () => factory();
        }

        public void RegisterInstance<T>(T instance)
        {
            _providers[(typeof(T), null)] = () => instance;
        }

        /// <summary>The registered T (under the name, if given), or null when nothing is registered so.</summary>
        public T Resolve<T>(string name = null)
        {
            return (T)Resolve(typeof(T), name);
        }

        private object Resolve(Type type, string name)
        {
            return _providers.TryGetValue((type, name), out var provider) ? provider() : null;
        }

        /// <summary>Fills the [Dependency] members of the target's own type and of its base types.</summary>
        public void BuildUp(object target)
        {
            BuildUp(target.GetType(), target);
        }

        /// <summary>Fills the [Dependency] members declared on T and its base types.</summary>
        public void BuildUp<T>(object target)
        {
            BuildUp(typeof(T), target);
        }

        /// <summary>
        /// Fills the [Dependency] members declared on the type and its base types, private ones included. A member
        /// whose type has no registration under its name, on a component, gets the component of that type on the
        /// same GameObject (the parts of one sportsman find each other so).
        /// </summary>
        public void BuildUp(Type type, object target)
        {
            foreach (var (member, memberType, name) in Dependencies(type))
            {
                if (member is FieldInfo field)
                    field.SetValue(target, ResolveFor(target, memberType, name));
                else
                    ((PropertyInfo)member).SetValue(target, ResolveFor(target, memberType, name));
            }
        }

        /// <summary>
        /// True while a [Dependency] member of the target is registered by tag and no object has that tag yet (the
        /// start has not made it); nothing is resolved or made by asking.
        /// </summary>
        public bool AwaitsTagged(object target)
        {
            foreach (var (_, memberType, name) in Dependencies(target.GetType()))
            {
                if (_tags.TryGetValue((memberType, name), out var tag) && GameObject.FindWithTag(tag) == null)
                    return true;
            }
            return false;
        }

        // The [Dependency] fields and writable properties declared on the type and its base types, private ones included.
        private static IEnumerable<(MemberInfo, Type, string)> Dependencies(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(flags))
                {
                    var attribute = field.GetCustomAttribute<DependencyAttribute>();
                    if (attribute != null)
                        yield return (field, field.FieldType, attribute.Name);
                }
                foreach (var property in t.GetProperties(flags))
                {
                    var attribute = property.GetCustomAttribute<DependencyAttribute>();
                    if (attribute != null && property.CanWrite)
                        yield return (property, property.PropertyType, attribute.Name);
                }
            }
        }

        private object ResolveFor(object target, Type type, string name)
        {
            if (_providers.ContainsKey((type, name)))
                return Resolve(type, name);
            if (name == null && target is Component component && typeof(Component).IsAssignableFrom(type))
                return component.gameObject.GetComponent(type);
            return null;
        }

        // Made once, kept (made again only if destroyed), kept before being built up so that a cycle of
        // singletons that depend on each other ends.
        private Func<object> Singleton(Func<Component> create)
        {
            Component instance = null;
            return () =>
            {
                if (instance == null)
                {
                    instance = create();
                    Object.DontDestroyOnLoad(instance.gameObject);
                    BuildUp(instance);
                }
                return instance;
            };
        }
    }
}
