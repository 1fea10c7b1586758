using System;
using System.Collections.Generic;
using UiData.TypeConverters;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Base of all bindings. A binding is bound to the context of the nearest UIDataContext up the
    /// hierarchy: at Start, and again whenever that context is replaced (checked every frame) or a
    /// VariableContext or collection selection on one of its ReferencedPaths changes. Binding runs
    /// Unbind, Bind and then OnChange, which shows the model's value.
    /// </summary>
    [Serializable]
    public abstract class UIBaseBinding : MonoBehaviour
    {
        public UIBindingDirection Direction = UIBindingDirection.ModelToViewOnly;

        public UIBindingInitialValue InitialValue = UIBindingInitialValue.TakeFromModel;

        private IContext _boundContext;

        private List<Action> _releaseDependencies = new List<Action>();

        public abstract IList<string> ReferencedPaths { get; }

        public virtual void Awake()
        {
        }

        public virtual void Start()
        {
            CheckContext();
        }

        protected virtual void LateUpdate()
        {
            CheckContext();
        }

        private void CheckContext()
        {
            var dataContext = UIUtils.GetComponentInParents<UIDataContext>(gameObject);
            var context = dataContext == null ? null : dataContext.Context;
            if (context != _boundContext)
            {
                UpdateBinding();
            }
        }

        public void UpdateBinding()
        {
            ReleaseDependencies();
            Unbind();
            _boundContext = GetContext(null);
            if (_boundContext == null)
            {
                return;
            }
            var paths = ReferencedPaths;
            if (paths != null)
            {
                foreach (var path in paths)
                {
                    ContextPath.Follow(_boundContext, GetFullPath(path), this);
                }
            }
            Bind();
            if (InitialValue == UIBindingInitialValue.TakeFromModel && Direction.NeedsViewUpdate())
            {
                OnChange();
            }
        }

        protected virtual void Bind()
        {
        }

        protected virtual void Unbind()
        {
        }

        /// <summary>
        /// Called when the bound value changes and once after each Bind.
        /// </summary>
        protected virtual void OnChange()
        {
        }

        /// <summary>
        /// The context the binding's paths start from: that of the nearest UIDataContext.
        /// </summary>
        protected IContext GetContext(string path)
        {
            var dataContext = UIUtils.GetComponentInParents<UIDataContext>(gameObject);
            return dataContext == null ? null : dataContext.Context;
        }

        /// <summary>
        /// Prefixes the path with the nearest UIMasterPath's full path, unless that master path
        /// sits above the data context (e.g. outside the list item the binding is in).
        /// </summary>
        internal string GetFullPath(string path)
        {
            var masterPath = UIUtils.GetComponentInParents<UIMasterPath>(gameObject);
            if (masterPath == null || string.IsNullOrEmpty(path))
            {
                return path;
            }
            var dataContext = UIUtils.GetComponentInParents<UIDataContext>(gameObject);
            if (dataContext != null && !masterPath.transform.IsChildOf(dataContext.transform))
            {
                return path;
            }
            var prefix = masterPath.GetFullPath();
            return string.IsNullOrEmpty(prefix) ? path : prefix + "." + path;
        }

        internal void DependOn(VariableContext variable)
        {
            variable.OnChange += OnDependencyChange;
            _releaseDependencies.Add(() => variable.OnChange -= OnDependencyChange);
        }

        internal void DependOn(Collection collection)
        {
            collection.OnSelectionChange += OnDependencyChange;
            _releaseDependencies.Add(() => collection.OnSelectionChange -= OnDependencyChange);
        }

        private void OnDependencyChange()
        {
            if (this == null)
            {
                ReleaseDependencies();
                return;
            }
            UpdateBinding();
        }

        private void ReleaseDependencies()
        {
            var releases = _releaseDependencies;
            _releaseDependencies = new List<Action>();
            foreach (var release in releases)
            {
                release();
            }
        }

        /// <summary>
        /// Finds the property at path, whatever its value type, keyed by that type.
        /// </summary>
        protected void FillTextProperties(Dictionary<Type, Property> properties, string path)
        {
            var context = GetContext(path);
            if (context == null)
            {
                return;
            }
            var property = context.FindProperty(path, this);
            if (property != null)
            {
                properties[property.ValueType] = property;
            }
        }

        protected object GetTextValue(Dictionary<Type, Property> properties)
        {
            foreach (var kv in properties)
            {
                return kv.Value.GetRawValue();
            }
            return null;
        }

        /// <summary>
        /// Writes text from the view into the properties that can hold it, when the direction lets
        /// the view write back.
        /// </summary>
        protected void SetTextValue(Dictionary<Type, Property> properties, string text)
        {
            if (!Direction.NeedsViewTracking())
            {
                return;
            }
            foreach (var kv in properties)
            {
                object value;
                if (TextConverter.TryConvert(text, kv.Key, out value))
                {
                    kv.Value.SetRawValue(value);
                }
            }
        }
    }
}
