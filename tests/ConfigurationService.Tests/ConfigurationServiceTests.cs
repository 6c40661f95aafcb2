/*
 * Pins down ConfigurationService's contract against the real Settings table: which calls change
 * memory (SettingItems), which write the table, which read or write Configuration.xml, and when
 * SettingsUpdated fires. Each test seeds rows through AddRows or entries straight into
 * SettingItems, acts through the service, then compares SettingItems or Rows() as "Name=Value"
 * strings. Because Rows() sorts by Id, those expected arrays check insertion order as well as
 * content. The typed GetValue and SetValue tests fix how strings parse, when the default wins and
 * how values are formatted back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DatabaseService;
using Microsoft.EntityFrameworkCore;
using NLog;
using NLog.Targets;
using Xunit;

namespace ConfigurationService.Tests
{
    /// <summary>
    /// Every test runs through ConfigurationService and the real EfDbContext on Kiosk.db in the
    /// test's working directory. One class keeps them in one xunit collection, so they run one at
    /// a time, each starting from an empty Settings table and no Configuration.xml.
    /// </summary>
    public class ConfigurationServiceTests
    {
        /// <summary>
        /// Building EfDbContext runs EnsureCreated, so Kiosk.db exists before the delete;
        /// ExecuteDelete removes rows in the database without loading them, and File.Delete does
        /// not throw when the file is absent.
        /// </summary>
        public ConfigurationServiceTests()
        {
            using (var db = new EfDbContext())
            {
                db.Settings.ExecuteDelete();
            }
            File.Delete("Configuration.xml");
        }

        /// <summary>
        /// A fresh context per call reads what is really stored rather than entities tracked
        /// elsewhere; sorting by Id gives insertion order.
        /// </summary>
        private static List<Setting> Rows()
        {
            using (var db = new EfDbContext())
            {
                return db.Settings.OrderBy(x => x.Id).ToList();
            }
        }

        /// <summary>
        /// Rows go in through a separate context, so the service sees them only by reading the
        /// table; the database assigns each Id.
        /// </summary>
        private static void AddRows(params Setting[] rows)
        {
            using (var db = new EfDbContext())
            {
                db.Settings.AddRange(rows);
                db.SaveChanges();
            }
        }

        [Fact]
        public void NewInstanceAnswersNameWithDefaultName()
        {
            var configuration = new ConfigurationService("Kiosk 7");

            // The constructor argument becomes the Name entry in memory without any table access.
            Assert.Equal("Kiosk 7", configuration.GetValue(SettingNames.NAME));
        }

        [Fact]
        public void LoadFromFileInsertsMissingNamesAndLeavesExistingRows()
        {
            // An existing Theme row must survive: LoadFromFile inserts only names the table lacks
            // and never overwrites.
            AddRows(new Setting { Name = SettingNames.THEME, Value = "Legacy" });
            File.WriteAllText("Seed.xml",
                "<ConfigurationFile>" +
                "<Setting Name=\"Theme\" Value=\"CybeNor\" LocalOnly=\"false\" />" +
                "<Setting Name=\"SessionTimeout\" Value=\"30\" LocalOnly=\"true\" />" +
                "</ConfigurationFile>");
            var configuration = new ConfigurationService("Kiosk");

            configuration.LoadFromFile("Seed.xml");
            // A file that does not exist adds nothing and does not throw.
            configuration.LoadFromFile("Missing.xml");

            var rows = Rows();
            Assert.Equal(new[] { "Theme=Legacy", "SessionTimeout=30" }, rows.Select(x => x.Name + "=" + x.Value));
            // rows[1] is SessionTimeout, whose LocalOnly="true" attribute is stored.
            Assert.True(rows[1].LocalOnly);
            // The file reaches memory only through a later LoadFromDB.
            Assert.Single(configuration.SettingItems);
        }

        [Fact]
        public void LoadFromFileWithAnotherRootSavesNothingAndLogsAnError()
        {
            var log = new MemoryTarget { Layout = "${level} ${message}" };
            // Replaces the process-wide logging setup; the layout puts the level first, so an
            // error line starts with "Error".
            LogManager.Setup().LoadConfiguration(b => b.ForLogger().WriteTo(log));
            File.WriteAllText("Other.xml", "<Settings><Setting Name=\"Theme\" Value=\"CybeNor\" /></Settings>");

            new ConfigurationService("Kiosk").LoadFromFile("Other.xml");

            Assert.Empty(Rows());
            // The error line must also name the file that was rejected.
            Assert.Contains(log.Logs, x => x.StartsWith("Error") && x.Contains("Other.xml"));
        }

        [Fact]
        public void LoadFromDBMergesTheTableIntoMemoryAndTheTableWinsOnValues()
        {
            AddRows(new Setting { Name = SettingNames.NAME, Value = "Stored kiosk", LocalOnly = false },
                new Setting { Name = SettingNames.THEME, Value = "Legacy" });
            var configuration = new ConfigurationService("Kiosk");
            // SessionTimeout exists only in memory, so the table cannot overwrite it.
            configuration.SettingItems.Add(new Setting { Name = SettingNames.SESSIONTIMEOUT, Value = "30" });

            configuration.LoadFromDB();

            // Entries already in memory keep their positions and take the table's value; the
            // table's Theme is appended after them.
            Assert.Equal(new[] { "Name=Stored kiosk", "SessionTimeout=30", "Theme=Legacy" },
                configuration.SettingItems.Select(x => x.Name + "=" + x.Value));
            // Only the value is taken from the table; the entry keeps its own flag.
            Assert.True(configuration.SettingItems[0].LocalOnly);
        }

        [Fact]
        public void SaveToDBInsertsAndUpdatesRowsAndRaisesSettingsUpdatedOnce()
        {
            AddRows(new Setting { Name = SettingNames.SCREENSAVER_VOLUME, Value = "5" });
            var configuration = new ConfigurationService("Kiosk");
            configuration.SettingItems.Add(new Setting { Name = SettingNames.THEME, Value = "Legacy" });
            var raised = 0;
            configuration.SettingsUpdated += (sender, e) => raised++;

            // The Name and Theme entries get new rows, which counts as a change and raises the
            // event once.
            configuration.SaveToDB();
            Assert.Equal(1, raised);
            // Nothing differs from the table now, so no event.
            configuration.SaveToDB();
            Assert.Equal(1, raised);

            configuration.SetValue(SettingNames.NAME, "Kiosk 2");
            configuration.SetValue(SettingNames.THEME, "CybeNor");
            // Passing false suppresses the event even though two rows change.
            configuration.SaveToDB(false);

            Assert.Equal(1, raised);
            // A row whose name is not in memory is left alone.
            Assert.Equal(new[] { "ScreenSaver.Volume=5", "Name=Kiosk 2", "Theme=CybeNor" },
                Rows().Select(x => x.Name + "=" + x.Value));

            configuration.SetValue(SettingNames.NAME, "Kiosk 3");
            configuration.SetValue(SettingNames.THEME, "Legacy");
            // Two rows change in one call, yet the event is raised once.
            configuration.SaveToDB();
            Assert.Equal(2, raised);
        }

        [Fact]
        public void SaveToDBWithANameWritesMemoryAndTableInOneCall()
        {
            var configuration = new ConfigurationService("Kiosk");
            var raised = 0;
            configuration.SettingsUpdated += (sender, e) => raised++;

            // The third argument becomes the row's LocalOnly; only the named setting is written,
            // not the Name entry.
            configuration.SaveToDB(SettingNames.THEME, "CybeNor", true);

            Assert.Equal("CybeNor", configuration.GetValue(SettingNames.THEME));
            var row = Assert.Single(Rows());
            Assert.Equal("Theme=CybeNor True", row.Name + "=" + row.Value + " " + row.LocalOnly);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void SaveToDBWithANameRaisesSettingsUpdatedWhenEitherSideChanged()
        {
            var configuration = new ConfigurationService("Kiosk");
            var raised = 0;
            configuration.SettingsUpdated += (sender, e) => raised++;

            // Memory already holds this value, but the table has no row for it.
            configuration.SaveToDB(SettingNames.NAME, "Kiosk");
            Assert.Equal(1, raised);
            Assert.Equal("Kiosk", Assert.Single(Rows()).Value);

            configuration.SaveToDB(SettingNames.NAME, "Kiosk");
            // Here the third argument stores LocalOnly false and the fourth, false, suppresses the
            // event although the value changes.
            configuration.SaveToDB(SettingNames.NAME, "Kiosk 2", false, false);
            Assert.Equal(1, raised);
            Assert.Equal("Kiosk 2", Assert.Single(Rows()).Value);
        }

        [Fact]
        public void SaveToFileWritesEverySettingAndLoadFromFileReadsItBack()
        {
            var configuration = new ConfigurationService("Kiosk");
            configuration.SettingItems.Add(new Setting { Name = SettingNames.THEME, Value = "CybeNor" });

            // Configuration.xml lands in the working directory, the file the constructor deletes.
            configuration.SaveToFile();
            configuration.LoadFromFile("Configuration.xml");

            // The table was empty, so both entries are inserted with the LocalOnly each had in
            // memory: true for the constructor's Name entry, false for the added Theme.
            Assert.Equal(new[] { "Name=Kiosk True", "Theme=CybeNor False" },
                Rows().Select(x => x.Name + "=" + x.Value + " " + x.LocalOnly));
        }

        [Fact]
        public void TypedGetValueGivesTheStoredValueOrTheDefault()
        {
            var configuration = new ConfigurationService("Kiosk");
            configuration.SettingItems.AddRange(new[]
            {
                new Setting { Name = SettingNames.CAMERAENABLED, Value = "true" },
                new Setting { Name = SettingNames.SESSIONTIMEOUT, Value = "45" },
                new Setting { Name = SettingNames.TRANSACTIONFEE, Value = "2.50" },
                new Setting { Name = SettingNames.THEME, Value = "CybeNor" },
                new Setting { Name = SettingNames.PRODUCTSEARCHENABLED, Value = "yes" },
                new Setting { Name = SettingNames.SCREENSAVERTIMEOUT, Value = "4.5" },
                new Setting { Name = SettingNames.SHOPPINGCART_MAXAMOUNT, Value = "" },
                new Setting { Name = SettingNames.MULTILANGUAGE_DEFAULT, Value = "french" },
            });

            Assert.True(configuration.GetValue(SettingNames.CAMERAENABLED, false));
            Assert.Equal(45, configuration.GetValue(SettingNames.SESSIONTIMEOUT, 0));
            // Decimal equality ignores trailing zeros, so this passes for 2.5 as well as 2.50.
            Assert.Equal(2.50m, configuration.GetValue(SettingNames.TRANSACTIONFEE, 0m));
            Assert.Equal(themeTypes.CybeNor, configuration.GetValue<themeTypes>(SettingNames.THEME));

            // Missing names
            Assert.True(configuration.GetValue(SettingNames.VENGO_ENABLED, true));
            Assert.Equal(30, configuration.GetValue(SettingNames.DISPLAYRECEIPTTIMEOUT, 30));
            Assert.Equal(1.5m, configuration.GetValue(SettingNames.VENGO_RATIO, 1.5m));
            // The overload without a default returns themeTypes.Default for a missing name.
            Assert.Equal(themeTypes.Default, configuration.GetValue<themeTypes>(SettingNames.PASSWORD));

            // Unrecognized or empty values; enum names match case-sensitively
            Assert.True(configuration.GetValue(SettingNames.PRODUCTSEARCHENABLED, true));
            // "4.5" does not parse as an int, so 60 is returned rather than a truncated 4.
            Assert.Equal(60, configuration.GetValue(SettingNames.SCREENSAVERTIMEOUT, 60));
            Assert.Equal(100m, configuration.GetValue(SettingNames.SHOPPINGCART_MAXAMOUNT, 100m));
            // "french" does not match the enum name's case, so the default wins.
            Assert.Equal(defaultLanguages.Spanish, configuration.GetValue(SettingNames.MULTILANGUAGE_DEFAULT, defaultLanguages.Spanish));
        }

        [Fact]
        public void TypedSetValueChangesMemoryAloneAndDropsAnUnknownName()
        {
            var configuration = new ConfigurationService("Kiosk");
            // These calls run before the handler is attached, so raised counts only the SetValue
            // calls below.
            configuration.SaveToDB(SettingNames.CAMERAENABLED, "False");
            configuration.SaveToDB(SettingNames.SESSIONTIMEOUT, "30");
            configuration.SaveToDB(SettingNames.TRANSACTIONFEE, "0");
            configuration.SaveToDB(SettingNames.THEME, "Default");
            var raised = 0;
            configuration.SettingsUpdated += (sender, e) => raised++;

            configuration.SetValue(SettingNames.NAME, "Kiosk 2");
            configuration.SetValue(SettingNames.CAMERAENABLED, true);
            configuration.SetValue(SettingNames.SESSIONTIMEOUT, 45);
            configuration.SetValue(SettingNames.TRANSACTIONFEE, 2.50m);
            configuration.SetValue(SettingNames.THEME, themeTypes.CybeNor);
            // Password has no entry in memory, so nothing is added for it.
            configuration.SetValue(SettingNames.PASSWORD, "secret");

            // Values are written back as text: true becomes "True", and 2.50m keeps its scale as
            // "2.50".
            Assert.Equal(new[] { "Name=Kiosk 2", "CameraEnabled=True", "SessionTimeout=45", "TransactionFee=2.50", "Theme=CybeNor" },
                configuration.SettingItems.Select(x => x.Name + "=" + x.Value));
            Assert.True(configuration.GetValue(SettingNames.CAMERAENABLED, false));
            Assert.Equal(2.50m, configuration.GetValue(SettingNames.TRANSACTIONFEE, 0m));
            // The table still holds the values from the SaveToDB calls, because SetValue never
            // writes rows.
            Assert.Equal(new[] { "CameraEnabled=False", "SessionTimeout=30", "TransactionFee=0", "Theme=Default" },
                Rows().Select(x => x.Name + "=" + x.Value));
            Assert.Equal(0, raised);
        }
    }
}
