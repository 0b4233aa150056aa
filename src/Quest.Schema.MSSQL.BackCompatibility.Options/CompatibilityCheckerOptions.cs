/*
 * Stores two boolean switches and makes them serializable through a nested formatter. The
 * formatter writes both flags in a fixed order and reads them back according to a compatibility
 * byte. Each property setter stores its value and then calls OnPropertyChanged with the property
 * name. Copy, Equals and GetHashCode all work over the same two fields, so a new field has to be
 * added to each of them and to both formatter methods.
 */
#region Usings

using System;
using System.IO;
using Quest.Shared.Serialization;

#endregion

namespace Quest.Schema.MSSQL.BackCompatibility.Options
{
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class CompatibilityCheckerOptions : OptionsBase<CompatibilityCheckerOptions>
    {
        private sealed class Formatter : CompatibilityByteClassFormatter<CompatibilityCheckerOptions>
        {
            /// <summary>
            /// Writes the property-messages flag first and the object-messages flag second.
            /// ProtectedDeserializeFrom reads them in the same order, so swapping these two lines
            /// would swap the two values when a record is read back.
            /// </summary>
            protected override void ProtectedSerializeTo(CompatibilityCheckerOptions value, BinaryWriter writer)
            {
                writer.Write(value.m_createNotSupportedPropertyMessages);
                writer.Write(value.m_createNotSupportedObjectMessages);
            }

            protected override CompatibilityCheckerOptions ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
            {
                var instance = new CompatibilityCheckerOptions();
                instance.m_createNotSupportedPropertyMessages = reader.ReadBoolean();
                // With a compatibility value below 2 only one boolean is read, and the
                // object-messages flag keeps the false it has on a new instance.
                if (compatibility >= 2)
                    instance.m_createNotSupportedObjectMessages = reader.ReadBoolean();
                return instance;
            }

            protected override byte GetCompatibilityVersion(CompatibilityCheckerOptions value)
            {
                // Passed to the base formatter for every value. The check in
                // ProtectedDeserializeFrom treats 2 as the layout that holds both booleans, which
                // is exactly what ProtectedSerializeTo writes.
                return 2;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_createNotSupportedObjectMessages;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool m_createNotSupportedPropertyMessages;

        public bool CreateNotSupportedPropertyMessages
        {
            get { return m_createNotSupportedPropertyMessages; }
            set { m_createNotSupportedPropertyMessages = value; OnPropertyChanged("CreateNotSupportedPropertyMessages"); }
        }

        public bool CreateNotSupportedObjectMessages
        {
            get { return m_createNotSupportedObjectMessages; }
            set { m_createNotSupportedObjectMessages = value; OnPropertyChanged("CreateNotSupportedObjectMessages"); }
        }

        public override void Copy(CompatibilityCheckerOptions source)
        {
            m_createNotSupportedPropertyMessages = source.m_createNotSupportedPropertyMessages;
            m_createNotSupportedObjectMessages = source.m_createNotSupportedObjectMessages;
        }

        public override bool Equals(CompatibilityCheckerOptions other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.m_createNotSupportedPropertyMessages.Equals(m_createNotSupportedPropertyMessages) && other.m_createNotSupportedObjectMessages.Equals(m_createNotSupportedObjectMessages);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares exact runtime types before the cast. Because the class is sealed, this only
            // turns away objects of other types.
            if (obj.GetType() != typeof (CompatibilityCheckerOptions)) return false;
            return Equals((CompatibilityCheckerOptions) obj);
        }

        public override int GetHashCode()
        {
            // bool.GetHashCode gives 1 or 0, so the result is one of 0, 1, 396 or 397. For
            // example, property true and object false gives 1*397 ^ 0 = 397, and both true gives
            // 397 ^ 1 = 396.
            return (m_createNotSupportedPropertyMessages.GetHashCode()*397) ^ m_createNotSupportedObjectMessages.GetHashCode();
        }

        public CompatibilityCheckerOptions()
        {
        }
    }
}
