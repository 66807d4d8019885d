using System.ComponentModel;

namespace Rentevia.UI.SecToolkit
{
    /// <summary>
    /// A property change with the new and the old value.
    /// </summary>
    public class SecPropertyChangedEventArgs<T> : PropertyChangedEventArgs
    {
        public SecPropertyChangedEventArgs(string propertyName, T newValue, T oldValue) : base(propertyName)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }

        public T NewValue { get; }

        public T OldValue { get; }
    }
}
