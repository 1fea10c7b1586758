/*
 * A plain-class view model that forwards every lookup to ContextPath with itself as the root.
 * Paths therefore resolve by reflection over the public members of the derived class.
 */
using System;

namespace UiData
{
    /// <summary>
    /// Base of the plain view models; paths are resolved by ContextPath.
    /// </summary>
    public class Context : IContext
    {
        public Property<T> FindProperty<T>(string path, UIBaseBinding binding)
        {
            // The cast gives null both when nothing is found at the path and when the property
            // there is not a Property<T>.
            return ContextPath.FindProperty(this, path, binding) as Property<T>;
        }

        public Property FindProperty(string path, UIBaseBinding binding)
        {
            return ContextPath.FindProperty(this, path, binding);
        }

        public Collection FindCollection(string path, UIBaseBinding binding)
        {
            return ContextPath.FindCollection(this, path, binding);
        }

        public Delegate FindCommand(string path, UIBaseBinding binding)
        {
            return ContextPath.FindCommand(this, path, binding);
        }
    }
}
