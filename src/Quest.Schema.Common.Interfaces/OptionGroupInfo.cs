using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// A group of options, known by its name.
    /// </summary>
    public sealed class OptionGroupInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly String m_name;

        public OptionGroupInfo(String name)
        {
            m_name = name;
        }

        public String Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }
    }
}
