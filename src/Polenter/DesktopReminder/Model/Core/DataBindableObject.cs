/*
 * Base class that gives derived objects change notification through INotifyPropertyChanged. A
 * derived property setter passes its backing field by ref to SetPropertyValue, which compares the
 * old and new values, writes the field and raises PropertyChanged only when the value differs. It
 * returns true in that case and false otherwise. There are typed overloads for string, bool, int,
 * DateTime and TimeSpan, plus their nullable forms, and a generic fallback that uses Equals. Every
 * overload raises its event through the virtual InvokePropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Polenter.DesktopReminder.Model.Core
{
    /// <summary>
    /// Objekt das ein DataBinding unterstützt
    /// </summary>
    internal abstract class DataBindableObject : INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        /// <summary>
        ///   Tritt auf wenn der Wert der Eigenschaft sich ändert. Objekt kann ein DataBinding unterstütz.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected
        /// <summary>
        /// String == compares by value and ordinally, so null to null raises nothing, while null to
        /// "" counts as a change and raises the event.
        /// </summary>
        protected bool SetPropertyValue(string propertyName, ref string oldValue, string newValue)
        {
            if (oldValue == newValue) return false;
            oldValue = newValue;
            // The field is written before the event fires, so handlers that read the property
            // already see the new value.
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        protected bool SetPropertyValue(string propertyName, ref bool oldValue, bool newValue)
        {
            if (oldValue == newValue) return false;
            oldValue = newValue;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        /// <summary>
        /// Both null means no change, null on one side only means a change, and two values are
        /// compared directly; the assignment below stores null or the value exactly as given.
        /// </summary>
        protected bool SetPropertyValue(string propertyName, ref bool? oldValue, bool? newValue)
        {
            if ((oldValue == null) && (newValue == null)) return false;
            if ((oldValue != null) && (newValue != null) && (oldValue.Value == newValue.Value)) return false;
            if (newValue != null) oldValue = newValue.Value;
            else oldValue = null;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        /// <summary>
        /// Example: with a field of 5, passing 5 returns false and raises no event; passing 7 sets
        /// the field to 7, raises the event and returns true.
        /// </summary>
        protected bool SetPropertyValue(string propertyName, ref int oldValue, int newValue)
        {
            if (oldValue != newValue)
            {
                oldValue = newValue;
                InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
                return true;
            }
            return false;
        }
        protected bool SetPropertyValue(string propertyName, ref int? oldValue, int? newValue)
        {
            if ((oldValue == null) && (newValue == null)) return false;
            if ((oldValue != null) && (newValue != null) && (oldValue.Value == newValue.Value)) return false;
            if (newValue != null) oldValue = newValue.Value;
            else oldValue = null;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        protected bool SetPropertyValue(string propertyName, ref System.DateTime oldValue, System.DateTime newValue)
        {
            // DateTime equality compares ticks only and ignores Kind, so a UTC and a Local value
            // with the same ticks count as unchanged.
            if (oldValue == newValue) return false;
            oldValue = newValue;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        protected bool SetPropertyValue(string propertyName, ref System.DateTime? oldValue, System.DateTime? newValue)
        {
            if ((oldValue == null) && (newValue == null)) return false;
            if ((oldValue != null) && (newValue != null) && (oldValue.Value == newValue.Value)) return false;
            if (newValue != null) oldValue = newValue.Value;
            else oldValue = null;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        protected bool SetPropertyValue(string propertyName, ref System.TimeSpan oldValue, System.TimeSpan newValue)
        {
            if (oldValue == newValue) return false;
            oldValue = newValue;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        protected bool SetPropertyValue(string propertyName, ref System.TimeSpan? oldValue, System.TimeSpan? newValue)
        {
            if ((oldValue == null) && (newValue == null)) return false;
            if ((oldValue != null) && (newValue != null) && (oldValue.Value == newValue.Value)) return false;
            if (newValue != null) oldValue = newValue.Value;
            else oldValue = null;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        /// <summary>
        /// For a value-type T the null checks are always false, so only Equals decides. Reference
        /// types without an Equals override are compared by reference.
        /// </summary>
        protected bool SetPropertyValue<T>(string propertyName, ref T oldValue, T newValue)
        {
            if ((oldValue == null) && (newValue == null)) return false;
            // A non-null old value against a null new value reaches Equals(null), and the event
            // fires when that returns false.
            if ((oldValue != null) && oldValue.Equals(newValue)) return false;
            oldValue = newValue;
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        #endregion

        #region Public

        /// <summary>
        /// The delegate is copied into a local variable first, so a handler that unsubscribes
        /// between the null check and the call cannot cause a null reference. Overriding this
        /// method affects every notification.
        /// </summary>
        public virtual void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            var changed = PropertyChanged;
            if (changed != null) changed(this, e);
        }
        /// <summary>
        /// Raises the event for a given name without changing any field.
        /// </summary>
        public void InvokePropertyChanged(string propertyName)
        {
            InvokePropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
