/*
 * Holds the options for generating a synchronization script: Boolean flags, an output path string
 * and a NullToNotNullValueStrategies value. Each is exposed through a property, most of whose
 * setters raise OnPropertyChanged with the property's own name. Copy and Equals work directly on
 * the eleven fields. The nested Formatter writes the fields in a fixed order, sending the enum
 * through a shared formatter. It reads them back while skipping every field newer than the
 * stream's compatibility level, and a skipped field keeps its initializer default.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared.Serialization;

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    /// <summary>
    /// SerializableFormatter links this type to its nested Formatter, whose write order defines the
    /// stored layout.
    /// </summary>
    [Serializable]
    [SerializableFormatter( typeof( SyncScriptOptions.Formatter ) )]
    public sealed class SyncScriptOptions : OptionsBase<SyncScriptOptions>
    {
        /// <summary>
        /// IncludeDependentObjects and AddTransactionAndErrorChecks start true, and the other flags
        /// start false. A deserialized instance keeps these values for any field its stream's level
        /// predates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_includeDependentObjects = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_allowCreateSecurityObjects;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_allowStubEncryptedObjects;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_noCheckRemovedObjectsByDefault;
        /// <summary>
        /// Starts as an empty string rather than null. The Formatter also writes a null path as
        /// empty, so null never survives a round trip.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private String m_generationFilePath = String.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_addTransactionAndErrorChecks = true;
        /// <summary>
        /// Holds the enum's default value until set. It is stored through a Formatters-supplied
        /// formatter rather than a direct BinaryWriter call.
        /// </summary>
        private NullToNotNullValueStrategies m_nullToNotNullValueStrategy;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_ignoreLosingData;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_excludeCollation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_excludePermissions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_excludeExtendedProperties;

        #region Properties

        /// <summary>
        /// Each notifying setter stores the value first and then raises OnPropertyChanged with the
        /// property's name. Listeners therefore see the new value when they are notified.
        /// </summary>
        public Boolean NoCheckRemovedObjectsByDefault
        {
            [DebuggerStepThrough]
            get { return m_noCheckRemovedObjectsByDefault; }
            [DebuggerStepThrough]
            set { m_noCheckRemovedObjectsByDefault = value; OnPropertyChanged("NoCheckRemovedObjectsByDefault"); }
        }

        public Boolean IncludeDependentObjects
        {
            [DebuggerStepThrough]
            get { return m_includeDependentObjects; }
            [DebuggerStepThrough]
            set { m_includeDependentObjects = value; OnPropertyChanged("IncludeDependentObjects"); }
        }

        public Boolean AllowCreateSecurityObjects
        {
            [DebuggerStepThrough]
            get { return m_allowCreateSecurityObjects; }
            [DebuggerStepThrough]
            set { m_allowCreateSecurityObjects = value; OnPropertyChanged("AllowCreateSecurityObjects"); }
        }

        public Boolean AllowStubEncryptedObjects
        {
            [DebuggerStepThrough]
            get { return m_allowStubEncryptedObjects; }
            [DebuggerStepThrough]
            set { m_allowStubEncryptedObjects = value; OnPropertyChanged("AllowStubEncryptedObjects"); }
        }

        public String GenerationFilePath
        {
            [DebuggerStepThrough]
            get { return m_generationFilePath; }
            [DebuggerStepThrough]
            set { m_generationFilePath = value; OnPropertyChanged("GenerationFilePath"); }
        }

        /// <summary>
        /// Adds a transaction wrapper for all DDL statements for the current SyncScript, 
        /// including an error checking mechanism at the end that will either rollback or commit 
        /// the transaction based on whether errors were encountered.
        /// </summary>
        public Boolean AddTransactionAndErrorChecks
        {
            [DebuggerStepThrough]
            get { return m_addTransactionAndErrorChecks; }
            set { m_addTransactionAndErrorChecks = value; OnPropertyChanged("AddTransactionAndErrorChecks"); }
        }

        /// <summary>
        /// Indicates how NULL values should be handled when adding columns that are NOT NULL but have NULL values present in table
        /// </summary>
        public NullToNotNullValueStrategies NullToNotNullValueStrategy
        {
            [DebuggerStepThrough]
            get { return m_nullToNotNullValueStrategy; }
            [DebuggerStepThrough]
            set { m_nullToNotNullValueStrategy = value; OnPropertyChanged("NullToNotNullValueStrategy"); }
        }

        /// <summary>
        /// Indicates if we should force the changes even if we lose data because of incompatible transition
        /// </summary>
        public Boolean IgnoreLosingData
        {
            [DebuggerStepThrough]
            get { return m_ignoreLosingData; }
            [DebuggerStepThrough]
            set { m_ignoreLosingData = value; }
        }

        /// <summary>
        /// Indicates if we should exclude collation from constraints and columns transformations
        /// </summary>
        public Boolean ExcludeCollation
        {
            [DebuggerStepThrough]
            get { return m_excludeCollation; }
            [DebuggerStepThrough]
            set { m_excludeCollation = value; OnPropertyChanged("ExcludeCollation"); }
        }

        /// <summary>
        /// Indicates if we should exclude permissions objects from transformations
        /// </summary>
        public Boolean ExcludePermissions
        {
            [DebuggerStepThrough]
            get { return m_excludePermissions; }
            [DebuggerStepThrough]
            set { m_excludePermissions = value; OnPropertyChanged("ExcludePermissions"); }
        }

        /// <summary>
        /// Indicates if we should exclude extended properties objects from transformations
        /// </summary>
        public Boolean ExcludeExtendedProperties
        {
            [DebuggerStepThrough]
            get { return m_excludeExtendedProperties; }
            [DebuggerStepThrough]
            set { m_excludeExtendedProperties = value; OnPropertyChanged("ExcludeExtendedProperties"); }
        }

        #endregion

        #region OptionsBase<> Members

        /// <summary>
        /// Copies the other SyncScriptOptions to this
        /// </summary>
        /// <param name="source">Source options to copy from</param>
        public override void Copy(SyncScriptOptions source)
        {
            // Throws ArgumentNullException before touching any field, so a null source leaves this
            // instance unchanged. The fields are assigned directly, so Copy raises no
            // OnPropertyChanged notifications even when values change. The path string reference
            // is shared, which is harmless because strings are immutable.
            if(ReferenceEquals(source, null))
                throw new ArgumentNullException("source");

            m_includeDependentObjects = source.m_includeDependentObjects;
            m_allowCreateSecurityObjects = source.m_allowCreateSecurityObjects;
            m_allowStubEncryptedObjects = source.m_allowStubEncryptedObjects;
            m_noCheckRemovedObjectsByDefault = source.m_noCheckRemovedObjectsByDefault;
            m_addTransactionAndErrorChecks = source.m_addTransactionAndErrorChecks;
            m_generationFilePath = source.m_generationFilePath;
            m_nullToNotNullValueStrategy = source.m_nullToNotNullValueStrategy;
            m_ignoreLosingData = source.m_ignoreLosingData;
            m_excludeCollation = source.m_excludeCollation;
            m_excludePermissions = source.m_excludePermissions;
            m_excludeExtendedProperties = source.m_excludeExtendedProperties;
        }

        /// <summary>
        /// Compares ourselves with another set of options
        /// </summary>
        /// <param name="other">Options to compare against</param>
        /// <returns>True if options are equal, false otherwise</returns>
        public override Boolean Equals(SyncScriptOptions other)
        {
            // Field-by-field equality. The path is compared with the string == operator, an
            // ordinal, case-sensitive value comparison, so a null path and an empty path are not
            // equal. Equal references short-circuit to true, and null yields false.
            if(ReferenceEquals(other, null))
                return false;

            if(ReferenceEquals(other, this))
                return true;

            return m_includeDependentObjects == other.m_includeDependentObjects
                && m_allowCreateSecurityObjects == other.m_allowCreateSecurityObjects
                && m_allowStubEncryptedObjects == other.m_allowStubEncryptedObjects
                && m_noCheckRemovedObjectsByDefault == other.m_noCheckRemovedObjectsByDefault
                && m_generationFilePath == other.m_generationFilePath
                && m_addTransactionAndErrorChecks == other.m_addTransactionAndErrorChecks
                && m_ignoreLosingData == other.m_ignoreLosingData
                && m_nullToNotNullValueStrategy == other.m_nullToNotNullValueStrategy
                && m_excludeCollation == other.m_excludeCollation
                && m_excludePermissions == other.m_excludePermissions
                && m_excludeExtendedProperties == other.m_excludeExtendedProperties;
        }

        public sealed class Formatter : CompatibilityClassFormatter<SyncScriptOptions>
        {
            /// <summary>
            /// Fetched once per Formatter instance and reused for both writing and reading
            /// NullToNotNullValueStrategy. The enum's stored form is whatever that formatter
            /// defines.
            /// </summary>
            private readonly Formatter<NullToNotNullValueStrategies> m_nullToNotNullFormatter = Formatters.GetFormatter<NullToNotNullValueStrategies>( );

            /// <summary>
            /// Writes the eleven fields in the order their compatibility levels added them: the
            /// three base flags, then the level 2 through level 7 fields. New fields must go at the
            /// end to keep older streams readable.
            /// </summary>
            protected override void ProtectedSerializeTo(SyncScriptOptions value, BinaryWriter writer)
            {
                writer.Write( value.m_includeDependentObjects );
                writer.Write( value.m_allowCreateSecurityObjects );
                writer.Write( value.m_allowStubEncryptedObjects );
                writer.Write( value.m_noCheckRemovedObjectsByDefault );
                // BinaryWriter.Write(String) throws on null, so a null path is written as empty
                // and reads back as empty. The string is stored length-prefixed.
                writer.Write( value.m_generationFilePath ?? String.Empty );
                writer.Write( value.m_addTransactionAndErrorChecks );
                m_nullToNotNullFormatter.SerializeTo( value.NullToNotNullValueStrategy, writer );
                writer.Write( value.m_ignoreLosingData );
                writer.Write( value.m_excludeCollation );
                writer.Write( value.m_excludePermissions );
                writer.Write( value.m_excludeExtendedProperties );
            }

            /// <summary>
            /// Starts from a new instance, so fields that are not read keep their initializers.
            /// Example: a level 4 stream yields the three base flags, the removed-objects flag, the
            /// path and the transaction flag. NullToNotNullValueStrategy stays at its default, and
            /// IgnoreLosingData and the three exclude flags stay false.
            /// </summary>
            protected override SyncScriptOptions ProtectedDeserializeFrom(Int16 compatibility, BinaryReader reader)
            {
                var value = new SyncScriptOptions( );

                value.m_includeDependentObjects = reader.ReadBoolean( );
                value.m_allowCreateSecurityObjects = reader.ReadBoolean( );
                value.m_allowStubEncryptedObjects = reader.ReadBoolean( );
                if(compatibility >= 2)
                    value.m_noCheckRemovedObjectsByDefault = reader.ReadBoolean( );
                if(compatibility >= 3)
                    value.m_generationFilePath = reader.ReadString( );
                if(compatibility >= 4)
                    value.m_addTransactionAndErrorChecks = reader.ReadBoolean( );
                if(compatibility >= 5)
                    value.m_nullToNotNullValueStrategy = m_nullToNotNullFormatter.DeserializeFrom( reader );
                if(compatibility >= 6)
                    value.m_ignoreLosingData = reader.ReadBoolean( );
                // Level 7 appended three flags at once, so they are read together under one guard,
                // in the same order they are written.
                if(compatibility >= 7)
                {
                    value.m_excludeCollation = reader.ReadBoolean( );
                    value.m_excludePermissions = reader.ReadBoolean( );
                    value.m_excludeExtendedProperties = reader.ReadBoolean( );
                }

                return value;
            }

            /// <summary>
            /// Returns 7, matching the newest guard in ProtectedDeserializeFrom. Raise it together
            /// with any newly appended field and its guarded read.
            /// </summary>
            protected override Int16 GetCompatibilityVersion(SyncScriptOptions value)
            {
                return 7;
            }
        }
        #endregion
    }
}
