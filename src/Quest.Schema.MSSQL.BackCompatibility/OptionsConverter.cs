/*
 * Extension methods that turn each options class into an OptionsStorage for the SQL Server
 * platform, with one overload per option group: model load, compare, sync and DDL scripting. Each
 * overload first creates the storage for its group. It returns that storage with no values set
 * when the input is null, and otherwise copies each listed property into it under a matching key.
 * Keys come from both CommonOptions.Model and Model, and every overload mixes the two.
 */
using System;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.MSSQL.BackCompatibility.Options;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Quest.Schema.MSSQL.Interfaces.Options;

namespace Quest.Schema.MSSQL.BackCompatibility
{
    public static class OptionsConverter
    {
	    /// <summary>
	    /// The storage is scoped to the load group, and only the properties named in the Set calls
	    /// below are transferred, so a new property on the input has no effect here until a
	    /// matching Set is added.
	    /// </summary>
	    public static OptionsStorage Convert(this LoadModelOptions options)
	    {
			// The named arguments fix the platform and the group once per storage; the other
			// overloads differ only in the group.
			var storage = new OptionsStorage(platform: Shared.ProviderPlatforms.SqlServerMssql, groupInfos: Common.Interfaces.OptionGroups.Model.Load);

		    // A null input is not an error: the caller gets the bare storage, with platform and
		    // group set and no values.
		    if (options == null)
				return storage;

			// LoadDepends and StoreInMemory use CommonOptions keys; the other six use Model.Load
			// keys.
			storage.Set(CommonOptions.Model.Load.LoadDepends, options.LoadDepends);
			storage.Set(CommonOptions.Model.Load.StoreInMemory, options.StoreInMemory);
			storage.Set(Model.Load.LoadDependType, options.LoadDependType);
			storage.Set(Model.Load.IgnorePermissions, options.IgnorePermissions);
			storage.Set(Model.Load.IgnoreExtendedProperties, options.IgnoreExtendedProperties);
			storage.Set(Model.Load.IgnoreStatistics, options.IgnoreStatistics);
			storage.Set(Model.Load.IgnorePartitions, options.IgnorePartitions);
			storage.Set(Model.Load.EmptyForeignKeyReferencedColumns, options.EmptyForeignKeyReferencedColumns);

			return storage;
	    }

		/// <summary>
		/// Reads all thirteen flags through the public getters. A CompareOptions deserialized from
		/// a compatibility 1 stream therefore passes IgnoreUserSecurityMapping as true and
		/// IgnoreDataspaces as false.
		/// </summary>
		public static OptionsStorage Convert(this CompareOptions options)
		{
			var storage = new OptionsStorage(platform: Shared.ProviderPlatforms.SqlServerMssql, groupInfos: Common.Interfaces.OptionGroups.Model.Compare);

			if (options == null)
				return storage;

			storage.Set(Model.Compare.IgnoreFillFactor, options.IgnoreFillFactor);
			storage.Set(Model.Compare.IgnoreCollation, options.IgnoreCollation);
			storage.Set(Model.Compare.IgnoreColumnOrder, options.IgnoreColumnOrder);
			storage.Set(Model.Compare.IgnoreIdentitySeedIncrement, options.IgnoreIdentitySeedIncrement);
			storage.Set(Model.Compare.IgnoreAnsiNullsAndQuotedId, options.IgnoreAnsiNullsAndQuotedId);
			storage.Set(Model.Compare.IgnoreSystemConstraintNames, options.IgnoreSystemConstraintNames);
			storage.Set(Model.Compare.IgnoreCommentsAndWhitespaces, options.IgnoreCommentsAndWhitespaces);
			storage.Set(Model.Compare.IgnorePermissions, options.IgnorePermissions);
			storage.Set(Model.Compare.IgnoreExtendedProperties, options.IgnoreExtendedProperties);
			storage.Set(Model.Compare.IgnoreStatistics, options.IgnoreStatistics);
			storage.Set(Model.Compare.IgnorePartitions, options.IgnorePartitions);
			storage.Set(Model.Compare.IgnoreUserSecurityMapping, options.IgnoreUserSecurityMapping);
			storage.Set(Model.Compare.IgnoreDataspaces, options.IgnoreDataspaces);

			return storage;
		}

		public static OptionsStorage Convert(this SyncScriptOptions options)
		{
			var storage = new OptionsStorage(platform: Shared.ProviderPlatforms.SqlServerMssql, groupInfos: Common.Interfaces.OptionGroups.Model.Sync);

			if (options == null)
				return storage;

			// The first two keys come from CommonOptions, the remaining eight from Model.Sync.
			storage.Set(CommonOptions.Model.Sync.IncludeDependentObjects, options.IncludeDependentObjects);
			storage.Set(CommonOptions.Model.Sync.GenerationFilePath, options.GenerationFilePath);
			storage.Set(Model.Sync.AllowCreateSecurityObjects, options.AllowCreateSecurityObjects);
			storage.Set(Model.Sync.AllowStubEncryptedObjects, options.AllowStubEncryptedObjects);
			storage.Set(Model.Sync.AddTransactionAndErrorChecks, options.AddTransactionAndErrorChecks);
			storage.Set(Model.Sync.NullToNotNullValueStrategy, options.NullToNotNullValueStrategy);
			storage.Set(Model.Sync.IgnoreLosingData, options.IgnoreLosingData);
			storage.Set(Model.Sync.ExcludeCollation, options.ExcludeCollation);
			storage.Set(Model.Sync.ExcludePermissions, options.ExcludePermissions);
			storage.Set(Model.Sync.ExcludeExtendedProperties, options.ExcludeExtendedProperties);

			return storage;
		}

		/// <summary>
		/// Maps twenty-one settings: four under CommonOptions.Model.DDLScripting and seventeen
		/// under Model.DDLScripting.
		/// </summary>
		public static OptionsStorage Convert(this DDLScriptingOptions options)
		{
			var storage = new OptionsStorage(platform: Shared.ProviderPlatforms.SqlServerMssql, groupInfos: Common.Interfaces.OptionGroups.Model.DDLScripting);

			if (options == null)
				return storage;

			storage.Set(CommonOptions.Model.DDLScripting.PrintObjectHeaders, options.PrintObjectHeaders);
			storage.Set(CommonOptions.Model.DDLScripting.DropIfExists, options.DropIfExists);
			storage.Set(CommonOptions.Model.DDLScripting.IncludeDependObjects, options.IncludeDependObjects);
			storage.Set(CommonOptions.Model.DDLScripting.IncludePropertyDefaults, options.IncludePropertyDefaults);
			storage.Set(Model.DDLScripting.ScriptBindings, options.ScriptBindings);
			storage.Set(Model.DDLScripting.SchemaQualify, options.SchemaQualify);
			storage.Set(Model.DDLScripting.GenerateUseDatabase, options.GenerateUseDatabase);
			storage.Set(Model.DDLScripting.ScriptPermissions, options.ScriptPermissions);
			storage.Set(Model.DDLScripting.ScriptExtendedProperties, options.ScriptExtendedProperties);
			storage.Set(Model.DDLScripting.ScriptAuthorization, options.ScriptAuthorization);
			storage.Set(Model.DDLScripting.ScriptIdentity, options.ScriptIdentity);
			storage.Set(Model.DDLScripting.ScriptCollation, options.ScriptCollation);
			storage.Set(Model.DDLScripting.ScriptIndexes, options.ScriptIndexes);
			storage.Set(Model.DDLScripting.ScriptTriggers, options.ScriptTriggers);
			storage.Set(Model.DDLScripting.ScriptPrimaryKeys, options.ScriptPrimaryKeys);
			storage.Set(Model.DDLScripting.ScriptUniqueKeys, options.ScriptUniqueKeys);
			storage.Set(Model.DDLScripting.ScriptCheckConstraints, options.ScriptCheckConstraints);
			storage.Set(Model.DDLScripting.ScriptDefaultConstraints, options.ScriptDefaultConstraints);
			storage.Set(Model.DDLScripting.ScriptStatistics, options.ScriptStatistics);
			storage.Set(Model.DDLScripting.ScriptStatisticHistograms, options.ScriptStatisticHistograms);
			storage.Set(Model.DDLScripting.ScriptRoleMembers, options.ScriptRoleMembers);

			return storage;
		}
    }
}
