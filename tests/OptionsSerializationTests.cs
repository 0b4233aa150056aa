/*
 * Exercises binary saving and loading of the options classes through Formatters.GetFormatter, and
 * also their cloning, equality, change notification and setter fallbacks. TestOptions.Load asserts
 * that the reader consumed the whole stream, so a formatter that reads too few or too many fields
 * fails even when the values match. The version tests hand-write older layouts: a leading
 * compatibility number, Int16 or Byte depending on the class, then that version's fields in order.
 * Every field absent from a version is expected to keep the value a new instance has.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.MSSQL.BackCompatibility.Options;
using Quest.Schema.MSSQL.Interfaces.Dependencies;
using Quest.Shared.Serialization;
using Xunit;
using static Quest.Schema.MSSQL.BackCompatibility.Tests.TestOptions;

namespace Quest.Schema.MSSQL.BackCompatibility.Tests
{
    public class OptionsSerializationTests
    {
        /// <summary>
        /// MemberData rows for the theories; xUnit infers each generic T from the runtime type of
        /// the single argument.
        /// </summary>
        public static IEnumerable<Object[]> OptionsAwayFromDefaults()
        {
            yield return new Object[] { AwayFromDefaults(new CompareOptions()) };
            yield return new Object[] { AwayFromDefaults(new ScriptGeneratorOptions()) };
            yield return new Object[] { AwayFromDefaults(new DDLScriptingOptions()) };
            yield return new Object[] { AwayFromDefaults(new SyncScriptOptions()) };
            yield return new Object[] { AwayFromDefaults(new LoadModelOptions()) };
            yield return new Object[] { AwayFromDefaults(new ModelAdaptationOptions()) };
            yield return new Object[] { AwayFromDefaults(new SyncRuntimeOptions()) };
            yield return new Object[] { AwayFromDefaults(new ObjectToActionGeneratorOptions()) };
            yield return new Object[] { AwayFromDefaults(new CompatibilityCheckerOptions()) };
        }

        public static IEnumerable<Object[]> EveryOptionsClassAwayFromDefaults()
        {
            // DefaultSnapshotOptions joins only the round-trip list; the clone theory's constraint
            // demands OptionsBase<T> with a parameterless constructor, and its cloning is checked
            // in DefaultSnapshotOptionsTests.
            return OptionsAwayFromDefaults().Append(new Object[] { AwayFromDefaults(new DefaultSnapshotOptions()) });
        }

        [Theory]
        [MemberData(nameof(EveryOptionsClassAwayFromDefaults))]
        public void SavedOptionsLoadBackWithTheSameValues<T>(T options) where T : class
        {
            T loaded = RoundTrip(options);

            // NotSame rejects a formatter that hands back the instance it was given, and the
            // property-by-property comparison then catches any field the format drops.
            Assert.NotSame(options, loaded);
            AssertSameProperties(options, loaded);
        }

        [Theory]
        [MemberData(nameof(OptionsAwayFromDefaults))]
        public void CloneIsAnEqualSeparateCopyAndEqualsTellsOptionsApart<T>(T options) where T : OptionsBase<T>, new()
        {
            T clone = options.Clone();

            Assert.NotSame(options, clone);
            AssertSameProperties(options, clone);
            Assert.True(clone.Equals(options));
            // A fresh instance must differ because AwayFromDefaults changed every settable
            // property, so Equals has to compare field values and not only the type.
            Assert.False(clone.Equals(new T()));
        }

        [Fact]
        public void OlderVersionsLoadWithTheFieldsTheyLackAtTheirDefaults()
        {
            CompareOptions compare = Load<CompareOptions>(writer =>
            {
                // Version 1 of CompareOptions stores eleven Booleans; IgnorePartitions and
                // IgnoreUserSecurityMapping come back true from them, while IgnoreDataspaces is
                // not stored and stays false.
                writer.Write((Int16)1);
                for (int i = 0; i < 11; i++)
                    writer.Write(true);
            });
            Assert.True(compare.IgnorePartitions);
            Assert.True(compare.IgnoreUserSecurityMapping);
            Assert.False(compare.IgnoreDataspaces);

            for (Int16 version = 1; version <= 2; version++)
            {
                DDLScriptingOptions ddl = Load<DDLScriptingOptions>(writer =>
                {
                    writer.Write(version);
                    // Version 1 carries 19 Booleans and version 2 carries 20.
                    // IncludePropertyDefaults is true only at version 1, where it is absent and
                    // keeps its default, and is read as false at version 2. ScriptRoleMembers
                    // stays true in both, so neither layout stores it.
                    for (int i = 0; i < 18 + version; i++)
                        writer.Write(false);
                });
                Assert.False(ddl.ScriptAuthorization);
                Assert.Equal(version == 1, ddl.IncludePropertyDefaults);
                Assert.True(ddl.ScriptRoleMembers);
            }

            LoadModelOptions load = Load<LoadModelOptions>(writer =>
            {
                writer.Write((Int16)1);
                writer.Write(false);
                // The dependency type sits as an Int64 between the first Boolean and five more;
                // EmptyForeignKeyReferencedColumns is absent from version 1 and stays false.
                writer.Write(3L);
                for (int i = 0; i < 5; i++)
                    writer.Write(true);
            });
            Assert.False(load.LoadDepends);
            Assert.Equal((DependLoadTypes)3, load.LoadDependType);
            Assert.True(load.StoreInMemory);
            Assert.False(load.EmptyForeignKeyReferencedColumns);

            ScriptGeneratorOptions script = Load<ScriptGeneratorOptions>(writer =>
            {
                // ScriptGeneratorOptions uses a Byte version. Its version 1 holds three Booleans
                // and an Int64 comment print type, where 2 is expected to load as ForcedMultiLine;
                // the delimiter is not stored and keeps DefaultDelimiter.
                writer.Write((Byte)1);
                writer.Write(false);
                writer.Write(true);
                writer.Write(true);
                writer.Write(2L);
            });
            Assert.False(script.AutoDelimiters);
            Assert.True(script.PrintDefaults);
            Assert.Equal(ScriptGeneratorOptions.CommentPrintTypes.ForcedMultiLine, script.CommentPrintType);
            Assert.Equal(ScriptGeneratorOptions.DefaultDelimiter, script.Delimiter);

            CompatibilityCheckerOptions checker = Load<CompatibilityCheckerOptions>(writer =>
            {
                // Version 1 of the checker options holds only the property-message flag, so the
                // object-message flag keeps its default false.
                writer.Write((Byte)1);
                writer.Write(true);
            });
            Assert.True(checker.CreateNotSupportedPropertyMessages);
            Assert.False(checker.CreateNotSupportedObjectMessages);
        }

        [Fact]
        public void ScriptGeneratorOptionsDifferingInDelimiterOrCommentPrintTypeAreNotEqual()
        {
            var options = new ScriptGeneratorOptions();

            // Each comparison changes a single field of a default instance, so Equals must include
            // both Delimiter and CommentPrintType.
            Assert.False(options.Equals(new ScriptGeneratorOptions { Delimiter = ";" }));
            Assert.False(options.Equals(new ScriptGeneratorOptions { CommentPrintType = ScriptGeneratorOptions.CommentPrintTypes.ForcedSingleLine }));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        public void SyncScriptOptionsLoadEachOlderVersion(Int16 version)
        {
            // Each version appends to the previous layout: version 2 a Boolean, 3 the file path as
            // a length-prefixed BinaryWriter string, 4 a Boolean, 5 an Int64 strategy, 6 a
            // Boolean. Missing fields take the defaults asserted below: an empty path,
            // AddTransactionAndErrorChecks true, strategy 0, IgnoreLosingData false.
            // ExcludeCollation is in none of the six layouts.
            SyncScriptOptions loaded = Load<SyncScriptOptions>(writer =>
            {
                writer.Write(version);
                writer.Write(false);
                writer.Write(true);
                writer.Write(true);
                if (version >= 2)
                    writer.Write(true);
                if (version >= 3)
                    writer.Write("sync.sql");
                if (version >= 4)
                    writer.Write(false);
                if (version >= 5)
                    writer.Write(1L);
                if (version >= 6)
                    writer.Write(true);
            });

            Assert.False(loaded.IncludeDependentObjects);
            Assert.True(loaded.AllowStubEncryptedObjects);
            Assert.Equal(version >= 2, loaded.NoCheckRemovedObjectsByDefault);
            Assert.Equal(version >= 3 ? "sync.sql" : String.Empty, loaded.GenerationFilePath);
            Assert.Equal(version < 4, loaded.AddTransactionAndErrorChecks);
            Assert.Equal((NullToNotNullValueStrategies)(version >= 5 ? 1 : 0), loaded.NullToNotNullValueStrategy);
            Assert.Equal(version >= 6, loaded.IgnoreLosingData);
            Assert.False(loaded.ExcludeCollation);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void SyncRuntimeOptionsLoadEachOlderVersion(Int16 version)
        {
            // Version 1 stores one Boolean and version 2 adds a Boolean and a product name.
            // PrintScriptHeader is true only at version 1, where it is missing and keeps its
            // default. AddSetSessionOptions stays true although the leading Boolean is false in
            // both versions, so that Boolean is some other setting.
            SyncRuntimeOptions loaded = Load<SyncRuntimeOptions>(writer =>
            {
                writer.Write(version);
                writer.Write(false);
                if (version >= 2)
                {
                    writer.Write(false);
                    writer.Write("Product");
                }
            });

            Assert.Equal(version == 1, loaded.PrintScriptHeader);
            Assert.Equal(version == 1 ? String.Empty : "Product", loaded.ScriptHeaderProductName);
            Assert.True(loaded.AddSetSessionOptions);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void ObjectToActionGeneratorOptionsLoadEachOlderVersion(Byte version)
        {
            // Strings here go through the registered String formatter, not
            // BinaryWriter.Write(String). Version 2 adds four Booleans around the database name;
            // version 3 adds two Booleans, the header template, an Int64 comment type and one more
            // Boolean. SchemaSpecify is true below version 3, and IncludePropertyDefaults is true
            // in every version without being written.
            ObjectToActionGeneratorOptions loaded = Load<ObjectToActionGeneratorOptions>(writer =>
            {
                writer.Write(version);
                writer.Write(true);
                if (version >= 2)
                {
                    writer.Write(true);
                    writer.Write(true);
                    Formatters.GetFormatter<String>().SerializeTo("Sales", writer);
                    writer.Write(true);
                    writer.Write(true);
                }
                if (version >= 3)
                {
                    writer.Write(false);
                    writer.Write(true);
                    Formatters.GetFormatter<String>().SerializeTo("Header", writer);
                    writer.Write(4L);
                    writer.Write(true);
                }
            });

            Assert.True(loaded.CreateNotSupportedPropertyMessages);
            Assert.Equal(version >= 2 ? "Sales" : null, loaded.UseDatabaseName);
            Assert.Equal(version >= 2, loaded.DropIfExists);
            Assert.Equal(version < 3, loaded.SchemaSpecify);
            Assert.Equal(version >= 3 ? "Header" : new ObjectToActionGeneratorOptions().ObjectHeaderTemplate, loaded.ObjectHeaderTemplate);
            Assert.Equal((CommentTypes)(version >= 3 ? 4 : 0), loaded.ObjectHeaderCommentType);
            Assert.Equal(version >= 3, loaded.ScriptStatisticHistograms);
            Assert.True(loaded.IncludePropertyDefaults);
        }

        [Fact]
        public void SettersTellListenersTheNameOfTheChangedProperty()
        {
            var options = new LoadModelOptions();
            var names = new List<String>();
            options.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            // Both assignments are expected to change the stored value, so each raises one
            // notification, in assignment order.
            options.LoadDependType = (DependLoadTypes)2;
            options.StoreInMemory = true;

            Assert.Equal(new[] { "LoadDependType", "StoreInMemory" }, names);
        }

        [Fact]
        public void EmptyDelimiterAndProductNameFallBack()
        {
            var script = new ScriptGeneratorOptions { Delimiter = ";" };
            Assert.Equal(";", script.Delimiter);
            // An empty delimiter reads back as "GO", and a null product name reads back as
            // String.Empty.
            script.Delimiter = String.Empty;
            Assert.Equal("GO", script.Delimiter);

            var runtime = new SyncRuntimeOptions { ScriptHeaderProductName = null };
            Assert.Equal(String.Empty, runtime.ScriptHeaderProductName);
        }

        [Fact]
        public void NullStringsLoadBackAsNull()
        {
            // The String formatter keeps null and empty apart: a null UseDatabaseName loads as
            // null, while an empty template stays empty instead of taking the class's default
            // template.
            ObjectToActionGeneratorOptions loaded = RoundTrip(new ObjectToActionGeneratorOptions { UseDatabaseName = null, ObjectHeaderTemplate = String.Empty });

            Assert.Null(loaded.UseDatabaseName);
            Assert.Equal(String.Empty, loaded.ObjectHeaderTemplate);
        }

        [Fact]
        public void TypeWithoutFormatterIsRefused()
        {
            // Asking for a formatter of a type the registry cannot serve throws
            // NotSupportedException instead of returning null.
            Assert.Throws<NotSupportedException>(() => Formatters.GetFormatter<PropertyChangedEventArgs>());
        }
    }
}
