/*
 * Keeps one child object per item of the bound Collection, in collection order. Bind hooks the
 * collection's insert, remove, clear and selection events, then replays each existing item through
 * OnItemInsert, so _items starts out matching the collection. Each insert or removal renumbers the
 * items after it through UpdateItems, and a selection change renumbers them all. Unbind unhooks
 * the handlers and destroys every child, so a new binding starts from an empty list. Clicks and
 * presses on a child are mapped back to its index and passed to the collection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Shows the Collection at Path as a list: one child made by the UIListItemTemplate on this
    /// object for each item, kept in step with the collection's adds, removals, clears and
    /// selection. Clicking an item selects it in the collection.
    /// </summary>
    [AddComponentMenu("NData/ItemsSource Binding")]
    [Serializable]
    public class UIItemsSourceBinding : UIBinding
    {
        /// <summary>
        /// The collection whose events are hooked. It is null while unbound, and UpdateItems then
        /// treats no item as selected.
        /// </summary>
        private Collection _collection;

        /// <summary>
        /// A child's position in this list is the collection index it shows. OnSelectionChange,
        /// OnPointerChangeOnItem and UpdateItems all rely on that.
        /// </summary>
        private List<GameObject> _items = new List<GameObject>();

        protected override void Bind()
        {
            base.Bind();
            var context = GetContext(Path);
            if (context == null)
            {
                return;
            }
            _collection = context.FindCollection(Path, this);
            if (_collection == null)
            {
                return;
            }
            _collection.OnItemInsert += OnItemInsert;
            _collection.OnItemRemove += OnItemRemove;
            _collection.OnItemsClear += OnItemsClear;
            _collection.OnSelectionChange += OnCollectionSelectionChange;
            // Replaying items in ascending order makes each insert land at the end of _items, so
            // no sibling reordering is needed during the replay.
            for (int i = 0; i < _collection.ItemsCount; i++)
            {
                OnItemInsert(i);
            }
        }

        protected override void Unbind()
        {
            base.Unbind();
            if (_collection != null)
            {
                _collection.OnItemInsert -= OnItemInsert;
                _collection.OnItemRemove -= OnItemRemove;
                _collection.OnItemsClear -= OnItemsClear;
                _collection.OnSelectionChange -= OnCollectionSelectionChange;
                _collection = null;
            }
            // This runs even when no collection was bound, so children left from an earlier
            // binding are still destroyed.
            OnItemsClear();
        }

        /// <summary>
        /// Called by an item when it is clicked.
        /// </summary>
        public void OnSelectionChange(GameObject item)
        {
            // An object not in the list, such as one already removed, gives -1 and is ignored.
            var index = _items.IndexOf(item);
            if (_collection != null && index >= 0)
            {
                _collection.SelectItem(index);
            }
        }

        /// <summary>
        /// Called by an item when it is pressed or released.
        /// </summary>
        public void OnPointerChangeOnItem(GameObject item, bool isDown)
        {
            var index = _items.IndexOf(item);
            if (_collection != null && index >= 0)
            {
                _collection.PointerChangeOnItem(index, isDown);
            }
        }

        internal bool HoldsItem(GameObject item)
        {
            return _items.Contains(item);
        }

        private void OnItemInsert(int index)
        {
            var template = GetComponent<UIListItemTemplate>();
            if (template == null)
            {
                Debug.LogError(name + ": UIItemsSourceBinding requires UIListItemTemplate component");
                return;
            }
            // The item is passed to the template as a Context; an item of any other type arrives
            // there as null.
            var item = template.Instantiate(_collection.GetBaseItem(index) as Context, index);
            if (item == null)
            {
                return;
            }
            item.transform.SetParent(transform, false);
            // When inserting before an existing child, the new child takes that child's sibling
            // position and pushes it down. For example, inserting at 1 among A, B, C puts the new
            // object between A and B.
            if (index < _items.Count)
            {
                item.transform.SetSiblingIndex(_items[index].transform.GetSiblingIndex());
            }
            item.SetActive(true);
            _items.Insert(index, item);
            // Every item from index on has moved down by one, so each gets its new index and
            // selected state.
            UpdateItems(index);
        }

        private void OnItemRemove(int index)
        {
            Destroy(_items[index]);
            _items.RemoveAt(index);
            // The items after the removed one have moved up by one and are renumbered from the
            // same index.
            UpdateItems(index);
        }

        private void OnItemsClear()
        {
            foreach (var item in _items)
            {
                Destroy(item);
            }
            _items = new List<GameObject>();
        }

        private void OnCollectionSelectionChange()
        {
            // The selection can move to any item, so all items are refreshed.
            UpdateItems(0);
        }

        /// <summary>
        /// Gives the items from index on their position and selected state.
        /// </summary>
        private void UpdateItems(int from)
        {
            // An index past the end leaves the loop empty, as when the last item was removed.
            for (int i = from; i < _items.Count; i++)
            {
                var dataContext = _items[i].GetComponent<UIItemDataContext>();
                dataContext.SetIndex(i);
                dataContext.SetSelected(_collection != null && i == _collection.SelectedIndex);
            }
        }
    }
}
