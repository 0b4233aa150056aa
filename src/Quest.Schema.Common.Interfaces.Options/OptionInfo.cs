/*
 * Describes one option as an immutable group, name and default, and serves as a typed key.
 * OptionsStorage keys values by this instance, and Equals is not overridden. So two options with
 * an equal group and name are still separate keys. Set accepts an option only if its group is the
 * very instance the storage was built with.
 */
using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// One option: the group it belongs to, its name and its default value.
    /// </summary>
    public sealed class OptionInfo<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly OptionGroupInfo m_group;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly String m_name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_defaultValue;

        public OptionInfo(OptionGroupInfo group, String name, T defaultValue)
        {
            m_group = group;
            m_name = name;
            m_defaultValue = defaultValue;
        }

        public OptionGroupInfo Group
        {
            [DebuggerStepThrough]
            get { return m_group; }
        }

        public String Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public T DefaultValue
        {
            [DebuggerStepThrough]
            get { return m_defaultValue; }
        }
    }
}
