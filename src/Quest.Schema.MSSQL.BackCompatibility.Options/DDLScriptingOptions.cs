/*
 * Holds 21 Boolean switches for DDL scripting, each behind a plain get/set property with no change
 * notification. Copy, the typed Equals and GetHashCode each walk all 21 fields, so a new field has
 * to be added to all three and to the nested Formatter as well. The Formatter writes the fields to
 * a BinaryWriter in one fixed order and reads them back in that same order. It reads the two
 * newest fields only when the stream's compatibility level is high enough, and otherwise leaves
 * them at their initializer defaults. Because equality and hashing use the same field set,
 * instances that compare equal also hash alike.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    /// <summary>
    /// SerializableFormatter names the nested Formatter as this type's binary formatter. The stored
    /// layout is therefore set by the write order in that class, not by the field declaration order
    /// here.
    /// </summary>
    [Serializable]
    [SerializableFormatter(typeof (DDLScriptingOptions.Formatter))]
    public sealed class DDLScriptingOptions : OptionsBase<DDLScriptingOptions>
    {
        /// <summary>
        /// Eight fields start true: object headers, drop-if-exists, schema qualification, USE
        /// database, authorization, identity, property defaults and role members. The rest start
        /// false. These initializers are also the values a deserialized instance keeps for any
        /// field its stream's level does not contain. DebuggerBrowsable(Never) hides the fields so
        /// that the debugger shows only the properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_printObjectHeaders = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_dropIfExists = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_schemaQualify = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_generateUseDatabase = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptPermissions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptExtendedProperties;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptBindings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptAuthorization = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptIdentity = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptCollation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptIndexes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptTriggers;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptPrimaryKeys;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptUniqueKeys;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptCheckConstraints;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptDefaultConstraints;
        private Boolean m_includeDependObjects;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptStatistics;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptStatisticHistograms;
        /// <summary>
        /// Appended at compatibility level 2. It stays true when a level 1 stream is read, because
        /// the reader skips it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_includePropertyDefaults = true;
        /// <summary>
        /// Appended at compatibility level 3. It stays true when a level 1 or level 2 stream is
        /// read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean m_scriptRoleMembers = true;

        #region Properties

        /// <summary>
        /// Every property here reads or writes its backing field directly, with no validation and
        /// no change notification. DebuggerStepThrough keeps the debugger from stepping into these
        /// trivial accessors.
        /// </summary>
        public Boolean PrintObjectHeaders
        {
            [DebuggerStepThrough]
            get { return m_printObjectHeaders; }
            [DebuggerStepThrough]
            set { m_printObjectHeaders = value; }
        }

        public Boolean DropIfExists
        {
            [DebuggerStepThrough]
            get { return m_dropIfExists; }
            [DebuggerStepThrough]
            set { m_dropIfExists = value; }
        }

        public Boolean SchemaQualify
        {
            [DebuggerStepThrough]
            get { return m_schemaQualify; }
            [DebuggerStepThrough]
            set { m_schemaQualify = value; }
        }

        public Boolean GenerateUseDatabase
        {
            [DebuggerStepThrough]
            get { return m_generateUseDatabase; }
            [DebuggerStepThrough]
            set { m_generateUseDatabase = value; }
        }

        public Boolean ScriptPermissions
        {
            [DebuggerStepThrough]
            get { return m_scriptPermissions; }
            [DebuggerStepThrough]
            set { m_scriptPermissions = value; }
        }

        public Boolean ScriptExtendedProperties
        {
            [DebuggerStepThrough]
            get { return m_scriptExtendedProperties; }
            [DebuggerStepThrough]
            set { m_scriptExtendedProperties = value; }
        }

        public Boolean ScriptBindings
        {
            [DebuggerStepThrough]
            get { return m_scriptBindings; }
            [DebuggerStepThrough]
            set { m_scriptBindings = value; }
        }

        public Boolean ScriptAuthorization
        {
            [DebuggerStepThrough]
            get { return m_scriptAuthorization; }
            [DebuggerStepThrough]
            set { m_scriptAuthorization = value; }
        }

        public Boolean ScriptIdentity
        {
            [DebuggerStepThrough]
            get { return m_scriptIdentity; }
            [DebuggerStepThrough]
            set { m_scriptIdentity = value; }
        }

        public Boolean ScriptCollation
        {
            [DebuggerStepThrough]
            get { return m_scriptCollation; }
            [DebuggerStepThrough]
            set { m_scriptCollation = value; }
        }

        public Boolean ScriptIndexes
        {
            [DebuggerStepThrough]
            get { return m_scriptIndexes; }
            [DebuggerStepThrough]
            set { m_scriptIndexes = value; }
        }

        public Boolean ScriptTriggers
        {
            [DebuggerStepThrough]
            get { return m_scriptTriggers; }
            [DebuggerStepThrough]
            set { m_scriptTriggers = value; }
        }

        public Boolean ScriptPrimaryKeys
        {
            [DebuggerStepThrough]
            get { return m_scriptPrimaryKeys; }
            [DebuggerStepThrough]
            set { m_scriptPrimaryKeys = value; }
        }

        public Boolean ScriptUniqueKeys
        {
            [DebuggerStepThrough]
            get { return m_scriptUniqueKeys; }
            [DebuggerStepThrough]
            set { m_scriptUniqueKeys = value; }
        }

        public Boolean ScriptCheckConstraints
        {
            [DebuggerStepThrough]
            get { return m_scriptCheckConstraints; }
            [DebuggerStepThrough]
            set { m_scriptCheckConstraints = value; }
        }

        public Boolean ScriptDefaultConstraints
        {
            [DebuggerStepThrough]
            get { return m_scriptDefaultConstraints; }
            [DebuggerStepThrough]
            set { m_scriptDefaultConstraints = value; }
        }

        public Boolean IncludeDependObjects
        {
            [DebuggerStepThrough]
            get { return m_includeDependObjects; }
            [DebuggerStepThrough]
            set { m_includeDependObjects = value; }
        }

        public Boolean ScriptStatistics
        {
            [DebuggerStepThrough]
            get { return m_scriptStatistics; }
            [DebuggerStepThrough]
            set { m_scriptStatistics = value; }
        }

        public Boolean ScriptStatisticHistograms
        {
            [DebuggerStepThrough]
            get { return m_scriptStatisticHistograms; }
            [DebuggerStepThrough]
            set { m_scriptStatisticHistograms = value; }
        }

        public Boolean IncludePropertyDefaults
        {
            [DebuggerStepThrough]
            get { return m_includePropertyDefaults; }
            [DebuggerStepThrough]
            set { m_includePropertyDefaults = value; }
        }

        public Boolean ScriptRoleMembers
        {
            [DebuggerStepThrough]
            get { return m_scriptRoleMembers; }
            [DebuggerStepThrough]
            set { m_scriptRoleMembers = value; }
        }
        #endregion  // Properties

        #region OptionsBase<>

        /// <summary>
        /// Overwrites every field of this instance with the matching field of source, so
        /// Equals(source) is true afterwards. source is dereferenced without a null check, so a
        /// null argument throws NullReferenceException before any field changes. Copy assigns the
        /// fields directly and does not go through the property setters.
        /// </summary>
        public override void Copy(DDLScriptingOptions source)
        {
            m_printObjectHeaders = source.m_printObjectHeaders;
            m_dropIfExists = source.m_dropIfExists;
            m_schemaQualify = source.m_schemaQualify;
            m_generateUseDatabase = source.m_generateUseDatabase;
            m_scriptPermissions = source.m_scriptPermissions;
            m_scriptExtendedProperties = source.m_scriptExtendedProperties;
            m_scriptBindings = source.m_scriptBindings;
            m_scriptAuthorization = source.m_scriptAuthorization;
            m_scriptIdentity = source.m_scriptIdentity;
            m_scriptCollation = source.m_scriptCollation;
            m_scriptIndexes = source.m_scriptIndexes;
            m_scriptTriggers = source.m_scriptTriggers;
            m_scriptPrimaryKeys = source.m_scriptPrimaryKeys;
            m_scriptUniqueKeys = source.m_scriptUniqueKeys;
            m_scriptCheckConstraints = source.m_scriptCheckConstraints;
            m_scriptDefaultConstraints = source.m_scriptDefaultConstraints;
            m_includeDependObjects = source.m_includeDependObjects;
            m_scriptStatistics = source.m_scriptStatistics;
            m_scriptStatisticHistograms = source.m_scriptStatisticHistograms;
            m_includePropertyDefaults = source.m_includePropertyDefaults;
            m_scriptRoleMembers = source.m_scriptRoleMembers;
        }

        /// <summary>
        /// Value equality over all 21 fields. null yields false, and the same reference
        /// short-circuits to true before any field is compared. The comparisons follow the
        /// serialization order rather than the declaration order. This does not change the result,
        /// but it makes the list easy to check against the Formatter.
        /// </summary>
        public override Boolean Equals(DDLScriptingOptions other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return other.m_printObjectHeaders.Equals(m_printObjectHeaders)
                && other.m_dropIfExists.Equals(m_dropIfExists)
                && other.m_schemaQualify.Equals(m_schemaQualify)
                && other.m_generateUseDatabase.Equals(m_generateUseDatabase)
                && other.m_scriptPermissions.Equals(m_scriptPermissions)
                && other.m_scriptExtendedProperties.Equals(m_scriptExtendedProperties)
                && other.m_scriptBindings.Equals(m_scriptBindings)
                && other.m_scriptIdentity.Equals(m_scriptIdentity)
                && other.m_scriptCollation.Equals(m_scriptCollation)
                && other.m_scriptIndexes.Equals(m_scriptIndexes)
                && other.m_scriptTriggers.Equals(m_scriptTriggers)
                && other.m_scriptPrimaryKeys.Equals(m_scriptPrimaryKeys)
                && other.m_scriptUniqueKeys.Equals(m_scriptUniqueKeys)
                && other.m_scriptCheckConstraints.Equals(m_scriptCheckConstraints)
                && other.m_scriptDefaultConstraints.Equals(m_scriptDefaultConstraints)
                && other.m_includeDependObjects.Equals(m_includeDependObjects)
                && other.m_scriptStatistics.Equals(m_scriptStatistics)
                && other.m_scriptStatisticHistograms.Equals(m_scriptStatisticHistograms)
                && other.m_scriptAuthorization.Equals(m_scriptAuthorization)
                && other.m_includePropertyDefaults.Equals(m_includePropertyDefaults)
                && other.m_scriptRoleMembers.Equals(m_scriptRoleMembers);
        }

        /// <summary>
        /// Accepts only an object whose runtime type is exactly DDLScriptingOptions and then defers
        /// to the typed overload. Since the class is sealed, the exact-type test rejects only
        /// unrelated types and null.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != typeof (DDLScriptingOptions))
                return false;
            return Equals((DDLScriptingOptions)obj);
        }

        /// <summary>
        /// Folds in all 21 flags in the same order as Equals, so equal instances get the same hash.
        /// Boolean.GetHashCode gives 1 for true and 0 for false. Each step multiplies the running
        /// value by 397 and XORs in the next flag, wrapping silently on overflow in C#'s default
        /// unchecked context. Example: with only the first two flags true, the second step gives
        /// 1*397 ^ 1 = 396. Each remaining false flag then just multiplies that value by 397 again.
        /// </summary>
        public override Int32 GetHashCode()
        {
            var hashCode = m_printObjectHeaders.GetHashCode();
            hashCode = (hashCode*397) ^ m_dropIfExists.GetHashCode();
            hashCode = (hashCode*397) ^ m_schemaQualify.GetHashCode();
            hashCode = (hashCode*397) ^ m_generateUseDatabase.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptPermissions.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptExtendedProperties.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptBindings.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptIdentity.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptCollation.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptIndexes.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptTriggers.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptPrimaryKeys.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptUniqueKeys.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptCheckConstraints.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptDefaultConstraints.GetHashCode();
            hashCode = (hashCode*397) ^ m_includeDependObjects.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptStatistics.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptStatisticHistograms.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptAuthorization.GetHashCode();
            hashCode = (hashCode*397) ^ m_includePropertyDefaults.GetHashCode();
            hashCode = (hashCode*397) ^ m_scriptRoleMembers.GetHashCode(); 
            return hashCode;
        }

        /// <summary>
        /// Stores the options as one byte per flag via BinaryWriter.Write(Boolean) and rebuilds
        /// them with ReadBoolean. The write sequence and the read sequence must match exactly,
        /// position by position.
        /// </summary>
        public sealed class Formatter : CompatibilityClassFormatter<DDLScriptingOptions>
        {
            /// <summary>
            /// Writes all 21 flags, with the two newest last. This order is the stored layout. A
            /// new field belongs at the end, together with a matching guarded read and a raised
            /// compatibility number. Reordering an existing write would assign every later byte to
            /// the wrong flag when the data is read back.
            /// </summary>
            protected override void ProtectedSerializeTo(DDLScriptingOptions value, BinaryWriter writer)
            {
                writer.Write(value.m_printObjectHeaders);
                writer.Write(value.m_dropIfExists);
                writer.Write(value.m_schemaQualify);
                writer.Write(value.m_generateUseDatabase);
                writer.Write(value.m_scriptPermissions);
                writer.Write(value.m_scriptExtendedProperties);
                writer.Write(value.m_scriptBindings);
                writer.Write(value.m_scriptIdentity);
                writer.Write(value.m_scriptCollation);
                writer.Write(value.m_scriptIndexes);
                writer.Write(value.m_scriptTriggers);
                writer.Write(value.m_scriptPrimaryKeys);
                writer.Write(value.m_scriptUniqueKeys);
                writer.Write(value.m_scriptCheckConstraints);
                writer.Write(value.m_scriptDefaultConstraints);
                writer.Write(value.m_includeDependObjects);
                writer.Write(value.m_scriptStatistics);
                writer.Write(value.m_scriptStatisticHistograms);
                writer.Write(value.m_scriptAuthorization);
                writer.Write(value.m_includePropertyDefaults);
                writer.Write(value.m_scriptRoleMembers);
            }

            /// <summary>
            /// Builds a fresh instance, so any field that is not read keeps its initializer value.
            /// The first 19 flags are read unconditionally. Example: a level 1 stream supplies 19
            /// bytes and leaves IncludePropertyDefaults and ScriptRoleMembers at true. A level 2
            /// stream supplies 20 bytes and leaves only ScriptRoleMembers at true.
            /// </summary>
            protected override DDLScriptingOptions ProtectedDeserializeFrom(Int16 compatibility, BinaryReader reader)
            {
                var value = new DDLScriptingOptions();

                value.m_printObjectHeaders = reader.ReadBoolean();
                value.m_dropIfExists = reader.ReadBoolean();
                value.m_schemaQualify = reader.ReadBoolean();
                value.m_generateUseDatabase = reader.ReadBoolean();
                value.m_scriptPermissions = reader.ReadBoolean();
                value.m_scriptExtendedProperties = reader.ReadBoolean();
                value.m_scriptBindings = reader.ReadBoolean();
                value.m_scriptIdentity = reader.ReadBoolean();
                value.m_scriptCollation = reader.ReadBoolean();
                value.m_scriptIndexes = reader.ReadBoolean();
                value.m_scriptTriggers = reader.ReadBoolean();
                value.m_scriptPrimaryKeys = reader.ReadBoolean();
                value.m_scriptUniqueKeys = reader.ReadBoolean();
                value.m_scriptCheckConstraints = reader.ReadBoolean();
                value.m_scriptDefaultConstraints = reader.ReadBoolean();
                value.m_includeDependObjects = reader.ReadBoolean();
                value.m_scriptStatistics = reader.ReadBoolean();
                value.m_scriptStatisticHistograms = reader.ReadBoolean();
                value.m_scriptAuthorization = reader.ReadBoolean();
                // Each guard reads a field only from streams at or above the level where that
                // field was appended. Lower levels never contain its byte, so reading it there
                // would consume data that is not present.
                if(compatibility >= 2)
                    value.m_includePropertyDefaults = reader.ReadBoolean();
                if(compatibility >= 3)
                    value.m_scriptRoleMembers = reader.ReadBoolean();
                return value;
            }

            /// <summary>
            /// Returns 3, the highest level ProtectedDeserializeFrom understands. It must be raised
            /// in step with any newly appended field and its guarded read.
            /// </summary>
            protected override Int16 GetCompatibilityVersion(DDLScriptingOptions value)
            {
                return 3;
            }
        }
        #endregion  // OptionsBase<>
    }
}
