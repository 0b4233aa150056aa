/*
 * Checks the change notifications, null fallbacks, default restoring and cloning of
 * DefaultSnapshotOptions through its public properties. Each test builds its own instance, and
 * Listen records the PropertyName of every PropertyChanged event in order, so the assertions
 * compare the exact sequence of notifications.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.MSSQL.BackCompatibility.Options;
using Xunit;

namespace Quest.Schema.MSSQL.BackCompatibility.Tests
{
    public class DefaultSnapshotOptionsTests
    {
        /// <summary>
        /// The returned list keeps filling as events arrive, so it holds only what is raised after
        /// the call; the tests attach it after setup, so constructor and initializer assignments
        /// leave no names in it.
        /// </summary>
        private static List<String> Listen(DefaultSnapshotOptions options)
        {
            var names = new List<String>();
            options.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void SettingAChangedValueTellsListenersAndNullGivesTheDefaultBack()
        {
            var options = new DefaultSnapshotOptions();
            List<String> names = Listen(options);

            // The expected names trace each assignment. The second 130 matches the stored value
            // and raises nothing. DatabaseName = null raises nothing because null falls back to a
            // default the property already holds. ServerName = null and ServerVersion = null each
            // raise one event as they go from set values back to their defaults.
            options.ServerVersion = new Version(13, 0);
            options.DatabaseCompatibility = 130;
            options.DatabaseCompatibility = 130;
            options.ServerName = "Prod";
            options.DatabaseName = null;
            options.ServerName = null;
            options.ServerVersion = null;

            Assert.Equal(new[] { "ServerVersion", "DatabaseCompatibility", "ServerName", "ServerName", "ServerVersion" }, names);
            Assert.Equal(130, options.DatabaseCompatibility);
            Assert.Equal(DefaultSnapshotOptions.Defaults.ServerName, options.ServerName);
            Assert.Equal(DefaultSnapshotOptions.Defaults.DatabaseName, options.DatabaseName);
            Assert.Equal(DefaultSnapshotOptions.Defaults.ServerVersion, options.ServerVersion);
            Assert.Equal("DefaultSnapshotOptions", options.Name);
        }

        [Fact]
        public void RestoreDefaultOptionsResetsTheSettingsAndTellsListeners()
        {
            var options = new DefaultSnapshotOptions(new Version(12, 0), 120, "Latin1_General_BIN", "Latin1_General_CI_AS") { ServerName = "Prod", DatabaseName = "Sales" };
            List<String> names = Listen(options);

            // The whole reset is expected to raise a single event with an empty name, which
            // PropertyChangedEventArgs uses to mean every property changed, not one event per
            // property.
            options.RestoreDefaultOptions();

            Assert.Equal(new[] { String.Empty }, names);
            Assert.Equal(DefaultSnapshotOptions.Defaults.ServerVersion, options.ServerVersion);
            Assert.Equal(DefaultSnapshotOptions.Defaults.DatabaseCompatibility, options.DatabaseCompatibility);
            Assert.Equal(DefaultSnapshotOptions.Defaults.ServerCollation, options.ServerCollation);
            Assert.Equal(DefaultSnapshotOptions.Defaults.DatabaseCollation, options.DatabaseCollation);
            Assert.Equal(DefaultSnapshotOptions.Defaults.ServerName, options.ServerName);
            Assert.Equal(DefaultSnapshotOptions.Defaults.DatabaseName, options.DatabaseName);
        }

        [Fact]
        public void CloneIsASeparateCopyOfTheSnapshotSettings()
        {
            var options = new DefaultSnapshotOptions(new Version(12, 0), 120, "Latin1_General_BIN", "Latin1_General_CI_AS") { ServerName = "Prod", DatabaseName = "Sales" };

            var clone = Assert.IsType<DefaultSnapshotOptions>(options.Clone());
            // Changing the clone must leave the original's ServerCollation at the constructor
            // value, showing the two instances do not share that setting.
            clone.ServerCollation = "Cyrillic_General_CI_AS";

            Assert.Equal(new Version(12, 0), clone.ServerVersion);
            Assert.Equal(120, clone.DatabaseCompatibility);
            Assert.Equal("Latin1_General_CI_AS", clone.DatabaseCollation);
            Assert.Equal("Prod", clone.ServerName);
            Assert.Equal("Sales", clone.DatabaseName);
            Assert.Equal("Latin1_General_BIN", options.ServerCollation);
        }
    }
}
