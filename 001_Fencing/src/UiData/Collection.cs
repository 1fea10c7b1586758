using System;
using System.Collections.Generic;

namespace UiData
{
    /// <summary>
    /// A bindable list with at most one selected item. The untyped part is what item bindings and
    /// paths need: a path segment naming a collection leads to its selected item.
    /// </summary>
    public abstract class Collection
    {
        public event SelectionChangeDelegate OnSelectionChange;

        public event PointerChangeOnItemDelegate OnPointerChangeOnItem;

        /// <summary>
        /// Raised with the index of the item just added.
        /// </summary>
        internal event Action<int> OnItemInsert;

        /// <summary>
        /// Raised with the index the removed item had.
        /// </summary>
        internal event Action<int> OnItemRemove;

        internal event Action OnItemsClear;

        private int _selectedIndex = -1;

        /// <summary>
        /// -1 while nothing is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
        }

        public abstract int ItemsCount { get; }

        public bool FirstItemSelected
        {
            get { return _selectedIndex == 0; }
        }

        public bool LastItemSelected
        {
            get { return _selectedIndex >= 0 && _selectedIndex == ItemsCount - 1; }
        }

        internal abstract object GetBaseItem(int index);

        internal object SelectedBaseItem
        {
            get { return _selectedIndex < 0 ? null : GetBaseItem(_selectedIndex); }
        }

        /// <summary>
        /// Selects the item at index; -1 or any index outside the list clears the selection, so
        /// SelectItem(0) on an empty list leaves nothing selected. OnSelectionChange is raised only
        /// when the selected index changes.
        /// </summary>
        public void SelectItem(int index)
        {
            var newIndex = index >= 0 && index < ItemsCount ? index : -1;
            if (newIndex == _selectedIndex)
            {
                return;
            }
            _selectedIndex = newIndex;
            RaiseSelectionChange();
        }

        internal void PointerChangeOnItem(int index, bool isDown)
        {
            if (OnPointerChangeOnItem != null)
            {
                OnPointerChangeOnItem(index, isDown);
            }
        }

        protected void ItemInserted(int index)
        {
            if (OnItemInsert != null)
            {
                OnItemInsert(index);
            }
        }

        /// <summary>
        /// Keeps the selection on the same item: a removed selected item clears it and an item
        /// removed before it moves its index down.
        /// </summary>
        protected void ItemRemoved(int index)
        {
            if (OnItemRemove != null)
            {
                OnItemRemove(index);
            }
            if (index == _selectedIndex)
            {
                _selectedIndex = -1;
                RaiseSelectionChange();
            }
            else if (index < _selectedIndex)
            {
                _selectedIndex--;
            }
        }

        protected void ItemsCleared()
        {
            if (OnItemsClear != null)
            {
                OnItemsClear();
            }
            if (_selectedIndex != -1)
            {
                _selectedIndex = -1;
                RaiseSelectionChange();
            }
        }

        private void RaiseSelectionChange()
        {
            if (OnSelectionChange != null)
            {
                OnSelectionChange();
            }
        }
    }

    public class Collection<T> : Collection
    {
        private readonly List<T> _items = new List<T>();

        /// <summary>
        /// With this set, an item added while nothing is selected becomes the selected one; by
        /// default nothing is selected until SelectItem is called.
        /// </summary>
        private readonly bool _selectFirstAdded;

        public Collection()
        {
        }

        public Collection(bool selectFirstAdded)
        {
            _selectFirstAdded = selectFirstAdded;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public override int ItemsCount
        {
            get { return _items.Count; }
        }

        public IEnumerable<T> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Null while nothing is selected; setting an item that is not in the list, or null, clears
        /// the selection.
        /// </summary>
        public T SelectedItem
        {
            get { return SelectedIndex < 0 ? default(T) : _items[SelectedIndex]; }
            set { SelectItem(_items.IndexOf(value)); }
        }

        public void Add(T item)
        {
            _items.Add(item);
            ItemInserted(_items.Count - 1);
            if (_selectFirstAdded && SelectedIndex < 0)
            {
                SelectItem(_items.Count - 1);
            }
        }

        public void Remove(int index)
        {
            _items.RemoveAt(index);
            ItemRemoved(index);
        }

        public void Clear()
        {
            _items.Clear();
            ItemsCleared();
        }

        public T GetItem(int index)
        {
            return _items[index];
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        internal override object GetBaseItem(int index)
        {
            return _items[index];
        }
    }
}
