/*
 * Callback signatures for selection, variable context and property change notices, and for pointer
 * state on an item.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
    public delegate void SelectionChangeDelegate();
    public delegate void PointerChangeOnItemDelegate(int position, bool isDown);
    public delegate void VariableContextChangeDelegate();
    public delegate void NotifyPropertyChanged();
}
