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
		[NonSerialized]
		private PropertyChangedEventHandler m_propertyChanged;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler propertyChangedEventHandler = this.m_propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler1;
				do
				{
					propertyChangedEventHandler1 = propertyChangedEventHandler;
					PropertyChangedEventHandler propertyChangedEventHandler2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler1, value);
					propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.m_propertyChanged, propertyChangedEventHandler2, propertyChangedEventHandler1);
				}
				while ((object)propertyChangedEventHandler != (object)propertyChangedEventHandler1);
			}
			remove
			{
				PropertyChangedEventHandler propertyChangedEventHandler = this.m_propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler1;
				do
				{
					propertyChangedEventHandler1 = propertyChangedEventHandler;
					PropertyChangedEventHandler propertyChangedEventHandler2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler1, value);
					propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.m_propertyChanged, propertyChangedEventHandler2, propertyChangedEventHandler1);
				}
				while ((object)propertyChangedEventHandler != (object)propertyChangedEventHandler1);
			}
		}

		public TOptions Clone()
		{
			TOptions tOption = Activator.CreateInstance<TOptions>();
			tOption.Copy(this as TOptions);
			return tOption;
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
