/*
 * Declares the options every platform shares as static OptionInfo fields, nested under the same
 * group names as OptionGroups.Model. Each field ties one shared OptionGroupInfo instance to a name
 * and a default. OptionsStorage.Set accepts the option only when the storage was built with that
 * same group instance. Get returns the default declared here when no value was set. The SQL Server
 * Model class adds further fields to these same groups.
 */
using System;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// Options that every platform has; each default is that of the old options class.
    /// </summary>
    public static class CommonOptions
    {
        public static class Model
        {
            public static class Load
            {
                /// <summary>
                /// Shares the Load group with the SQL Server Load options, so a storage holding
                /// that group accepts both kinds.
                /// </summary>
                public static readonly OptionInfo<Boolean> LoadDepends = new OptionInfo<Boolean>(OptionGroups.Model.Load, "LoadDepends", true);
                public static readonly OptionInfo<Boolean> StoreInMemory = new OptionInfo<Boolean>(OptionGroups.Model.Load, "StoreInMemory", false);
            }

            public static class Sync
            {
                public static readonly OptionInfo<Boolean> IncludeDependentObjects = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "IncludeDependentObjects", true);
                /// <summary>
                /// Because the default is String.Empty, Get returns an empty path rather than null
                /// when the option was never set.
                /// </summary>
                public static readonly OptionInfo<String> GenerationFilePath = new OptionInfo<String>(OptionGroups.Model.Sync, "GenerationFilePath", String.Empty);
            }

            public static class DDLScripting
            {
                public static readonly OptionInfo<Boolean> PrintObjectHeaders = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "PrintObjectHeaders", true);
                public static readonly OptionInfo<Boolean> DropIfExists = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "DropIfExists", true);
                /// <summary>
                /// Not the same option as Sync.IncludeDependentObjects. It has a different name,
                /// group instance and default (false rather than true), so setting one leaves the
                /// other unchanged.
                /// </summary>
                public static readonly OptionInfo<Boolean> IncludeDependObjects = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "IncludeDependObjects", false);
                public static readonly OptionInfo<Boolean> IncludePropertyDefaults = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "IncludePropertyDefaults", true);
            }
        }
    }
}
