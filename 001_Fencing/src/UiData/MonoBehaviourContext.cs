/*
 * The same forwarding to ContextPath as Context, but as a Unity component, so a view model can
 * live on a scene object.
 */
using System;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// A view model that lives on a scene object, e.g. a root context's defaultContext.
    /// </summary>
    public class MonoBehaviourContext : MonoBehaviour, IContext
    {
        public Property<T> FindProperty<T>(string path, UIBaseBinding binding)
        {
            // The cast gives null both when the path finds nothing and when the property found is
            // not a Property<T>.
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
