/*
 * Holds twelve boolean switches for adapting a schema model, each defaulting to true, and gives
 * them value equality, hashing, copying and a binary formatter. Each property setter stores the
 * new value and then raises OnPropertyChanged with the property's name, while Copy and the
 * formatter write the backing fields directly and raise no notifications. Equals, GetHashCode and
 * Copy all cover the same twelve fields, so a new field has to be added to each of them and to
 * both formatter methods. The nested Formatter, tied to the class by the SerializableFormatter
 * attribute, stores each flag as one boolean, reads them back in the same order, and reports
 * compatibility version 1 as a byte.
 */
namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Quest.Shared.Serialization;

    /// <summary>
    /// ModelAdaptationOptions implementation.
    /// </summary>
    [Serializable]
    [SerializableFormatter( typeof( Formatter ) )]
    public sealed class ModelAdaptationOptions :
        OptionsBase<ModelAdaptationOptions>
    {
        /// <summary>
        /// Gets or sets the Use Base Types value.
        /// </summary>
        public bool UseBaseTypes
        {
            [DebuggerStepThrough]
            get { return m_useBaseTypes; }
            [DebuggerStepThrough]
            set
            {
                // The field is assigned before OnPropertyChanged, so handlers that read
                // UseBaseTypes see the new value. The event is raised even when the value does not
                // change. Every other property in this class follows the same store-then-notify
                // pattern.
                m_useBaseTypes = value;

                OnPropertyChanged("UseBaseTypes");
            }
        }


        /// <summary>
        /// ConvertRuleBindingToCheckConstraint property description.
        /// </summary>
        public bool ConvertRuleBindingToCheckConstraint
        {
            [DebuggerStepThrough]
            get { return m_convertRuleBindingToCheckConstraint; }
            [DebuggerStepThrough]
            set
            {
                m_convertRuleBindingToCheckConstraint = value;

                OnPropertyChanged("ConvertRuleBindingToCheckConstraint");
            }
        }


        /// <summary>
        /// ConvertDefaultBindingToDefaultConstraint property description.
        /// </summary>
        public bool ConvertDefaultBindingToDefaultConstraint
        {
            [DebuggerStepThrough]
            get { return m_convertDefaultBindingToDefaultConstraint; }
            [DebuggerStepThrough]
            set
            {
                m_convertDefaultBindingToDefaultConstraint = value;

                OnPropertyChanged("ConvertDefaultBindingToDefaultConstraint");
            }
        }
        
        
        /// <summary>
        /// CreateObjectMessages property description.
        /// </summary>
        public bool CreateObjectMessages
        {
            [DebuggerStepThrough]
            get { return m_createObjectMessages; }
            [DebuggerStepThrough]
            set
            {
                m_createObjectMessages = value;

                OnPropertyChanged("CreateObjectMessages");
            }
        }


        /// <summary>
        /// UnbindRuleFromUDDT property description.
        /// </summary>
        public bool UnbindRuleFromUDDT
        {
            [DebuggerStepThrough]
            get { return m_unbindRuleFromUDDT; }
            [DebuggerStepThrough]
            set
            {
                m_unbindRuleFromUDDT = value;

                OnPropertyChanged("UnbindRuleFromUDDT");
            }
        }
        
        
        /// <summary>
        /// UnbindDefaultFromUDDT property description.
        /// </summary>
        public bool UnbindDefaultFromUDDT
        {
            [DebuggerStepThrough]
            get { return m_unbindDefaultFromUDDT; }
            [DebuggerStepThrough]
            set
            {
                m_unbindDefaultFromUDDT = value;

                OnPropertyChanged("UnbindDefaultFromUDDT");
            }
        }


        /// <summary>
        /// UnbindXmlCollectionFromColumn property description.
        /// </summary>
        public bool UnbindXmlCollectionFromColumn
        {
            [DebuggerStepThrough]
            get { return m_unbindXmlCollectionFromColumn; }
            [DebuggerStepThrough]
            set
            {
                m_unbindXmlCollectionFromColumn = value;

                OnPropertyChanged("UnbindXmlCollectionFromColumn");
            }
        }


        /// <summary>
        /// ClearTableFromFilestream property description.
        /// </summary>
        public bool ClearTableFromFilestream
        {
            [DebuggerStepThrough]
            get { return m_clearTableFromFilestream; }
            [DebuggerStepThrough]
            set
            {
                m_clearTableFromFilestream = value;

                OnPropertyChanged("ClearTableFromFilestream");
            }
        }


        /// <summary>
        /// ReplaceSparseColumnToSimple property description.
        /// </summary>
        public bool ReplaceSparseColumnToSimple
        {
            [DebuggerStepThrough]
            get { return m_replaceSparseColumnToSimple; }
            [DebuggerStepThrough]
            set
            {
                m_replaceSparseColumnToSimple = value;

                OnPropertyChanged("ReplaceSparseColumnToSimple");
            }
        }


        /// <summary>
        /// Gets or sets the Remove Xml Indexes value
        /// </summary>
        public bool RemoveXmlIndexes
        {
            [DebuggerStepThrough]
            get { return m_removeXmlIndexes; }
            [DebuggerStepThrough]
            set
            {
                m_removeXmlIndexes = value;

                OnPropertyChanged("RemoveXmlIndexes");
            }
        }


        /// <summary>
        /// Gets or sets the Remove Spatial Indexes value
        /// </summary>
        public bool RemoveSpatialIndexes
        {
            [DebuggerStepThrough]
            get { return m_removeSpatialIndexes; }
            [DebuggerStepThrough]
            set
            {
                m_removeSpatialIndexes = value;

                OnPropertyChanged("RemoveSpatialIndexes");
            }
        }


        /// <summary>
        /// Gets or sets the Remove CRL DMLTrigers value
        /// </summary>
        public bool RemoveCLRDMLTrigers
        {
            [DebuggerStepThrough]
            get { return m_removeCLRDMLTrigers; }
            [DebuggerStepThrough]
            set
            {
                m_removeCLRDMLTrigers = value;

                OnPropertyChanged("RemoveCLRDMLTrigers");
            }
        }


        /// <summary>
        /// Copies options from the source options.
        /// </summary>
        /// <param name="source">A source object copied from.</param>
        public override void Copy(ModelAdaptationOptions source)
        {
            // Assigns the backing fields instead of going through the properties, so copying
            // raises no change notifications. The source is dereferenced without a null check, so
            // it must not be null. All twelve fields are copied, and each assignment is
            // independent, so their order does not matter.
            m_useBaseTypes = source.m_useBaseTypes;
            m_convertDefaultBindingToDefaultConstraint = source.m_convertDefaultBindingToDefaultConstraint;
            m_unbindDefaultFromUDDT = source.m_unbindDefaultFromUDDT;
            m_convertRuleBindingToCheckConstraint = source.m_convertRuleBindingToCheckConstraint;
            m_unbindRuleFromUDDT = source.m_unbindRuleFromUDDT;
            m_unbindXmlCollectionFromColumn = source.m_unbindXmlCollectionFromColumn;
            m_createObjectMessages = source.m_createObjectMessages;
            m_clearTableFromFilestream = source.m_clearTableFromFilestream;
            m_removeXmlIndexes = source.m_removeXmlIndexes;
            m_removeSpatialIndexes = source.m_removeSpatialIndexes;
            m_replaceSparseColumnToSimple = source.m_replaceSparseColumnToSimple;
            m_removeCLRDMLTrigers = source.m_removeCLRDMLTrigers;
        }
        

        /// <summary>
        /// Indicates whether the current Options is equal to another Options.
        /// </summary>
        /// <param name="other">A Options to compare with this Options.</param>
        /// <returns>
        /// Returns true if the current Options is equal to the other parameter; otherwise, false.
        /// </returns>
        public override bool Equals(ModelAdaptationOptions other)
        {
            // A null argument is never equal. This check comes first so the field comparisons
            // below never dereference null.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // The same instance returns true at once, without comparing any fields.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares all twelve fields pairwise. The terms are not in declaration order, but
            // that only changes which mismatch ends the && chain first, not the result.
            return 
                other.m_useBaseTypes.Equals(m_useBaseTypes) &&
                other.m_convertRuleBindingToCheckConstraint.Equals(m_convertRuleBindingToCheckConstraint) &&
                other.m_unbindRuleFromUDDT.Equals(m_unbindRuleFromUDDT) &&
                other.m_convertDefaultBindingToDefaultConstraint.Equals(m_convertDefaultBindingToDefaultConstraint) &&
                other.m_unbindDefaultFromUDDT.Equals(m_unbindDefaultFromUDDT) &&
                other.m_unbindXmlCollectionFromColumn.Equals(m_unbindXmlCollectionFromColumn) &&
                other.m_createObjectMessages.Equals(m_createObjectMessages) &&
                other.m_clearTableFromFilestream.Equals(m_clearTableFromFilestream) &&
                other.m_removeSpatialIndexes.Equals(m_removeSpatialIndexes) &&
                other.m_removeXmlIndexes.Equals(m_removeXmlIndexes) &&
                other.m_replaceSparseColumnToSimple.Equals(m_replaceSparseColumnToSimple) &&
                other.m_removeCLRDMLTrigers.Equals(m_removeCLRDMLTrigers);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance, so false is returned before any type test.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact runtime type ModelAdaptationOptions, so any other object is
            // unequal, and the cast below cannot fail.
            if (obj.GetType() != typeof(ModelAdaptationOptions))
            {
                return false;
            }

            // Delegates to the typed overload. Its null and reference checks repeat the ones
            // above, which is harmless.
            return Equals((ModelAdaptationOptions)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Combines the flags with the multiply-by-397-then-XOR pattern over exactly the fields
            // Equals compares, so equal options always give equal hashes. Boolean.GetHashCode
            // gives 1 for true and 0 for false. With every flag at its default of true, the first
            // steps are 1, then (1 * 397) ^ 1 = 396, then (396 * 397) ^ 1 = 157213.
            int result = m_useBaseTypes.GetHashCode();
            // In an unchecked context the repeated products wrap around when they exceed Int32
            // instead of throwing. The hash stays deterministic for the same twelve flags.
            result = (result * 397) ^ m_convertRuleBindingToCheckConstraint.GetHashCode();
            result = (result * 397) ^ m_unbindRuleFromUDDT.GetHashCode();
            result = (result * 397) ^ m_convertDefaultBindingToDefaultConstraint.GetHashCode();
            result = (result * 397) ^ m_unbindDefaultFromUDDT.GetHashCode();
            result = (result * 397) ^ m_unbindXmlCollectionFromColumn.GetHashCode();
            result = (result * 397) ^ m_createObjectMessages.GetHashCode();
            result = (result * 397) ^ m_clearTableFromFilestream.GetHashCode();
            result = (result * 397) ^ m_removeSpatialIndexes.GetHashCode();
            result = (result * 397) ^ m_removeXmlIndexes.GetHashCode();
            result = (result * 397) ^ m_replaceSparseColumnToSimple.GetHashCode();
            result = (result * 397) ^ m_removeCLRDMLTrigers.GetHashCode();
            return result;
        }

        /// <summary>
        /// All twelve backing fields start as true. The parameterless constructor relies on these
        /// initializers, so every new instance begins with all adaptations enabled. That includes
        /// the instance the formatter creates before it overwrites the fields.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_useBaseTypes = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_convertRuleBindingToCheckConstraint = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_unbindRuleFromUDDT = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_convertDefaultBindingToDefaultConstraint = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_unbindDefaultFromUDDT = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_unbindXmlCollectionFromColumn = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_createObjectMessages = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_clearTableFromFilestream = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_removeSpatialIndexes = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_removeXmlIndexes = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_replaceSparseColumnToSimple = true;


        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private bool m_removeCLRDMLTrigers = true;


        /// <summary>
        /// Default constructor.
        /// </summary>
        public ModelAdaptationOptions()
        {
        }

        /// <summary>
        /// The class is private, so it is reached only through the SerializableFormatter attribute
        /// on the outer class. It uses a byte-sized compatibility value, unlike the Int16 versions
        /// handled by the CompatibilityClassFormatter-based formatters of the other option classes
        /// here.
        /// </summary>
        private sealed class Formatter :
            CompatibilityByteClassFormatter<ModelAdaptationOptions>
        {
            /// <summary>
            /// Serializes the value using the compatibility;
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <param name="writer">The writer used to write serialized value.</param>
            protected override void ProtectedSerializeTo(ModelAdaptationOptions value, BinaryWriter writer)
            {
                // Each BinaryWriter.Write(bool) call emits one byte, so the payload is twelve
                // bytes. The write order defines the stream layout and must match
                // ProtectedDeserializeFrom exactly.
                writer.Write(value.m_useBaseTypes);
                writer.Write(value.m_convertRuleBindingToCheckConstraint);
                writer.Write(value.m_unbindRuleFromUDDT);
                writer.Write(value.m_convertDefaultBindingToDefaultConstraint);
                writer.Write(value.m_unbindDefaultFromUDDT);
                writer.Write(value.m_unbindXmlCollectionFromColumn);
                // ClearTableFromFilestream is written before CreateObjectMessages, the reverse of
                // their declaration order. The reader uses the same order, so changing only one
                // side would swap the two flags in stored data.
                writer.Write(value.m_clearTableFromFilestream);
                writer.Write(value.m_createObjectMessages);
                writer.Write(value.m_removeSpatialIndexes);
                writer.Write(value.m_removeXmlIndexes);
                writer.Write(value.m_replaceSparseColumnToSimple);
                writer.Write(value.m_removeCLRDMLTrigers);
            }

            /// <summary>
            /// Deserializes the value using the compatibility;
            /// </summary>
            /// <param name="compatibility">Compatibility for serialized value</param>
            /// <param name="reader">The reader used to read the serialized stream</param>
            /// <returns>The deserialized value</returns>
            protected override ModelAdaptationOptions
                ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
            {
                // Starts from a fresh instance with all-true defaults, then overwrites every field
                // from the stream. The compatibility argument is not consulted, so any stream is
                // read as exactly twelve booleans.
                ModelAdaptationOptions options = new ModelAdaptationOptions();
                options.m_useBaseTypes = reader.ReadBoolean();
                options.m_convertRuleBindingToCheckConstraint = reader.ReadBoolean();
                options.m_unbindRuleFromUDDT = reader.ReadBoolean();
                options.m_convertDefaultBindingToDefaultConstraint = reader.ReadBoolean();
                options.m_unbindDefaultFromUDDT = reader.ReadBoolean();
                options.m_unbindXmlCollectionFromColumn = reader.ReadBoolean();
                // Mirrors the writer: the seventh byte is ClearTableFromFilestream and the eighth
                // is CreateObjectMessages.
                options.m_clearTableFromFilestream = reader.ReadBoolean();
                options.m_createObjectMessages = reader.ReadBoolean();
                options.m_removeSpatialIndexes = reader.ReadBoolean();
                options.m_removeXmlIndexes = reader.ReadBoolean();
                options.m_replaceSparseColumnToSimple = reader.ReadBoolean();
                options.m_removeCLRDMLTrigers = reader.ReadBoolean();
                return options;
            }

            /// <summary>
            /// Gets the current compatibility version of the serialized value.
            /// </summary>
            /// <param name="value">Serialized value</param>
            /// <returns>The compatibility</returns>
            protected override byte GetCompatibilityVersion(ModelAdaptationOptions value)
            {
                // Every value is reported as version 1, returned as a byte to match the
                // compatibility type that ProtectedDeserializeFrom receives.
                return 1;
            }
        }
    }
}
