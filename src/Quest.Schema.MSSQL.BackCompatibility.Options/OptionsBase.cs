/*
 * Base for option classes that supplies change notification, cloning and typed equality, with each
 * derived class filling in Copy and Equals. Clone builds a fresh instance through the new()
 * constraint and then has it copy from this object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Quest.Shared;
using Quest.Shared.Serialization;

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
	[Serializable]
	public abstract class OptionsBase<TOptions> : INotifyPropertyChanged, IEquatable<TOptions> where TOptions : OptionsBase<TOptions>, new()
	{
		/// <summary>
		/// NonSerialized, so subscribers are not written out with the options.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler m_propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			// Lock-free add: it combines with the current delegate and retries whenever another
			// thread replaced the field between the read and CompareExchange; remove works the
			// same way.
			add
			{
				PropertyChangedEventHandler current = this.m_propertyChanged;
				PropertyChangedEventHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref this.m_propertyChanged, (PropertyChangedEventHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				PropertyChangedEventHandler current = this.m_propertyChanged;
				PropertyChangedEventHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref this.m_propertyChanged, (PropertyChangedEventHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != (object)previous);
			}
		}

		public TOptions Clone()
		{
			TOptions clone = new TOptions();
			clone.Copy(this as TOptions);
			return clone;
		}

		public abstract void Copy(TOptions source);

		public abstract bool Equals(TOptions other);

		protected void OnPropertyChanged(string name)
		{
			if (!object.ReferenceEquals(this.m_propertyChanged, null))
			{
				this.m_propertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
