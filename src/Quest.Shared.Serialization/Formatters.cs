/*
 * Picks a formatter by type. String, Version and enums have built-in formatters. Any other type
 * must name its formatter through SerializableFormatterAttribute, or GetFormatter throws
 * NotSupportedException. The Version formatter writes through the String formatter, so a Version
 * is stored as a flagged string.
 */
using System;
using System.IO;
using System.Reflection;

namespace Quest.Shared.Serialization
{
    /// <summary>
    /// Gives the formatter of a type: String, Version, any enum, or a type that names its own by <see cref="SerializableFormatterAttribute"/>.
    /// </summary>
    public static class Formatters
    {
        public static Formatter<T> GetFormatter<T>()
        {
            Type type = typeof(T);
            if (type == typeof(String))
                return (Formatter<T>)(Object)new StringFormatter();
            if (type == typeof(Version))
                return (Formatter<T>)(Object)new VersionFormatter();
            if (type.IsEnum)
                return new EnumFormatter<T>();

            // The attribute is declared with Inherited = false. A subclass without its own
            // attribute therefore finds none and throws.
            var attribute = type.GetCustomAttribute<SerializableFormatterAttribute>();
            if (attribute == null)
                throw new NotSupportedException(String.Format("The type {0} has no formatter.", type));
            // Passing true allows a non-public parameterless constructor. If FormatterType is not
            // a Formatter<T>, the cast throws InvalidCastException.
            return (Formatter<T>)Activator.CreateInstance(attribute.FormatterType, true);
        }

        /// <summary>
        /// Writes whether the string is null, then the string itself.
        /// </summary>
        private sealed class StringFormatter : Formatter<String>
        {
            public override void SerializeTo(String value, BinaryWriter writer)
            {
                // The flag lets null round-trip. Null writes one false byte. "ab" writes true, a
                // length prefix of 2, then two UTF-8 bytes: 4 bytes in all.
                writer.Write(value != null);
                if (value != null)
                    writer.Write(value);
            }

            public override String DeserializeFrom(BinaryReader reader)
            {
                return reader.ReadBoolean() ? reader.ReadString() : null;
            }
        }

        private sealed class VersionFormatter : Formatter<Version>
        {
            private readonly StringFormatter m_stringFormatter = new StringFormatter();

            public override void SerializeTo(Version value, BinaryWriter writer)
            {
                // A Version is written as its text, for example 1.2.3 as "1.2.3". Reading parses
                // that text back with new Version.
                m_stringFormatter.SerializeTo(value == null ? null : value.ToString(), writer);
            }

            public override Version DeserializeFrom(BinaryReader reader)
            {
                String text = m_stringFormatter.DeserializeFrom(reader);
                return text == null ? null : new Version(text);
            }
        }

        /// <summary>
        /// Writes an enum value as an Int64.
        /// </summary>
        private sealed class EnumFormatter<T> : Formatter<T>
        {
            public override void SerializeTo(T value, BinaryWriter writer)
            {
                // Every enum takes eight bytes, whatever its underlying type.
                writer.Write(Convert.ToInt64(value));
            }

            public override T DeserializeFrom(BinaryReader reader)
            {
                // Enum.ToObject accepts numbers that no enum member names, so such a value comes
                // back unnamed instead of failing.
                return (T)Enum.ToObject(typeof(T), reader.ReadInt64());
            }
        }
    }
}
