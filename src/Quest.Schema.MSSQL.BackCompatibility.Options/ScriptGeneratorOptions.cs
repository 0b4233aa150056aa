/*
 * Holds the settings for generating SQL scripts: automatic delimiters, action headers, printing of
 * defaults, a comment style and the batch delimiter text. It follows the OptionsBase pattern of
 * Copy and typed Equals, and adds object-level Equals and GetHashCode. Its private Formatter
 * writes the fields in a byte-versioned layout, in which version 2 appended the delimiter string.
 */
using Quest.Shared;
using Quest.Shared.Serialization;
using System;
using System.Diagnostics;
using System.IO;

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
	[Serializable]
	[SerializableFormatter(typeof(ScriptGeneratorOptions.Formatter))]
	public sealed class ScriptGeneratorOptions : OptionsBase<ScriptGeneratorOptions>
	{
		/// <summary>
		/// Serves both as the field default and as the substitute for a null or empty Delimiter
		/// assignment.
		/// </summary>
		public const string DefaultDelimiter = "GO";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_printDefaults;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_autoDelimiters = true;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_generateActionHeaders;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ScriptGeneratorOptions.CommentPrintTypes m_commentPrintType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_delimiter = DefaultDelimiter;

		public bool AutoDelimiters
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_autoDelimiters;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_autoDelimiters = value;
				this.OnPropertyChanged("AutoDelimiters");
			}
		}

		public ScriptGeneratorOptions.CommentPrintTypes CommentPrintType
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_commentPrintType;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_commentPrintType = value;
				this.OnPropertyChanged("CommentPrintType");
			}
		}

		public string Delimiter
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_delimiter;
			}
			[DebuggerStepThrough]
			set
			{
				// Null or empty becomes DefaultDelimiter; for example, assigning "" and then
				// reading returns "GO".
				this.m_delimiter = (string.IsNullOrEmpty(value) ? DefaultDelimiter : value);
			}
		}

		public bool GenerateActionHeaders
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_generateActionHeaders;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_generateActionHeaders = value;
				this.OnPropertyChanged("GenerateActionHeaders");
			}
		}

		public bool PrintDefaults
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_printDefaults;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_printDefaults = value;
				this.OnPropertyChanged("PrintDefaults");
			}
		}

		/// <summary>
		/// Copies the fields directly, so no PropertyChanged is raised.
		/// </summary>
		public override void Copy(ScriptGeneratorOptions source)
		{
			this.m_printDefaults = source.m_printDefaults;
			this.m_autoDelimiters = source.m_autoDelimiters;
			this.m_generateActionHeaders = source.m_generateActionHeaders;
			this.m_commentPrintType = source.m_commentPrintType;
			this.m_delimiter = source.m_delimiter;
		}

		public override bool Equals(ScriptGeneratorOptions other)
		{
			if (object.ReferenceEquals(null, other))
			{
				return false;
			}
			if (object.ReferenceEquals(this, other))
			{
				return true;
			}
			return (other.m_printDefaults.Equals(this.m_printDefaults) && other.m_autoDelimiters.Equals(this.m_autoDelimiters) && other.m_generateActionHeaders.Equals(this.m_generateActionHeaders) && other.m_commentPrintType == this.m_commentPrintType && string.Equals(other.m_delimiter, this.m_delimiter));
		}

		/// <summary>
		/// Matches only an exact ScriptGeneratorOptions runtime type, then defers to the typed
		/// overload.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(null, obj))
			{
				return false;
			}
			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != typeof(ScriptGeneratorOptions))
			{
				return false;
			}
			return this.Equals((ScriptGeneratorOptions)obj);
		}

		/// <summary>
		/// Uses two of the five fields that Equals compares, so equal objects still get equal
		/// hashes. Example: with both flags true, 1 * 397 ^ 1 = 396, because * binds tighter than
		/// ^.
		/// </summary>
		public override int GetHashCode()
		{
			return (this.m_printDefaults.GetHashCode() * 397 ^ this.m_autoDelimiters.GetHashCode());
		}

		/// <summary>
		/// Backed by byte; the nested Formatter writes it through the shared formatter obtained
		/// from Formatters.GetFormatter.
		/// </summary>
		public enum CommentPrintTypes : byte
		{
			Automatic,
			ForcedSingleLine,
			ForcedMultiLine
		}

		private sealed class Formatter : CompatibilityByteClassFormatter<ScriptGeneratorOptions>
		{
			private readonly Formatter<ScriptGeneratorOptions.CommentPrintTypes> m_commentPrintTypeFormatter = Formatters.GetFormatter<ScriptGeneratorOptions.CommentPrintTypes>();

			public Formatter()
			{
			}

			/// <summary>
			/// Reads in serialization order, which differs from the field order: auto delimiters,
			/// action headers, print defaults, then the comment type. A compatibility 1 stream has
			/// no delimiter string, so Delimiter keeps "GO".
			/// </summary>
			protected override ScriptGeneratorOptions ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				ScriptGeneratorOptions options = new ScriptGeneratorOptions()
				{
					m_autoDelimiters = reader.ReadBoolean(),
					m_generateActionHeaders = reader.ReadBoolean(),
					m_printDefaults = reader.ReadBoolean(),
					m_commentPrintType = this.m_commentPrintTypeFormatter.DeserializeFrom(reader)
				};
				if (compatibility >= 2)
				{
					options.m_delimiter = reader.ReadString();
				}
				return options;
			}

			protected override byte GetCompatibilityVersion(ScriptGeneratorOptions value)
			{
				return 2;
			}

			protected override void ProtectedSerializeTo(ScriptGeneratorOptions value, BinaryWriter writer)
			{
				writer.Write(value.m_autoDelimiters);
				writer.Write(value.m_generateActionHeaders);
				writer.Write(value.m_printDefaults);
				this.m_commentPrintTypeFormatter.SerializeTo(value.m_commentPrintType, writer);
				// BinaryWriter writes the string with a length prefix; this is the part read back
				// only at compatibility 2 or higher.
				writer.Write(value.m_delimiter);
			}
		}
	}
}
