/*
 * Holds the boolean switches that tell a SQL Server schema comparison which differences to ignore;
 * most setters also raise PropertyChanged through OptionsBase. Copy and Equals work directly on
 * all thirteen backing fields, bypassing the properties. The nested Formatter writes the fields as
 * a fixed run of booleans and reports compatibility version 2. When it reads an older stream, it
 * takes the first eleven flags from the stream and leaves the last two at their initializer
 * defaults. For that reason the read order and the write order must stay identical.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Quest.Schema.MSSQL.BackCompatibility;
using Quest.Shared;
using Quest.Shared.Serialization;

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
	/// <summary>
	/// The SerializableFormatter attribute registers the nested Formatter for this type, and
	/// OptionsBase&lt;CompareOptions&gt; supplies Clone and the change event.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(CompareOptions.Formatter))]
	public class CompareOptions : OptionsBase<CompareOptions>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreFillFactor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreCollation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreColumnOrder;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreIdentitySeedIncrement;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreAnsiNullsAndQuotedId;

		/// <summary>
		/// Defaults to true, so a new instance ignores system constraint names until told
		/// otherwise; deserialization through the Formatter always overwrites it from the stream.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreSystemConstraintNames = true;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignorePermissions;

		/// <summary>
		/// Fields from here down carry OptionalField, so standard .NET serialization does not fail
		/// when a payload lacks them.
		/// </summary>
		[OptionalField]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreExtendedProperties;

		[OptionalField]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreStatistics;

		[OptionalField]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignorePartitions;

		/// <summary>
		/// Also true by default; a stream below compatibility 2 holds no value for it, so the
		/// Formatter leaves this default in place.
		/// </summary>
		[OptionalField]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreUserSecurityMapping = true;

		[OptionalField]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreCommentsAndWhitespaces;

		/// <summary>
		/// Last flag in the serialized layout; it is read only at compatibility 2 or higher and
		/// otherwise stays false.
		/// </summary>
		[OptionalField]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_ignoreDataspaces;

		/// <summary>
		/// The setter stores the value first and then notifies with the property name as a string
		/// literal, so renaming the property means changing that literal as well.
		/// </summary>
		public bool IgnoreAnsiNullsAndQuotedId
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreAnsiNullsAndQuotedId;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreAnsiNullsAndQuotedId = value;
				base.OnPropertyChanged("IgnoreAnsiNullsAndQuotedId");
			}
		}

		public bool IgnoreCollation
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreCollation;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreCollation = value;
				base.OnPropertyChanged("IgnoreCollation");
			}
		}

		public bool IgnoreColumnOrder
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreColumnOrder;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreColumnOrder = value;
				base.OnPropertyChanged("IgnoreColumnOrder");
			}
		}

		public bool IgnoreCommentsAndWhitespaces
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreCommentsAndWhitespaces;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreCommentsAndWhitespaces = value;
				base.OnPropertyChanged("IgnoreCommentsAndWhitespaces");
			}
		}

		public bool IgnoreDataspaces
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreDataspaces;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreDataspaces = value;
			}
		}

		public bool IgnoreExtendedProperties
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreExtendedProperties;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreExtendedProperties = value;
				base.OnPropertyChanged("IgnoreExtendedProperties");
			}
		}

		public bool IgnoreFillFactor
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreFillFactor;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreFillFactor = value;
				base.OnPropertyChanged("IgnoreFillFactor");
			}
		}

		public bool IgnoreIdentitySeedIncrement
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreIdentitySeedIncrement;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreIdentitySeedIncrement = value;
				base.OnPropertyChanged("IgnoreIdentitySeedIncrement");
			}
		}

		public bool IgnorePartitions
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignorePartitions;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignorePartitions = value;
				base.OnPropertyChanged("IgnorePartitions");
			}
		}

		public bool IgnorePermissions
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignorePermissions;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignorePermissions = value;
				base.OnPropertyChanged("IgnorePermissions");
			}
		}

		public bool IgnoreStatistics
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreStatistics;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreStatistics = value;
				base.OnPropertyChanged("IgnoreStatistics");
			}
		}

		public bool IgnoreSystemConstraintNames
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreSystemConstraintNames;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreSystemConstraintNames = value;
				base.OnPropertyChanged("IgnoreSystemConstraintNames");
			}
		}

		public bool IgnoreUserSecurityMapping
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_ignoreUserSecurityMapping;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ignoreUserSecurityMapping = value;
				base.OnPropertyChanged("IgnoreUserSecurityMapping");
			}
		}

		/// <summary>
		/// Leaves every field at its initializer value: IgnoreSystemConstraintNames and
		/// IgnoreUserSecurityMapping true, the other eleven false.
		/// </summary>
		public CompareOptions()
		{
		}

		/// <summary>
		/// Assigns the fields directly rather than through the properties, so copying raises no
		/// PropertyChanged; a null source throws before any field changes.
		/// </summary>
		public override void Copy(CompareOptions source)
		{
			if (object.ReferenceEquals(source, null))
			{
				throw new ArgumentNullException("source");
			}
			this.m_ignoreFillFactor = source.m_ignoreFillFactor;
			this.m_ignoreCollation = source.m_ignoreCollation;
			this.m_ignoreColumnOrder = source.m_ignoreColumnOrder;
			this.m_ignoreIdentitySeedIncrement = source.m_ignoreIdentitySeedIncrement;
			this.m_ignoreAnsiNullsAndQuotedId = source.m_ignoreAnsiNullsAndQuotedId;
			this.m_ignoreSystemConstraintNames = source.m_ignoreSystemConstraintNames;
			this.m_ignoreCommentsAndWhitespaces = source.m_ignoreCommentsAndWhitespaces;
			this.m_ignorePermissions = source.m_ignorePermissions;
			this.m_ignoreStatistics = source.m_ignoreStatistics;
			this.m_ignoreExtendedProperties = source.m_ignoreExtendedProperties;
			this.m_ignorePartitions = source.m_ignorePartitions;
			this.m_ignoreUserSecurityMapping = source.m_ignoreUserSecurityMapping;
			this.m_ignoreDataspaces = source.m_ignoreDataspaces;
		}

		/// <summary>
		/// Null is never equal and the same reference always is; otherwise every one of the
		/// thirteen flags must match.
		/// </summary>
		public override bool Equals(CompareOptions other)
		{
			if (object.ReferenceEquals(other, null))
			{
				return false;
			}
			if (object.ReferenceEquals(other, this))
			{
				return true;
			}
			return this.m_ignoreFillFactor == other.m_ignoreFillFactor && this.m_ignoreCollation == other.m_ignoreCollation && this.m_ignoreColumnOrder == other.m_ignoreColumnOrder && this.m_ignoreIdentitySeedIncrement == other.m_ignoreIdentitySeedIncrement && this.m_ignoreAnsiNullsAndQuotedId == other.m_ignoreAnsiNullsAndQuotedId && this.m_ignoreSystemConstraintNames == other.m_ignoreSystemConstraintNames && this.m_ignorePermissions == other.m_ignorePermissions && this.m_ignoreCommentsAndWhitespaces == other.m_ignoreCommentsAndWhitespaces && this.m_ignoreStatistics == other.m_ignoreStatistics && this.m_ignoreExtendedProperties == other.m_ignoreExtendedProperties && this.m_ignorePartitions == other.m_ignorePartitions && this.m_ignoreUserSecurityMapping == other.m_ignoreUserSecurityMapping && this.m_ignoreDataspaces == other.m_ignoreDataspaces;
		}

		/// <summary>
		/// The compatibility number handed to ProtectedDeserializeFrom decides how many flags are
		/// read back.
		/// </summary>
		public sealed class Formatter : CompatibilityClassFormatter<CompareOptions>
		{
			public Formatter()
			{
			}

			/// <summary>
			/// The object initializer runs after the constructor, so each value read here replaces
			/// its default. The read order follows ProtectedSerializeTo, not the field
			/// declarations: permissions comes before comments and whitespaces.
			/// </summary>
			protected override CompareOptions ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
			{
				CompareOptions options = new CompareOptions()
				{
					m_ignoreFillFactor = reader.ReadBoolean(),
					m_ignoreCollation = reader.ReadBoolean(),
					m_ignoreColumnOrder = reader.ReadBoolean(),
					m_ignoreIdentitySeedIncrement = reader.ReadBoolean(),
					m_ignoreAnsiNullsAndQuotedId = reader.ReadBoolean(),
					m_ignoreSystemConstraintNames = reader.ReadBoolean(),
					m_ignorePermissions = reader.ReadBoolean(),
					m_ignoreCommentsAndWhitespaces = reader.ReadBoolean(),
					m_ignoreStatistics = reader.ReadBoolean(),
					m_ignoreExtendedProperties = reader.ReadBoolean(),
					m_ignorePartitions = reader.ReadBoolean()
				};
				// Version 2 appended two flags. A compatibility 1 stream ends after
				// IgnorePartitions, so IgnoreUserSecurityMapping stays true and IgnoreDataspaces
				// stays false; at 2 both are read.
				if (compatibility >= 2)
				{
					options.m_ignoreUserSecurityMapping = reader.ReadBoolean();
					options.m_ignoreDataspaces = reader.ReadBoolean();
				}
				return options;
			}

			/// <summary>
			/// Every value is written in the version 2 layout, whatever its contents.
			/// </summary>
			protected override short GetCompatibilityVersion(CompareOptions value)
			{
				return 2;
			}

			/// <summary>
			/// Each Write(bool) emits one byte, giving a thirteen-byte body. A new flag has to go
			/// at the end behind a higher compatibility number and a matching guarded read, or
			/// older streams would be read out of step.
			/// </summary>
			protected override void ProtectedSerializeTo(CompareOptions value, BinaryWriter writer)
			{
				writer.Write(value.m_ignoreFillFactor);
				writer.Write(value.m_ignoreCollation);
				writer.Write(value.m_ignoreColumnOrder);
				writer.Write(value.m_ignoreIdentitySeedIncrement);
				writer.Write(value.m_ignoreAnsiNullsAndQuotedId);
				writer.Write(value.m_ignoreSystemConstraintNames);
				writer.Write(value.m_ignorePermissions);
				writer.Write(value.m_ignoreCommentsAndWhitespaces);
				writer.Write(value.m_ignoreStatistics);
				writer.Write(value.m_ignoreExtendedProperties);
				writer.Write(value.m_ignorePartitions);
				writer.Write(value.m_ignoreUserSecurityMapping);
				writer.Write(value.m_ignoreDataspaces);
			}
		}
	}
}
