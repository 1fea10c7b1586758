using System;
using System.Collections.Generic;

namespace UiData
{
    /// <summary>
    /// A bindable value. Bindings subscribe to OnChange; the untyped accessors let a binding that
    /// does not know the value type (text) read and write it.
    /// </summary>
    public abstract class Property
    {
        public event NotifyPropertyChanged OnChange;

        internal abstract Type ValueType { get; }

        internal abstract object GetRawValue();

        internal abstract void SetRawValue(object value);

        protected void RaiseChange()
        {
            if (OnChange != null)
            {
                OnChange();
            }
        }
    }

    public class Property<T> : Property
    {
        private T _value;

        /// <summary>
        /// With this set, every SetValue notifies, even when the value is equal to the held one, so
        /// a view that moved on its own is put back by a repeated set.
        /// </summary>
        private readonly bool _notifyOnEverySet;

        public Property()
        {
        }

        public Property(bool notifyOnEverySet)
        {
            _notifyOnEverySet = notifyOnEverySet;
        }

        public Property(T value)
        {
            _value = value;
        }

        internal override Type ValueType
        {
            get { return typeof(T); }
        }

        public T GetValue()
        {
            return _value;
        }

        /// <summary>
        /// Stores the value and raises OnChange when it differs from the held one.
        /// </summary>
        public void SetValue(T value)
        {
            var changed = !EqualityComparer<T>.Default.Equals(_value, value);
            _value = value;
            if (changed || _notifyOnEverySet)
            {
                RaiseChange();
            }
        }

        internal override object GetRawValue()
        {
            return _value;
        }

        internal override void SetRawValue(object value)
        {
            SetValue((T)value);
        }
    }
}
