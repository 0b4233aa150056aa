using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Options.Base;
using Quest.Shared.Serialization;

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    /// <summary>
    /// DefaultSnapshotOptions implementation.
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class DefaultSnapshotOptions :
        BaseOptions
    {
        /// <summary>
        /// Represents options name.
        /// </summary>
        public const string OptionsName = "DefaultSnapshotOptions";


        /// <summary>
        /// Represents default snapshot options.
        /// </summary>
        public static class Defaults
        {
            /// <summary>
            /// Represents a default DatabaseCompatibility value.
            /// </summary>
            public const Int32 DatabaseCompatibility = 90;


            /// <summary>
            /// Represents a default ServerVersion value.
            /// </summary>
			public static readonly Version ServerVersion = new Version("9.0");


            /// <summary>
            /// Represents a default ServerCollation value.
            /// </summary>
            public const String ServerCollation = "SQL_Latin1_General_CP1_CI_AS";


            /// <summary>
            /// Represents a default DatabaseCollation value.
            /// </summary>
            public const String DatabaseCollation = "SQL_Latin1_General_CP1_CI_AS";


            /// <summary>
            /// Represents a default ServerName value.
            /// </summary>
            public const String ServerName = "DefaultSnapshotServer";


            /// <summary>
            /// Represents a default DatabaseName value.
            /// </summary>
            public const String DatabaseName = "DefaultSnapshotDatabase";


        }


        /// <summary>
        /// Represents DefaultSnapshotOptions description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Version m_serverVersion = Defaults.ServerVersion;


        /// <summary>
        /// Represents DefaultSnapshotOptions description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Byte m_databaseCompatibility = (Byte)Defaults.DatabaseCompatibility;


        /// <summary>
        /// Represents DefaultSnapshotOptions description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_serverCollation = Defaults.ServerCollation;


        /// <summary>
        /// Represents DefaultSnapshotOptions description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_databaseCollation = Defaults.DatabaseCollation;


        /// <summary>
        /// Represents DefaultSnapshotOptions description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_serverName = Defaults.ServerName;


        /// <summary>
        /// Represents DefaultSnapshotOptions description.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String m_databaseName = Defaults.DatabaseName;


        /// <summary>
        /// Represents a default constructor.
        /// </summary>
        public DefaultSnapshotOptions()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSnapshotOptions"/>.
        /// </summary>
        public DefaultSnapshotOptions(
            Version serverVersion, Byte databaseCompatibility, String serverCollation, String databaseCollation)
        {
            // The server and database names are not parameters, so they keep their Defaults
            // values. No argument is validated; each one is stored as given, null included.
            m_serverVersion = serverVersion;
            m_databaseCompatibility = databaseCompatibility;
            m_serverCollation = serverCollation;
            m_databaseCollation = databaseCollation;
        }


        /// <summary>
        /// Used by Clone. The names are copied after the chained constructor because that
        /// constructor does not take them. System.Version is immutable, so sharing the instance
        /// does not link the two objects.
        /// </summary>
        private DefaultSnapshotOptions(DefaultSnapshotOptions original)
            : this(original.ServerVersion, original.DatabaseCompatibility,
                   original.ServerCollation, original.DatabaseCollation)
        {
            m_serverName = original.ServerName;
            m_databaseName = original.DatabaseName;
        }


        /// <summary>
        /// Gets the unique name of the options.
        /// </summary>
        public override String Name
        {
            [DebuggerStepThrough]
            get { return OptionsName; }
        }


        /// <summary>
        /// Gets or sets ServerVersion description.
        /// </summary>
        public Version ServerVersion
        {
            [DebuggerStepThrough]
            get { return m_serverVersion; }
            set
            {
                ChangeOption(
                    "ServerVersion",
                    ref m_serverVersion,
                    value,
                    false,
                    Defaults.ServerVersion);
            }
        }


        /// <summary>
        /// Gets or sets DatabaseCompatibility description.
        /// </summary>  
        public Byte DatabaseCompatibility 
        {
            [DebuggerStepThrough]
            get { return m_databaseCompatibility; }
            set 
            {
                ChangeOption(
                    "DatabaseCompatibility",
                    ref m_databaseCompatibility,
                    value);
            }                
        }


        /// <summary>
        /// Gets or sets ServerCollation description.
        /// </summary>
        public String ServerCollation 
        {
            [DebuggerStepThrough]
            get { return m_serverCollation; }
            set 
            {
                ChangeOption(
                    "ServerCollation",
                    ref m_serverCollation,
                    value,
                    false,
                    Defaults.ServerCollation);
            }                
        }


        /// <summary>
        /// Gets or sets DatabaseCollation description.
        /// </summary>
        public String DatabaseCollation 
        {
            [DebuggerStepThrough]
            get { return m_databaseCollation; }
            set
            {
                ChangeOption(
                    "DatabaseCollation",
                    ref m_databaseCollation,
                    value,
                    false, 
                    Defaults.DatabaseCollation);
            }                
        }


        /// <summary>
        /// Gets or sets ServerName description.
        /// </summary>
        public String ServerName
        {
            [DebuggerStepThrough]
            get { return m_serverName; }
            set
            {
                ChangeOption(
                    "ServerName",
                    ref m_serverName,
                    value,
                    false,
                    Defaults.ServerName);
            }                
        }


        /// <summary>
        /// Gets or sets DatabaseName description.
        /// </summary>
        public String DatabaseName 
        {
            [DebuggerStepThrough]
            get { return m_databaseName; }
            set 
            {
                ChangeOption(
                    "DatabaseName",
                    ref m_databaseName,
                    value,
                    false, 
                    Defaults.DatabaseName);
            }                
        }


        /// <summary>
        /// Restores default options.
        /// </summary>
        public override void RestoreDefaultOptions()
        {
            // Fields are reset directly, without ChangeOption. These values must stay in step with
            // the field initializers above.
            m_serverVersion = Defaults.ServerVersion;
            // The cast of the constant 90 fits a byte. A Defaults value outside 0–255 would make
            // this constant cast fail to compile.
            m_databaseCompatibility = (Byte)Defaults.DatabaseCompatibility;
            m_serverCollation = Defaults.ServerCollation;
            m_databaseCollation = Defaults.DatabaseCollation;
            m_serverName = Defaults.ServerName;
            m_databaseName = Defaults.DatabaseName;
            
            base.RestoreDefaultOptions();
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Copies all six values through the private copy constructor.
            return new DefaultSnapshotOptions(this);
        }


        /// <summary>
        /// Serialization formatter for <see cref="DefaultSnapshotOptions"/>.
        /// </summary>
        public sealed class Formatter :
            CompatibilityClassFormatter<DefaultSnapshotOptions>
        {
            /// <summary>
            /// The version formatter is static and shared by all Formatter instances. The string
            /// formatter is fetched once per Formatter instance.
            /// </summary>
            private static readonly Formatter<Version> ms_versionFormatter = Formatters.GetFormatter<Version>();
            
            private readonly Formatter<String> m_stringFormatter = Formatters.GetFormatter<String>();

            /// <summary>
            /// Serializes the value using the compatibility;
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <param name="writer">The writer used to write serialized value.</param>
            protected override void ProtectedSerializeTo(DefaultSnapshotOptions value, BinaryWriter writer)
            {
                // The layout is version, one compatibility byte, then four strings in this order.
                // ProtectedDeserializeFrom must read them in exactly the same order.
                ms_versionFormatter.SerializeTo(value.m_serverVersion, writer);
                writer.Write(value.m_databaseCompatibility);
                m_stringFormatter.SerializeTo(value.m_serverCollation, writer);
                m_stringFormatter.SerializeTo(value.m_databaseCollation, writer);
                m_stringFormatter.SerializeTo(value.m_serverName, writer);
                m_stringFormatter.SerializeTo(value.m_databaseName, writer);
            }

            /// <summary>
            /// Deserializes the value using the compatibility;
            /// </summary>
            /// <param name="compatibility">Compatibility for serialized value</param>
            /// <param name="reader">The reader used to read the serialized stream</param>
            /// <returns>The deserialized value</returns>
            protected override DefaultSnapshotOptions
                ProtectedDeserializeFrom(short compatibility, BinaryReader reader)
            {
                // Everything is read into locals first, so a failed read throws before any options
                // object is created.
                Version serverVersion = ms_versionFormatter.DeserializeFrom(reader);
                Byte databaseCompatibility = reader.ReadByte();
                String serverCollation = m_stringFormatter.DeserializeFrom(reader);
                String databaseCollation = m_stringFormatter.DeserializeFrom(reader);
                String serverName = m_stringFormatter.DeserializeFrom(reader);
                String databaseName = m_stringFormatter.DeserializeFrom(reader);

                // Every default the constructor sets is overwritten by stored values, and the
                // assignments go straight to the fields without ChangeOption.
                var options = new DefaultSnapshotOptions();
                options.m_serverVersion = serverVersion;
                options.m_databaseCompatibility = databaseCompatibility;
                options.m_serverCollation = serverCollation;
                options.m_databaseCollation = databaseCollation;
                options.m_serverName = serverName;
                options.m_databaseName = databaseName;
                return options;
            }

            /// <summary>
            /// Gets the current compatibility version of the serialized value.
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <returns>The compatibility</returns>
            protected override Int16 GetCompatibilityVersion(DefaultSnapshotOptions value)
            {
                // Always 1, and ProtectedDeserializeFrom never consults the compatibility value.
                // Any layout change needs a version bump and a branch on it when reading.
                return 1;
            }
        }
    }
}
