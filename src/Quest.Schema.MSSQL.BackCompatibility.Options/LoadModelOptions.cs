namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Quest.Schema.MSSQL.Interfaces.Dependencies;
    using Quest.Shared.Serialization;

    /// <summary>
    /// LoadModelOptions implementation
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class LoadModelOptions :
        OptionsBase<LoadModelOptions>
    {
        /// <summary>
        /// LoadModelOptions Empty singleton object
        /// </summary>
        public static readonly LoadModelOptions Empty = new LoadModelOptions();


        /// <summary>
        /// Gets or sets the Load depend value
        /// </summary>
        public bool LoadDepends
        {
            // Like every setter in this class, this one raises OnPropertyChanged after storing the
            // value, even when the new value equals the old one.
            [DebuggerStepThrough]
            get { return m_loadDepends; }
            [DebuggerStepThrough]
            set
            {
                m_loadDepends = value;

                OnPropertyChanged("LoadDepends");
            }
        }


        /// <summary>
        /// Gets or sets the Load Depend Type value
        /// </summary>
        public DependLoadTypes LoadDependType
        {
            [DebuggerStepThrough]
            get { return m_loadDependType; }
            [DebuggerStepThrough]
            set
            {
                m_loadDependType = value;

                OnPropertyChanged("LoadDependType");
            }
        }


        /// <summary>
        /// Gets or sets the Ignore Permissions value
        /// </summary>
        public bool IgnorePermissions
        {
            [DebuggerStepThrough]
            get { return m_ignorePermissions; }
            [DebuggerStepThrough]
            set
            {
                m_ignorePermissions = value;

                OnPropertyChanged("IgnorePermissions");
            }
        }


        /// <summary>
        /// Gets or sets the Ignore Extended Properties value
        /// </summary>
        public bool IgnoreExtendedProperties
        {
            [DebuggerStepThrough]
            get { return m_ignoreExtendedProperties; }
            [DebuggerStepThrough]
            set
            {
                m_ignoreExtendedProperties = value;

                OnPropertyChanged("IgnoreExtendedProperties");
            }
        }


        /// <summary>
        /// Gets or sets the Ignore Statistics value
        /// </summary>
        public bool IgnoreStatistics
        {
            [DebuggerStepThrough]
            get { return m_ignoreStatistics; }
            [DebuggerStepThrough]
            set
            {
                m_ignoreStatistics = value;

                OnPropertyChanged("IgnoreStatistics");
            }
        }


        /// <summary>
        /// Gets or sets the Ignore Partitions value
        /// </summary>
        public bool IgnorePartitions
        {
            [DebuggerStepThrough]
            get { return m_ignorePartitions; }
            [DebuggerStepThrough]
            set
            {
                m_ignorePartitions = value;

                OnPropertyChanged("IgnorePartitions");
            }
        }


        /// <summary>
        /// Gets or sets the Store model in memory.
        /// </summary>
        public bool StoreInMemory
        {
            [DebuggerStepThrough]
            get { return m_storeInMemory; }
            [DebuggerStepThrough]
            set
            {
                m_storeInMemory = value;

                OnPropertyChanged("StoreInMemory");
            }
        }


        /// <summary>
        /// Gets or sets the indicator of should get empty ReferencedColumns for a ForeignKeyColumn
        /// </summary>
        public bool EmptyForeignKeyReferencedColumns
        {
            [DebuggerStepThrough]
            get { return m_emptyForeignKeyReferencedColumns; }
            [DebuggerStepThrough]
            set
            {
                m_emptyForeignKeyReferencedColumns = value;

                OnPropertyChanged("EmptyForeignKeyReferencedColumns");
            }
        }


        /// <summary>
        /// Copies options from the source options to this object
        /// </summary>
        /// <param name="source">Source options</param>
        public override void Copy(LoadModelOptions source)
        {
            // Copy requires a non-null source and rejects null before touching any field.
            if (ReferenceEquals(source, null))
            {
                throw new ArgumentNullException("source");
            }

            // Fields are assigned directly, so Copy raises no OnPropertyChanged events. Copy,
            // Equals and the formatter each list all eight fields, so a new field must be added to
            // all three.
            m_loadDepends = source.m_loadDepends;
            m_loadDependType = source.m_loadDependType;
            m_ignorePermissions = source.m_ignorePermissions;
            m_ignoreStatistics = source.m_ignoreStatistics;
            m_ignoreExtendedProperties = source.m_ignoreExtendedProperties;
            m_ignorePartitions = source.m_ignorePartitions;
            m_storeInMemory = source.m_storeInMemory;
            m_emptyForeignKeyReferencedColumns = source.m_emptyForeignKeyReferencedColumns;
        }


        /// <summary>
        /// Indicates whether the current Options is equal to another Options.
        /// </summary>
        /// <param name="other">A Options to compare with this Options.</param>
        /// <returns>
        /// Returns true if the current Options is equal to the other parameter; otherwise, false.
        /// </returns>
        public override bool Equals(LoadModelOptions other)
        {
            // A null other is never equal, and the same instance is always equal without comparing
            // fields.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return m_loadDepends == other.m_loadDepends
                   && m_loadDependType == other.m_loadDependType
                   && m_ignorePermissions == other.m_ignorePermissions
                   && m_ignoreStatistics == other.m_ignoreStatistics
                   && m_ignoreExtendedProperties == other.m_ignoreExtendedProperties
                   && m_ignorePartitions == other.m_ignorePartitions
                   && m_storeInMemory == other.m_storeInMemory
                   && m_emptyForeignKeyReferencedColumns == other.m_emptyForeignKeyReferencedColumns;
        }


        /// <summary>
        /// Load Model Depend property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_loadDepends = true;


        /// <summary>
        /// A new instance loads dependencies of every type by default. All Ignore flags,
        /// StoreInMemory and EmptyForeignKeyReferencedColumns start false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DependLoadTypes m_loadDependType = DependLoadTypes.All;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_ignorePermissions;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_ignoreExtendedProperties;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_ignoreStatistics;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_ignorePartitions;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_storeInMemory;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_emptyForeignKeyReferencedColumns;


        /// <summary>
        /// Serialization formatter for <see cref="LoadModelOptions"/>.
        /// </summary>
        public sealed class Formatter :
            CompatibilityClassFormatter<LoadModelOptions>
        {
            /// <summary>
            /// The enum formatter is looked up once per Formatter instance and reused for every
            /// serialize and deserialize call.
            /// </summary>
            private readonly Formatter<DependLoadTypes> m_loadDependTypeFormatter = Formatters.GetFormatter<DependLoadTypes>();

            /// <summary>
            /// Serializes the value using the compatibility;
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <param name="writer">The writer used to write serialized value.</param>
            protected override void ProtectedSerializeTo(LoadModelOptions value, BinaryWriter writer)
            {
                // The write order must match the read order in ProtectedDeserializeFrom exactly.
                // Statistics is written before extended properties, unlike the field declaration
                // order, and moving either side alone would swap the two flags.
                writer.Write(value.m_loadDepends);
                m_loadDependTypeFormatter.SerializeTo(value.m_loadDependType, writer);
                writer.Write(value.m_ignorePermissions);
                writer.Write(value.m_ignoreStatistics);
                writer.Write(value.m_ignoreExtendedProperties);
                writer.Write(value.m_ignorePartitions);
                writer.Write(value.m_storeInMemory);
                writer.Write(value.m_emptyForeignKeyReferencedColumns);
            }

            /// <summary>
            /// Deserializes the value using the compatibility;
            /// </summary>
            /// <param name="compatibility">Compatibility for serialized value</param>
            /// <param name="reader">The reader used to read the serialized stream</param>
            /// <returns>The deserialized value</returns>
            protected override LoadModelOptions
                ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
            {
                // The instance starts from the field initializers, so any value not present in an
                // older stream keeps its default.
                LoadModelOptions options = new LoadModelOptions();

                options.m_loadDepends = reader.ReadBoolean();
                options.m_loadDependType = m_loadDependTypeFormatter.DeserializeFrom(reader);
                options.m_ignorePermissions = reader.ReadBoolean();
                options.m_ignoreStatistics = reader.ReadBoolean();
                options.m_ignoreExtendedProperties = reader.ReadBoolean();
                options.m_ignorePartitions = reader.ReadBoolean();
                options.m_storeInMemory = reader.ReadBoolean();

                // Only streams of version 2 or later carry the final boolean. A version 1 stream
                // ends after StoreInMemory, and EmptyForeignKeyReferencedColumns stays false.
                if (compatibility > 1)
                {
                    options.m_emptyForeignKeyReferencedColumns = reader.ReadBoolean();
                }

                return options;
            }

            /// <summary>
            /// Gets the current compatibility version of the serialized value.
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <returns>The compatibility</returns>
            protected override short GetCompatibilityVersion(LoadModelOptions value)
            {
                // This must match the newest layout written by ProtectedSerializeTo. A field
                // appended later needs this number raised and its read gated on the new number.
                return 2;
            }
        }
    }
}
