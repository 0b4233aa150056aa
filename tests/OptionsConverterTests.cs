/*
 * Verifies that Convert turns each old-style options class into an OptionsStorage for
 * SqlServerMssql holding the same values under the matching option keys. Each AssertHolds overload
 * reads every option back through OptionsStorage.Get and compares it with the old property; common
 * keys come from CommonOptions.Model and the others from Model. Because Get returns an option's
 * DefaultValue when nothing was set, the conversion tests first move every property away from a
 * fresh instance's value, so an option Convert skipped would show up as a mismatch. Further tests
 * cover converting a null options object and a storage refusing an option from a group it was not
 * built with.
 */
using System;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.MSSQL.BackCompatibility.Options;
using Quest.Schema.MSSQL.Interfaces.Options;
using Quest.Shared;
using Xunit;
using static Quest.Schema.MSSQL.BackCompatibility.Tests.TestOptions;

namespace Quest.Schema.MSSQL.BackCompatibility.Tests
{
    public class OptionsConverterTests
    {
        /// <summary>
        /// Each line pairs one old property with its key, and an option left out of the list is not
        /// checked at all, so a property added to the old class needs a matching line here to be
        /// covered.
        /// </summary>
        private static void AssertHolds(LoadModelOptions options, OptionsStorage storage)
        {
            // Platform is asserted in every overload because OptionsStorage fixes it in a readonly
            // field at construction and it cannot change afterwards.
            Assert.Equal(ProviderPlatforms.SqlServerMssql, storage.Platform);
            Assert.Equal(options.LoadDepends, storage.Get(CommonOptions.Model.Load.LoadDepends));
            Assert.Equal(options.StoreInMemory, storage.Get(CommonOptions.Model.Load.StoreInMemory));
            Assert.Equal(options.LoadDependType, storage.Get(Model.Load.LoadDependType));
            Assert.Equal(options.IgnorePermissions, storage.Get(Model.Load.IgnorePermissions));
            Assert.Equal(options.IgnoreExtendedProperties, storage.Get(Model.Load.IgnoreExtendedProperties));
            Assert.Equal(options.IgnoreStatistics, storage.Get(Model.Load.IgnoreStatistics));
            Assert.Equal(options.IgnorePartitions, storage.Get(Model.Load.IgnorePartitions));
            Assert.Equal(options.EmptyForeignKeyReferencedColumns, storage.Get(Model.Load.EmptyForeignKeyReferencedColumns));
        }

        /// <summary>
        /// None of the compare keys come from CommonOptions; all thirteen are read through
        /// Model.Compare.
        /// </summary>
        private static void AssertHolds(CompareOptions options, OptionsStorage storage)
        {
            Assert.Equal(ProviderPlatforms.SqlServerMssql, storage.Platform);
            Assert.Equal(options.IgnoreFillFactor, storage.Get(Model.Compare.IgnoreFillFactor));
            Assert.Equal(options.IgnoreCollation, storage.Get(Model.Compare.IgnoreCollation));
            Assert.Equal(options.IgnoreColumnOrder, storage.Get(Model.Compare.IgnoreColumnOrder));
            Assert.Equal(options.IgnoreIdentitySeedIncrement, storage.Get(Model.Compare.IgnoreIdentitySeedIncrement));
            Assert.Equal(options.IgnoreAnsiNullsAndQuotedId, storage.Get(Model.Compare.IgnoreAnsiNullsAndQuotedId));
            Assert.Equal(options.IgnoreSystemConstraintNames, storage.Get(Model.Compare.IgnoreSystemConstraintNames));
            Assert.Equal(options.IgnoreCommentsAndWhitespaces, storage.Get(Model.Compare.IgnoreCommentsAndWhitespaces));
            Assert.Equal(options.IgnorePermissions, storage.Get(Model.Compare.IgnorePermissions));
            Assert.Equal(options.IgnoreExtendedProperties, storage.Get(Model.Compare.IgnoreExtendedProperties));
            Assert.Equal(options.IgnoreStatistics, storage.Get(Model.Compare.IgnoreStatistics));
            Assert.Equal(options.IgnorePartitions, storage.Get(Model.Compare.IgnorePartitions));
            Assert.Equal(options.IgnoreUserSecurityMapping, storage.Get(Model.Compare.IgnoreUserSecurityMapping));
            Assert.Equal(options.IgnoreDataspaces, storage.Get(Model.Compare.IgnoreDataspaces));
        }

        /// <summary>
        /// The first two keys come from CommonOptions.Model.Sync and the remaining eight from
        /// Model.Sync.
        /// </summary>
        private static void AssertHolds(SyncScriptOptions options, OptionsStorage storage)
        {
            Assert.Equal(ProviderPlatforms.SqlServerMssql, storage.Platform);
            Assert.Equal(options.IncludeDependentObjects, storage.Get(CommonOptions.Model.Sync.IncludeDependentObjects));
            Assert.Equal(options.GenerationFilePath, storage.Get(CommonOptions.Model.Sync.GenerationFilePath));
            Assert.Equal(options.AllowCreateSecurityObjects, storage.Get(Model.Sync.AllowCreateSecurityObjects));
            Assert.Equal(options.AllowStubEncryptedObjects, storage.Get(Model.Sync.AllowStubEncryptedObjects));
            Assert.Equal(options.AddTransactionAndErrorChecks, storage.Get(Model.Sync.AddTransactionAndErrorChecks));
            Assert.Equal(options.NullToNotNullValueStrategy, storage.Get(Model.Sync.NullToNotNullValueStrategy));
            Assert.Equal(options.IgnoreLosingData, storage.Get(Model.Sync.IgnoreLosingData));
            Assert.Equal(options.ExcludeCollation, storage.Get(Model.Sync.ExcludeCollation));
            Assert.Equal(options.ExcludePermissions, storage.Get(Model.Sync.ExcludePermissions));
            Assert.Equal(options.ExcludeExtendedProperties, storage.Get(Model.Sync.ExcludeExtendedProperties));
        }

        /// <summary>
        /// Four DDL scripting keys come from CommonOptions.Model.DDLScripting and seventeen from
        /// Model.DDLScripting.
        /// </summary>
        private static void AssertHolds(DDLScriptingOptions options, OptionsStorage storage)
        {
            Assert.Equal(ProviderPlatforms.SqlServerMssql, storage.Platform);
            Assert.Equal(options.PrintObjectHeaders, storage.Get(CommonOptions.Model.DDLScripting.PrintObjectHeaders));
            Assert.Equal(options.DropIfExists, storage.Get(CommonOptions.Model.DDLScripting.DropIfExists));
            Assert.Equal(options.IncludeDependObjects, storage.Get(CommonOptions.Model.DDLScripting.IncludeDependObjects));
            Assert.Equal(options.IncludePropertyDefaults, storage.Get(CommonOptions.Model.DDLScripting.IncludePropertyDefaults));
            Assert.Equal(options.ScriptBindings, storage.Get(Model.DDLScripting.ScriptBindings));
            Assert.Equal(options.SchemaQualify, storage.Get(Model.DDLScripting.SchemaQualify));
            Assert.Equal(options.GenerateUseDatabase, storage.Get(Model.DDLScripting.GenerateUseDatabase));
            Assert.Equal(options.ScriptPermissions, storage.Get(Model.DDLScripting.ScriptPermissions));
            Assert.Equal(options.ScriptExtendedProperties, storage.Get(Model.DDLScripting.ScriptExtendedProperties));
            Assert.Equal(options.ScriptAuthorization, storage.Get(Model.DDLScripting.ScriptAuthorization));
            Assert.Equal(options.ScriptIdentity, storage.Get(Model.DDLScripting.ScriptIdentity));
            Assert.Equal(options.ScriptCollation, storage.Get(Model.DDLScripting.ScriptCollation));
            Assert.Equal(options.ScriptIndexes, storage.Get(Model.DDLScripting.ScriptIndexes));
            Assert.Equal(options.ScriptTriggers, storage.Get(Model.DDLScripting.ScriptTriggers));
            Assert.Equal(options.ScriptPrimaryKeys, storage.Get(Model.DDLScripting.ScriptPrimaryKeys));
            Assert.Equal(options.ScriptUniqueKeys, storage.Get(Model.DDLScripting.ScriptUniqueKeys));
            Assert.Equal(options.ScriptCheckConstraints, storage.Get(Model.DDLScripting.ScriptCheckConstraints));
            Assert.Equal(options.ScriptDefaultConstraints, storage.Get(Model.DDLScripting.ScriptDefaultConstraints));
            Assert.Equal(options.ScriptStatistics, storage.Get(Model.DDLScripting.ScriptStatistics));
            Assert.Equal(options.ScriptStatisticHistograms, storage.Get(Model.DDLScripting.ScriptStatisticHistograms));
            Assert.Equal(options.ScriptRoleMembers, storage.Get(Model.DDLScripting.ScriptRoleMembers));
        }

        [Fact]
        public void ConvertsLoadModelOptions()
        {
            // AwayFromDefaults flips each Boolean and replaces each Byte, Version, enum and string
            // with another value, so the values checked differ from a fresh instance's. A Convert
            // that left an option unset would pass only if that key's DefaultValue happened to
            // equal the changed value.
            LoadModelOptions options = AwayFromDefaults(new LoadModelOptions());
            AssertHolds(options, options.Convert());
        }

        [Fact]
        public void ConvertsCompareOptions()
        {
            CompareOptions options = AwayFromDefaults(new CompareOptions());
            AssertHolds(options, options.Convert());
        }

        [Fact]
        public void ConvertsSyncScriptOptions()
        {
            SyncScriptOptions options = AwayFromDefaults(new SyncScriptOptions());
            AssertHolds(options, options.Convert());
        }

        [Fact]
        public void ConvertsDDLScriptingOptions()
        {
            DDLScriptingOptions options = AwayFromDefaults(new DDLScriptingOptions());
            AssertHolds(options, options.Convert());
        }

        [Fact]
        public void ConvertingNullReadsTheDefaultsOfTheOldOptions()
        {
            // Convert is invoked on a null reference of each type, and the expected values are
            // those of a newly constructed object, so a null input must yield the same storage as
            // converting the defaults.
            AssertHolds(new LoadModelOptions(), ((LoadModelOptions)null).Convert());
            AssertHolds(new CompareOptions(), ((CompareOptions)null).Convert());
            AssertHolds(new SyncScriptOptions(), ((SyncScriptOptions)null).Convert());
            AssertHolds(new DDLScriptingOptions(), ((DDLScriptingOptions)null).Convert());
        }

        [Fact]
        public void StorageRefusesAnOptionOfAnotherGroup()
        {
            // OptionsStorage.Set looks up the option's group with Array.IndexOf over the groups
            // given at construction. OptionGroupInfo does not override Equals, so the match is by
            // reference, and the load options' group object must not be among those the compare
            // conversion passed in.
            OptionsStorage storage = new CompareOptions().Convert();

            // Set throws before writing to its dictionary, so the refused key gets no entry and
            // Get would still return its default.
            Assert.Throws<ArgumentException>(() => storage.Set(Model.Load.IgnorePermissions, true));
        }
    }
}
