namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Quest.Shared.Serialization;

    /// <summary>
    /// SyncRuntimeOptions implementation
    /// </summary>
    [Serializable]
    [SerializableFormatter( typeof( Formatter ) )]
    public sealed class SyncRuntimeOptions :
        OptionsBase<SyncRuntimeOptions>
    {


        /// <summary>
        /// Default constructor.
        /// </summary>
        public SyncRuntimeOptions()
        {
            // A new instance prints the script header and adds session options unless they are
            // switched off. The product name starts as an empty string, not null.
            m_printScriptHeader = true;
            m_addSetSessionOptions = true;
            m_scriptHeaderProductName = string.Empty;
        }


        
        private SyncRuntimeOptions( SyncRuntimeOptions original )
        {
            Copy( original );
        }


        /// <summary>
        /// Gets or sets the Print Script Header value
        /// </summary>
        public bool PrintScriptHeader
        {
            [DebuggerStepThrough] get { return m_printScriptHeader; }
            set
            {
                m_printScriptHeader = value;

                OnPropertyChanged( "PrintScriptHeader" );
            }
        }


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_printScriptHeader;


        /// <summary>
        /// Gets or sets the script header product name
        /// </summary>
        public string ScriptHeaderProductName
        {
            [DebuggerStepThrough] get { return m_scriptHeaderProductName; }
            set
            {
                // Null is stored as an empty string. This keeps the field non-null for
                // BinaryWriter.Write(string) in the formatter, which throws on null.
                m_scriptHeaderProductName = value ?? string.Empty;

                OnPropertyChanged( "ScriptHeaderProductName" );
            }
        }


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string m_scriptHeaderProductName;


        /// <summary>
        /// Gets or sets the indicator of should add "SET TRANSACTION ISOLATION LEVEL MODE" statement to script.
        /// </summary>
        public bool AddSetSessionOptions
        {
            [DebuggerStepThrough] get { return m_addSetSessionOptions; }
            set
            {
                m_addSetSessionOptions = value;

                OnPropertyChanged( "AddSetSessionOptions" );
            }
        }


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_addSetSessionOptions;


        /// <summary>
        /// Copies options from the source options.
        /// </summary>
        /// <param name="source">A source object copied from.</param>
        public override void Copy(SyncRuntimeOptions source)
        {
            // Fields are assigned directly, so Copy raises no OnPropertyChanged events.
            m_printScriptHeader = source.m_printScriptHeader;
            m_scriptHeaderProductName = source.m_scriptHeaderProductName;
            m_addSetSessionOptions = source.m_addSetSessionOptions;
        }
        
        
        /// <summary>
        /// Indicates whether the current Options is equal to another Options.
        /// </summary>
        /// <param name="other">A Options to compare with this Options.</param>
        /// <returns>
        /// Returns true if the current Options is equal to the other parameter; otherwise, false.
        /// </returns>
        public override bool Equals(SyncRuntimeOptions other)
        {
            // The string fields are compared by value with ordinal equality.
            return this.m_printScriptHeader == other.m_printScriptHeader &&
                   this.m_scriptHeaderProductName == other.m_scriptHeaderProductName &&
                   this.m_addSetSessionOptions == other.m_addSetSessionOptions;
        }

        /// <summary>
        /// Serialization formatter for <see cref="SyncRuntimeOptions"/>.
        /// </summary>
        public sealed class Formatter :
            CompatibilityClassFormatter<SyncRuntimeOptions>
        {
            /// <summary>
            /// Serializes the value using the compatibility;
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <param name="writer">The writer used to write serialized value.</param>
            protected override void ProtectedSerializeTo(SyncRuntimeOptions value, BinaryWriter writer)
            {
                // The current layout is version 3: a boolean, a length-prefixed string, then a
                // boolean. The read side must consume the fields in this same order.
                writer.Write(value.m_printScriptHeader);

                writer.Write(value.m_scriptHeaderProductName);
                writer.Write(value.m_addSetSessionOptions);
            }

            /// <summary>
            /// Deserializes the value using the compatibility;
            /// </summary>
            /// <param name="compatibility">Compatibility for serialized value</param>
            /// <param name="reader">The reader used to read the serialized stream</param>
            /// <returns>The deserialized value</returns>
            protected override SyncRuntimeOptions
                ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
            {
                SyncRuntimeOptions options = new SyncRuntimeOptions();

                // Streams of version 2 or lower begin with an extra boolean that is read and
                // discarded, and the current writer no longer emits it. For example, a version 1
                // stream holds only that boolean, so all three options keep their constructor
                // defaults.
                if (compatibility <= 2)
                {
                    reader.ReadBoolean();
                }

                if (compatibility >= 2)
                {
                    options.m_printScriptHeader = reader.ReadBoolean();

                    options.m_scriptHeaderProductName = reader.ReadString();
                }

                // Only version 3 streams carry this flag. Older streams leave it at the
                // constructor default of true.
                if (compatibility >= 3)
                {
                    options.m_addSetSessionOptions = reader.ReadBoolean();
                }

                return options;
            }

            /// <summary>
            /// Gets the current compatibility version of the serialized value.
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <returns>The compatibility</returns>
            protected override short GetCompatibilityVersion(SyncRuntimeOptions value)
            {
                // This must match the layout written by ProtectedSerializeTo. Raising it changes
                // which branches ProtectedDeserializeFrom takes for newly written data.
                return 3;
            }
        }
    }
}
