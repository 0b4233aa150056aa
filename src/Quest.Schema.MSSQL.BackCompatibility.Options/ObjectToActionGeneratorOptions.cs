/*
 * Stores twelve script-generation settings and serializes them through a nested formatter. The
 * formatter writes every field in one fixed order and reads back only the groups that the given
 * compatibility byte says are present. Fields it skips keep their initializer values. The first
 * six properties raise OnPropertyChanged in their setters, while the later six only assign. Copy,
 * Equals and GetHashCode each cover all twelve fields, so a new field must be added to them and to
 * both formatter methods in matching order.
 */
#region Usings

using System;
using System.IO;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Shared.Serialization;

#endregion

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class ObjectToActionGeneratorOptions : OptionsBase<ObjectToActionGeneratorOptions>
    {
        /// <summary>
        /// A single default-valued instance created when the type is initialized. It is an ordinary
        /// object with setters, so a change made through it is seen by every user of Empty.
        /// </summary>
        public static readonly ObjectToActionGeneratorOptions Empty = new ObjectToActionGeneratorOptions();

        public ObjectToActionGeneratorOptions()
        {
            
        }

        private sealed class Formatter : CompatibilityByteClassFormatter<ObjectToActionGeneratorOptions>
        {
            /// <summary>
            /// The string and CommentTypes formatters are fetched once from Formatters.GetFormatter
            /// and reused by both the write and read methods.
            /// </summary>
            private readonly Formatter<string> m_stringFormatter = Formatters.GetFormatter<string>();
            private readonly Formatter<CommentTypes> m_commTypeFormatter = Formatters.GetFormatter<CommentTypes>();

            /// <summary>
            /// This write order is the contract that ProtectedDeserializeFrom depends on. It
            /// follows the same sequence as the reads below, not the order in which the fields are
            /// declared. The two strings and the comment type go through the nested formatters
            /// instead of being written by BinaryWriter directly.
            /// </summary>
            protected override void ProtectedSerializeTo(ObjectToActionGeneratorOptions value, BinaryWriter writer)
            {
                writer.Write(value.m_createNotSupportedPropertyMessages);
                writer.Write(value.m_shortPartitionDataCompressionScripting);
                writer.Write(value.m_addUseDatabase);
                m_stringFormatter.SerializeTo(value.m_useDatabaseName, writer);
                writer.Write(value.m_checkObjectExists);
                writer.Write(value.m_dropIfExists);
                writer.Write(value.m_schemaSpecify);
                writer.Write(value.m_printObjectHeader);
                m_stringFormatter.SerializeTo(value.m_objectHeaderTemplate, writer);
                m_commTypeFormatter.SerializeTo(value.m_objectHeaderCommentType, writer);
                writer.Write(value.m_scriptStatisticHistograms);
                writer.Write(value.m_includePropertyDefaults);
            }

            protected override ObjectToActionGeneratorOptions ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
            {
                var instance = new ObjectToActionGeneratorOptions();
                instance.m_createNotSupportedPropertyMessages = reader.ReadBoolean();
                // Compatibility values of 2 or more add the five settings from partition
                // compression through drop-if-exists. With a value of 1, only the first boolean is
                // read and these five stay false or null.
                if (compatibility >= 2)
                {
                    instance.m_shortPartitionDataCompressionScripting = reader.ReadBoolean();
                    instance.m_addUseDatabase = reader.ReadBoolean();
                    instance.m_useDatabaseName = m_stringFormatter.DeserializeFrom(reader);
                    instance.m_checkObjectExists = reader.ReadBoolean();
                    instance.m_dropIfExists = reader.ReadBoolean();
                }
                // Values of 3 or more add the schema, header and histogram settings, and a value
                // of 4 reads exactly what 3 reads. Below 3, SchemaSpecify stays true, the header
                // template keeps its initializer text and the comment type stays
                // CommentTypes.Common, because the instance was built with its field initializers.
                if (compatibility >= 3)
                {
                    instance.m_schemaSpecify = reader.ReadBoolean();
                    instance.m_printObjectHeader = reader.ReadBoolean();
                    instance.m_objectHeaderTemplate = m_stringFormatter.DeserializeFrom(reader);
                    instance.m_objectHeaderCommentType = m_commTypeFormatter.DeserializeFrom(reader);
                    instance.m_scriptStatisticHistograms = reader.ReadBoolean();
                }
                // Only a value of 5 or more carries IncludePropertyDefaults. For anything lower it
                // keeps its initializer value of true.
                if (compatibility >= 5)
                {
                    instance.m_includePropertyDefaults = reader.ReadBoolean();
                }
                return instance;
            }

            protected override byte GetCompatibilityVersion(ObjectToActionGeneratorOptions value)
            {
                // Returned for every value. The checks in ProtectedDeserializeFrom treat 5 as the
                // layout that contains all twelve fields, which matches what ProtectedSerializeTo
                // writes.
                return 5;
            }
        }

        /// <summary>
        /// DebuggerBrowsable set to Never hides these backing fields from the debugger's variable
        /// views, so only the public properties appear there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_shortPartitionDataCompressionScripting;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_createNotSupportedPropertyMessages;

        public bool CreateNotSupportedPropertyMessages
        {
            get { return m_createNotSupportedPropertyMessages; }
            set { m_createNotSupportedPropertyMessages = value; OnPropertyChanged("CreateNotSupportedPropertyMessages"); }
        }

        public bool ShortPartitionDataCompressionScripting
        {
            get { return m_shortPartitionDataCompressionScripting; }
            set { m_shortPartitionDataCompressionScripting = value; OnPropertyChanged("ShortPartitionDataCompressionScripting"); }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_addUseDatabase;
        public bool AddUseDatabase
        {
            get { return m_addUseDatabase; }
            set { m_addUseDatabase = value; OnPropertyChanged("AddUseDatabase"); }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string m_useDatabaseName;
        /// <summary>
        /// Stored exactly as given, including null. Equals and GetHashCode both handle a null name.
        /// </summary>
        public string UseDatabaseName
        {
            get { return m_useDatabaseName; }
            set { m_useDatabaseName = value; OnPropertyChanged("UseDatabaseName"); }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_checkObjectExists;
        public bool CheckObjectExists
        {
            get { return m_checkObjectExists; }
            set { m_checkObjectExists = value; OnPropertyChanged("CheckObjectExists"); }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_dropIfExists;
        public bool DropIfExists
        {
            get { return m_dropIfExists; }
            set { m_dropIfExists = value; OnPropertyChanged("DropIfExists"); }
        }

        /// <summary>
        /// Initialized to true, unlike most of the booleans. A fresh instance has it on, and so
        /// does any record read with a compatibility value below 3.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_schemaSpecify = true;
        /// <summary>
        /// From here on the setters assign without calling OnPropertyChanged, so listeners are not
        /// notified of changes to these six properties.
        /// </summary>
        public bool SchemaSpecify
        {
            get { return m_schemaSpecify; }
            set { m_schemaSpecify = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_printObjectHeader;
        public bool PrintObjectHeader
        {
            get { return m_printObjectHeader; }
            set { m_printObjectHeader = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string m_objectHeaderTemplate = "*****{1} Object: {2} {3}   Script Date: {4} *****";
        public string ObjectHeaderTemplate
        {
            get { return m_objectHeaderTemplate; }
            set { m_objectHeaderTemplate = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private CommentTypes m_objectHeaderCommentType = CommentTypes.Common;
        public CommentTypes ObjectHeaderCommentType
        {
            get { return m_objectHeaderCommentType; }
            set { m_objectHeaderCommentType = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_scriptStatisticHistograms;
        public bool ScriptStatisticHistograms
        {
            get { return m_scriptStatisticHistograms; }
            set { m_scriptStatisticHistograms = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_includePropertyDefaults = true;
        public bool IncludePropertyDefaults
        {
            get { return m_includePropertyDefaults; }
            set { m_includePropertyDefaults = value; }
        }

        /// <summary>
        /// Copies all twelve fields from source without raising OnPropertyChanged. A null source
        /// throws NullReferenceException on the first assignment. The strings are shared by
        /// reference, but strings are immutable, so no mutable state is shared.
        /// </summary>
        public override void Copy(ObjectToActionGeneratorOptions source)
        {
            m_createNotSupportedPropertyMessages = source.m_createNotSupportedPropertyMessages;
            m_shortPartitionDataCompressionScripting = source.m_shortPartitionDataCompressionScripting;
            m_addUseDatabase = source.m_addUseDatabase;
            m_useDatabaseName = source.m_useDatabaseName;
            m_checkObjectExists = source.m_checkObjectExists;
            m_dropIfExists = source.m_dropIfExists;
            m_schemaSpecify = source.m_schemaSpecify;
            m_printObjectHeader = source.m_printObjectHeader;
            m_objectHeaderCommentType = source.m_objectHeaderCommentType;
            m_objectHeaderTemplate = source.m_objectHeaderTemplate;
            m_scriptStatisticHistograms = source.m_scriptStatisticHistograms;
            m_includePropertyDefaults = source.m_includePropertyDefaults;
        }

        public override bool Equals(ObjectToActionGeneratorOptions other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Booleans and the comment type compare by value. The two strings go through the
            // static object.Equals, which treats two nulls as equal and otherwise uses string
            // equality.
            return other.m_shortPartitionDataCompressionScripting.Equals(m_shortPartitionDataCompressionScripting) 
                && other.m_createNotSupportedPropertyMessages.Equals(m_createNotSupportedPropertyMessages)
                && other.m_addUseDatabase.Equals(m_addUseDatabase)
                && Equals(other.m_useDatabaseName, m_useDatabaseName)
                && other.m_checkObjectExists.Equals(m_checkObjectExists)
                && other.m_dropIfExists.Equals(m_dropIfExists)
                && other.m_schemaSpecify.Equals(m_schemaSpecify)
                && other.m_printObjectHeader.Equals(m_printObjectHeader)
                && Equals(other.m_objectHeaderTemplate, m_objectHeaderTemplate)
                && other.m_objectHeaderCommentType.Equals(m_objectHeaderCommentType)
                && other.m_scriptStatisticHistograms.Equals(m_scriptStatisticHistograms)
                && other.m_includePropertyDefaults.Equals(m_includePropertyDefaults);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares exact runtime types before the cast. Since the class is sealed, any other
            // type returns false here.
            if (obj.GetType() != typeof(ObjectToActionGeneratorOptions)) return false;
            return Equals((ObjectToActionGeneratorOptions)obj);
        }

        public override int GetHashCode()
        {
            // Folds each field in with hash = hash*397 ^ field, in the same order as Equals, and a
            // null string contributes 0. For example, with the first flag true and the second
            // false, the value after two steps is 1*397 ^ 0 = 397.
            int hashCode = m_shortPartitionDataCompressionScripting.GetHashCode();
            hashCode = (hashCode * 397) ^ m_createNotSupportedPropertyMessages.GetHashCode();
            hashCode = (hashCode * 397) ^ m_addUseDatabase.GetHashCode();
            hashCode = (hashCode * 397) ^ (m_useDatabaseName != null ? m_useDatabaseName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ m_checkObjectExists.GetHashCode();
            hashCode = (hashCode * 397) ^ m_dropIfExists.GetHashCode();
            hashCode = (hashCode * 397) ^ m_schemaSpecify.GetHashCode();
            hashCode = (hashCode * 397) ^ m_printObjectHeader.GetHashCode();
            hashCode = (hashCode * 397) ^ (m_objectHeaderTemplate != null ? m_objectHeaderTemplate.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ m_objectHeaderCommentType.GetHashCode();
            hashCode = (hashCode * 397) ^ m_scriptStatisticHistograms.GetHashCode();
            hashCode = (hashCode * 397) ^ m_includePropertyDefaults.GetHashCode();
            return hashCode;
        }
    }
}
