using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Shared.Options.Base
{
    /// <summary>
    /// Base of named options that tell their listeners of each change.
    /// </summary>
    [Serializable]
    public abstract class BaseOptions : INotifyPropertyChanged, ICloneable
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the unique name of the options.
        /// </summary>
        public abstract String Name { get; }

        public abstract Object Clone();

        /// <summary>
        /// Restores default options; an override resets its fields, then calls this to tell listeners that every property changed.
        /// </summary>
        public virtual void RestoreDefaultOptions()
        {
            OnPropertyChanged(String.Empty);
        }

        /// <summary>
        /// Sets the field and tells listeners, when the value differs from the field's.
        /// </summary>
        protected void ChangeOption<T>(String name, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(name);
        }

        /// <summary>
        /// Sets the field as the other overload does, but a null value, where null is not allowed, sets the default instead.
        /// </summary>
        protected void ChangeOption<T>(String name, ref T field, T value, Boolean allowNull, T defaultValue)
        {
            ChangeOption(name, ref field, value == null && !allowNull ? defaultValue : value);
        }

        private void OnPropertyChanged(String name)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
