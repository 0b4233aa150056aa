/*
 * Declares the SQL Server options as static OptionInfo fields in the same shared groups as
 * CommonOptions. A storage built with a group can therefore hold common and SQL Server options of
 * that group side by side. Get on any field returns its default here until a value is set. Get
 * never checks the group, so it gives the default even for an option whose group the storage does
 * not hold. Only Set enforces the storage's groups, throwing ArgumentException otherwise.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.MSSQL.Interfaces.Dependencies;

namespace Quest.Schema.MSSQL.Interfaces.Options
{
    /// <summary>
    /// The SQL Server options of each group; each default is that of the old options class.
    /// </summary>
    public static class Model
    {
        /// <summary>
        /// These fields use OptionGroups.Model.Load, the same group as
        /// CommonOptions.Model.Load.LoadDepends and StoreInMemory.
        /// </summary>
        public static class Load
        {
            /// <summary>
            /// The enum type carries through Get, which casts the stored Object back to
            /// DependLoadTypes. Unset, it returns DependLoadTypes.All.
            /// </summary>
            public static readonly OptionInfo<DependLoadTypes> LoadDependType = new OptionInfo<DependLoadTypes>(OptionGroups.Model.Load, "LoadDependType", DependLoadTypes.All);
            /// <summary>
            /// Shares its name with Compare.IgnorePermissions but is a separate instance in another
            /// group. Setting this one leaves Get on the Compare option at its own default.
            /// </summary>
            public static readonly OptionInfo<Boolean> IgnorePermissions = new OptionInfo<Boolean>(OptionGroups.Model.Load, "IgnorePermissions", false);
            public static readonly OptionInfo<Boolean> IgnoreExtendedProperties = new OptionInfo<Boolean>(OptionGroups.Model.Load, "IgnoreExtendedProperties", false);
            public static readonly OptionInfo<Boolean> IgnoreStatistics = new OptionInfo<Boolean>(OptionGroups.Model.Load, "IgnoreStatistics", false);
            public static readonly OptionInfo<Boolean> IgnorePartitions = new OptionInfo<Boolean>(OptionGroups.Model.Load, "IgnorePartitions", false);
            public static readonly OptionInfo<Boolean> EmptyForeignKeyReferencedColumns = new OptionInfo<Boolean>(OptionGroups.Model.Load, "EmptyForeignKeyReferencedColumns", false);
        }

        /// <summary>
        /// Every field here is typed Boolean and defaults to false, except
        /// IgnoreSystemConstraintNames and IgnoreUserSecurityMapping.
        /// </summary>
        public static class Compare
        {
            public static readonly OptionInfo<Boolean> IgnoreFillFactor = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreFillFactor", false);
            public static readonly OptionInfo<Boolean> IgnoreCollation = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreCollation", false);
            public static readonly OptionInfo<Boolean> IgnoreColumnOrder = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreColumnOrder", false);
            public static readonly OptionInfo<Boolean> IgnoreIdentitySeedIncrement = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreIdentitySeedIncrement", false);
            public static readonly OptionInfo<Boolean> IgnoreAnsiNullsAndQuotedId = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreAnsiNullsAndQuotedId", false);
            /// <summary>
            /// Defaults to true. A storage where it was never set returns true, not false.
            /// </summary>
            public static readonly OptionInfo<Boolean> IgnoreSystemConstraintNames = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreSystemConstraintNames", true);
            public static readonly OptionInfo<Boolean> IgnoreCommentsAndWhitespaces = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreCommentsAndWhitespaces", false);
            public static readonly OptionInfo<Boolean> IgnorePermissions = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnorePermissions", false);
            public static readonly OptionInfo<Boolean> IgnoreExtendedProperties = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreExtendedProperties", false);
            public static readonly OptionInfo<Boolean> IgnoreStatistics = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreStatistics", false);
            public static readonly OptionInfo<Boolean> IgnorePartitions = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnorePartitions", false);
            /// <summary>
            /// Also defaults to true, like IgnoreSystemConstraintNames.
            /// </summary>
            public static readonly OptionInfo<Boolean> IgnoreUserSecurityMapping = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreUserSecurityMapping", true);
            public static readonly OptionInfo<Boolean> IgnoreDataspaces = new OptionInfo<Boolean>(OptionGroups.Model.Compare, "IgnoreDataspaces", false);
        }

        /// <summary>
        /// These fields share OptionGroups.Model.Sync with CommonOptions.Model.Sync. One storage
        /// built with that group answers for GenerationFilePath and ExcludePermissions alike, as
        /// the example program prints.
        /// </summary>
        public static class Sync
        {
            public static readonly OptionInfo<Boolean> AllowCreateSecurityObjects = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "AllowCreateSecurityObjects", false);
            public static readonly OptionInfo<Boolean> AllowStubEncryptedObjects = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "AllowStubEncryptedObjects", false);
            /// <summary>
            /// Defaults to true, the only Boolean in this group that does.
            /// </summary>
            public static readonly OptionInfo<Boolean> AddTransactionAndErrorChecks = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "AddTransactionAndErrorChecks", true);
            /// <summary>
            /// Stored as an Object and cast back to NullToNotNullValueStrategies by Get. Set takes
            /// only that enum type, so the cast matches.
            /// </summary>
            public static readonly OptionInfo<NullToNotNullValueStrategies> NullToNotNullValueStrategy = new OptionInfo<NullToNotNullValueStrategies>(OptionGroups.Model.Sync, "NullToNotNullValueStrategy", NullToNotNullValueStrategies.Default);
            public static readonly OptionInfo<Boolean> IgnoreLosingData = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "IgnoreLosingData", false);
            public static readonly OptionInfo<Boolean> ExcludeCollation = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "ExcludeCollation", false);
            /// <summary>
            /// Unset, Get returns false. A true comes back only if the value was set in the
            /// storage.
            /// </summary>
            public static readonly OptionInfo<Boolean> ExcludePermissions = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "ExcludePermissions", false);
            public static readonly OptionInfo<Boolean> ExcludeExtendedProperties = new OptionInfo<Boolean>(OptionGroups.Model.Sync, "ExcludeExtendedProperties", false);
        }

        /// <summary>
        /// These fields use OptionGroups.Model.DDLScripting, shared with
        /// CommonOptions.Model.DDLScripting.
        /// </summary>
        public static class DDLScripting
        {
            public static readonly OptionInfo<Boolean> ScriptBindings = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptBindings", false);
            /// <summary>
            /// Defaults to true. In this group so do GenerateUseDatabase, ScriptAuthorization,
            /// ScriptIdentity and ScriptRoleMembers; the rest default to false.
            /// </summary>
            public static readonly OptionInfo<Boolean> SchemaQualify = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "SchemaQualify", true);
            public static readonly OptionInfo<Boolean> GenerateUseDatabase = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "GenerateUseDatabase", true);
            public static readonly OptionInfo<Boolean> ScriptPermissions = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptPermissions", false);
            public static readonly OptionInfo<Boolean> ScriptExtendedProperties = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptExtendedProperties", false);
            public static readonly OptionInfo<Boolean> ScriptAuthorization = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptAuthorization", true);
            public static readonly OptionInfo<Boolean> ScriptIdentity = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptIdentity", true);
            public static readonly OptionInfo<Boolean> ScriptCollation = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptCollation", false);
            /// <summary>
            /// Like the other constraint and index options below, it defaults to false and returns
            /// false until set.
            /// </summary>
            public static readonly OptionInfo<Boolean> ScriptIndexes = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptIndexes", false);
            public static readonly OptionInfo<Boolean> ScriptTriggers = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptTriggers", false);
            public static readonly OptionInfo<Boolean> ScriptPrimaryKeys = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptPrimaryKeys", false);
            public static readonly OptionInfo<Boolean> ScriptUniqueKeys = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptUniqueKeys", false);
            public static readonly OptionInfo<Boolean> ScriptCheckConstraints = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptCheckConstraints", false);
            public static readonly OptionInfo<Boolean> ScriptDefaultConstraints = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptDefaultConstraints", false);
            public static readonly OptionInfo<Boolean> ScriptStatistics = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptStatistics", false);
            public static readonly OptionInfo<Boolean> ScriptStatisticHistograms = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptStatisticHistograms", false);
            /// <summary>
            /// Defaults to true, unlike the neighbouring Script options.
            /// </summary>
            public static readonly OptionInfo<Boolean> ScriptRoleMembers = new OptionInfo<Boolean>(OptionGroups.Model.DDLScripting, "ScriptRoleMembers", true);
        }
    }
}
