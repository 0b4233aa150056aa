using System;
using System.IO;

namespace Quest.Shared.Serialization
{
    /// <summary>
    /// Formatter that writes an Int16 compatibility version before the value, and hands the version read to the reading code.
    /// </summary>
    public abstract class CompatibilityClassFormatter<T> : Formatter<T> where T : class
    {
        public override void SerializeTo(T value, BinaryWriter writer)
        {
            writer.Write(GetCompatibilityVersion(value));
            ProtectedSerializeTo(value, writer);
        }

        public override T DeserializeFrom(BinaryReader reader)
        {
            return ProtectedDeserializeFrom(reader.ReadInt16(), reader);
        }

        protected abstract Int16 GetCompatibilityVersion(T value);

        protected abstract void ProtectedSerializeTo(T value, BinaryWriter writer);

        protected abstract T ProtectedDeserializeFrom(Int16 compatibility, BinaryReader reader);
    }
}
