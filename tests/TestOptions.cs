using System;
using System.IO;
using System.Reflection;
using Quest.Shared.Serialization;
using Xunit;

namespace Quest.Schema.MSSQL.BackCompatibility.Tests
{
    /// <summary>
    /// Helpers that set options away from their defaults, compare them, and save and load them.
    /// </summary>
    internal static class TestOptions
    {
        /// <summary>
        /// Sets every settable property to a value other than its default.
        /// </summary>
        public static T AwayFromDefaults<T>(T options)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (!property.CanWrite)
                    continue;
                Object value = property.GetValue(options);
                // Each string property gets its own name in its value, so two string fields
                // swapped during saving or loading would fail the comparison.
                property.SetValue(options, value is Boolean flag ? !flag
                    : value is Byte ? (Byte)110
                    : value is Version ? new Version(11, 0, 2100)
                    : property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, 7)
                    : (Object)("Changed " + property.Name));
            }
            return options;
        }

        public static void AssertSameProperties<T>(T expected, T actual)
        {
            // Read-only properties are compared too, though AwayFromDefaults leaves them
            // unchanged.
            foreach (PropertyInfo property in typeof(T).GetProperties())
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
        }

        public static T RoundTrip<T>(T value)
        {
            // Saves with the same formatter that Load reads with.
            return Load<T>(writer => Formatters.GetFormatter<T>().SerializeTo(value, writer));
        }

        /// <summary>
        /// Loads a value from the bytes that <paramref name="write"/> writes, and checks that all of them were read.
        /// </summary>
        public static T Load<T>(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            write(new BinaryWriter(stream));
            // Rewinds so reading starts at the first written byte.
            stream.Position = 0;
            T value = Formatters.GetFormatter<T>().DeserializeFrom(new BinaryReader(stream));
            // Fails if the formatter left written bytes unread.
            Assert.Equal(stream.Length, stream.Position);
            return value;
        }
    }
}
