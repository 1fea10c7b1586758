namespace UiData
{
    /// <summary>
    /// Holds a nested context that can be swapped. A path segment Name reaches it through the
    /// context's NameEzVariableContext member, and bindings going through it are bound again when
    /// the held context changes.
    /// </summary>
    public abstract class VariableContext
    {
        public event VariableContextChangeDelegate OnChange;

        internal abstract object BaseValue { get; }

        protected void RaiseChange()
        {
            if (OnChange != null)
            {
                OnChange();
            }
        }
    }

    public class VariableContext<T> : VariableContext
    {
        private T _value;

        public VariableContext()
        {
        }

        public VariableContext(T value)
        {
            _value = value;
        }

        /// <summary>
        /// Setting another context raises OnChange; setting the held one again does nothing.
        /// </summary>
        public T Value
        {
            get { return _value; }
            set
            {
                if (ReferenceEquals(_value, value))
                {
                    return;
                }
                _value = value;
                RaiseChange();
            }
        }

        internal override object BaseValue
        {
            get { return _value; }
        }
    }
}
