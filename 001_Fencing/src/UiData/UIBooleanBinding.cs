using System;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Base of the bindings that show a bool property at Path on their object.
    /// </summary>
    [Serializable]
    public abstract class UIBooleanBinding : UIBinding
    {
        private Property<bool> _property;

        protected abstract void ApplyNewValue(bool newValue);

        protected override void Bind()
        {
            base.Bind();
            var context = GetContext(Path);
            if (context == null)
            {
                return;
            }
            _property = context.FindProperty<bool>(Path, this);
            if (_property != null)
            {
                _property.OnChange += OnChange;
            }
        }

        protected override void Unbind()
        {
            base.Unbind();
            if (_property != null)
            {
                _property.OnChange -= OnChange;
                _property = null;
            }
        }

        protected override void OnChange()
        {
            base.OnChange();
            if (_property != null && Direction.NeedsViewUpdate())
            {
                ApplyNewValue(_property.GetValue());
            }
        }

        /// <summary>
        /// Called after a change was shown: a binding inside a list item that its list no longer
        /// holds (removed from the collection, destroyed at the end of the frame) lets go of the
        /// item's context, so later changes of that context no longer reach it.
        /// </summary>
        protected void CheckListItem()
        {
            var item = UIUtils.GetComponentInParents<UIItemDataContext>(gameObject);
            if (item != null && item.ItemsSource != null && !item.ItemsSource.HoldsItem(item.gameObject))
            {
                Unbind();
            }
        }
    }
}
