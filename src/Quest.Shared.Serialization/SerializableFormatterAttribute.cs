using System;
using System.Diagnostics;

namespace Quest.Shared.Serialization
{
    /// <summary>
    /// Names the formatter that saves and loads the class it is put on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public sealed class SerializableFormatterAttribute : Attribute
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type m_formatterType;

        public SerializableFormatterAttribute(Type formatterType)
        {
            m_formatterType = formatterType;
        }

        /// <summary>
        /// Gets the type of the formatter, a <see cref="Formatter{T}"/> of the class.
        /// </summary>
        public Type FormatterType
        {
            [DebuggerStepThrough]
            get { return m_formatterType; }
        }
    }
}
