using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// Keeps the values of the options of some groups for one platform.
    /// </summary>
    public sealed class OptionsStorage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ProviderPlatforms m_platform;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly OptionGroupInfo[] m_groupInfos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<Object, Object> m_values = new Dictionary<Object, Object>();

        public OptionsStorage(ProviderPlatforms platform, params OptionGroupInfo[] groupInfos)
        {
            m_platform = platform;
            m_groupInfos = groupInfos;
        }

        public ProviderPlatforms Platform
        {
            [DebuggerStepThrough]
            get { return m_platform; }
        }

        /// <summary>
        /// Keeps the value of an option of one of the storage's groups.
        /// </summary>
        public void Set<T>(OptionInfo<T> option, T value)
        {
            if (Array.IndexOf(m_groupInfos, option.Group) < 0)
                throw new ArgumentException(String.Format("The option {0} is of the group {1}, which this storage does not hold.", option.Name, option.Group.Name), "option");
            m_values[option] = value;
        }

        /// <summary>
        /// Gives the value set for the option, else its default.
        /// </summary>
        public T Get<T>(OptionInfo<T> option)
        {
            Object value;
            return m_values.TryGetValue(option, out value) ? (T)value : option.DefaultValue;
        }
    }
}
