using System;
using System.Reflection;

namespace UiData
{
    /// <summary>
    /// Resolves binding paths on context objects by their public members. For a segment Name:
    /// NameEzVariableContext (a VariableContext, giving its Value), else Name itself (a Collection,
    /// giving its selected item, or a nested context). The last segment Name is NameProperty for a
    /// property, Name for a collection, and a [BindableMethod] Name for a command. A binding's
    /// path is taken with its master path.
    /// </summary>
    internal static class ContextPath
    {
        public static Property FindProperty(object context, string path, UIBaseBinding binding)
        {
            string name;
            var owner = ResolveOwner(context, FullPath(path, binding), null, out name);
            return owner == null ? null : GetMember(owner, name + "Property") as Property;
        }

        public static Collection FindCollection(object context, string path, UIBaseBinding binding)
        {
            string name;
            var owner = ResolveOwner(context, FullPath(path, binding), null, out name);
            return owner == null ? null : GetMember(owner, name) as Collection;
        }

        /// <summary>
        /// Looks on the owner context first, then on its Model.
        /// </summary>
        public static Delegate FindCommand(object context, string path, UIBaseBinding binding)
        {
            string name;
            var owner = ResolveOwner(context, FullPath(path, binding), null, out name);
            if (owner == null)
            {
                return null;
            }
            var command = CreateCommand(owner, name);
            var modelReference = owner as IModelReference;
            if (command == null && modelReference != null && modelReference.Model != null)
            {
                command = CreateCommand(modelReference.Model, name);
            }
            return command;
        }

        /// <summary>
        /// Has the binding follow every VariableContext and collection on the path, so it is bound
        /// again when one of them changes.
        /// </summary>
        public static void Follow(object context, string path, UIBaseBinding binding)
        {
            string name;
            ResolveOwner(context, path, binding, out name);
        }

        private static string FullPath(string path, UIBaseBinding binding)
        {
            return binding == null ? path : binding.GetFullPath(path);
        }

        private static Delegate CreateCommand(object target, string name)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (method == null || !method.IsDefined(typeof(BindableMethodAttribute), true))
            {
                return null;
            }
            return Delegate.CreateDelegate(typeof(Action), target, method);
        }

        /// <summary>
        /// Walks all segments but the last; null when the path is empty or a segment leads nowhere.
        /// </summary>
        private static object ResolveOwner(object context, string path, UIBaseBinding binding, out string name)
        {
            name = null;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var segments = path.Split('.');
            for (int i = 0; i < segments.Length - 1 && context != null; i++)
            {
                context = Step(context, segments[i], binding);
            }
            name = segments[segments.Length - 1];
            return context;
        }

        private static object Step(object context, string name, UIBaseBinding binding)
        {
            var variable = GetMember(context, name + "EzVariableContext") as VariableContext;
            if (variable != null)
            {
                if (binding != null)
                {
                    binding.DependOn(variable);
                }
                return variable.BaseValue;
            }
            var member = GetMember(context, name);
            var collection = member as Collection;
            if (collection != null)
            {
                if (binding != null)
                {
                    binding.DependOn(collection);
                }
                return collection.SelectedBaseItem;
            }
            return member;
        }

        /// <summary>
        /// The value of a public instance property or field; the most derived declaration wins.
        /// </summary>
        private static object GetMember(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, flags);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property.GetValue(target, null);
                }
                var field = type.GetField(name, flags);
                if (field != null)
                {
                    return field.GetValue(target);
                }
            }
            return null;
        }
    }
}
