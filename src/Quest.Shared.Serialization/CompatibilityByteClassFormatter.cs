using System;
using System.IO;

namespace Quest.Shared.Serialization
{
    /// <summary>
    /// Formatter that writes a Byte compatibility version before the value, and hands the version read to the reading code.
    /// </summary>
    public abstract class CompatibilityByteClassFormatter<T> : Formatter<T> where T : class
    {
        public override void SerializeTo(T value, BinaryWriter writer)
        {
            writer.Write(GetCompatibilityVersion(value));
            ProtectedSerializeTo(value, writer);
        }

        public override T DeserializeFrom(BinaryReader reader)
        {
            return ProtectedDeserializeFrom(reader.ReadByte(), reader);
        }

        protected abstract Byte GetCompatibilityVersion(T value);

        protected abstract void ProtectedSerializeTo(T value, BinaryWriter writer);

        protected abstract T ProtectedDeserializeFrom(Byte compatibility, BinaryReader reader);
    }
}
