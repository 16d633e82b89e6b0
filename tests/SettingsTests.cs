/*
 * Exercises the settings, proxy and activity log forms and the database reset, each on a fresh
 * site, then checks stored values through QueryManager and ApplicationParameters. Dispose clears
 * the proxy set by the proxy test, because Globals are static and shared across tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class SettingsTests : FormTest
    {
        public override void Dispose()
        {
            base.Dispose();
            Globals.Proxy = null;
        }

        [Fact]
        public void SettingsSaveOnThisHost()
        {
            Site.Fresh();
            string import = Path.Combine(Site.Root, "import2");
            using (var form = Ui.Open(new frmApplicationParameters()))
            {
                // Nine replaces the cleanup interval of 14 written by Site.Fresh, and the new
                // import folder does not exist yet.
                Ui.Get<TextBox>(form, "txtCleanUpInterval").Text = "9";
                Ui.Get<TextBox>(form, "txtImportDirectory").Text = import;
                var seen = Ui.Answer(out timer);
                Ui.Click(form, "btnAccept_Click");
                Ui.Pump(() => seen.Count > 0);
                Assert.Equal(Globals.TranslationKeyValue["msgDataSavedSuccess"], seen.Single());
            }
            Assert.Equal("9", ApplicationParameters.CleanupInterval);
            Assert.Equal(import, Site.Rows(Constants.QUERY_APPLICATION_PARAMETERS_SELECT).Rows[0]["ImportDirectory"]);
            Assert.True(Directory.Exists(import));
            // Accepting also creates the working folders under the ECG directory.
            Assert.True(new[] { "licx", "db", "temp", "sent", "outbox" }.All(d => Directory.Exists(Path.Combine(Site.Root, d))));
        }

        [Fact]
        public void FirstSaveMovesTheNewDatabaseIntoTheEcgDirectory()
        {
            Site.Fresh();
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Create leaves a new database in the bin folder, and TransferAppDbPath is pointed at
            // that file, as before first setup.
            ApplicationDatabase.Create();
            Globals.TransferAppDbPath = Path.Combine(bin, "TransferAppDB.sqlite");
            // The true argument opens the form for first setup; accepting moves the database into
            // the db folder under the ECG directory.
            using (var form = Ui.Open(new frmApplicationParameters(true)))
            {
                Ui.Get<TextBox>(form, "txtEcgDirectory").Text = Site.Root;
                Ui.Get<TextBox>(form, "txtImportDirectory").Text = Site.Import;
                var seen = Ui.Answer(out timer);
                Ui.Click(form, "btnAccept_Click");
                Ui.Pump(() => seen.Count > 0);
            }
            string db = Path.Combine(Site.Root, "db", "TransferAppDB.sqlite");
            // SYSDB.dll holds the database path as plain text, so it must name the moved file.
            Assert.Equal(db, File.ReadAllText(Path.Combine(bin, "SYSDB.dll")));
            Assert.False(File.Exists(Path.Combine(bin, "TransferAppDB.sqlite")));
            Assert.Equal(1, new QueryManager().GetDataTablebyQuery(Constants.QUERY_APPLICATION_PARAMETERS_SELECT, db).Rows.Count);
        }

        [Fact]
        public void ProxyFormRefusesABadPortAndSavesAProxy()
        {
            Site.Fresh();
            using (var form = Ui.Open(new frmProxySettings()))
            {
                ((CheckBox)form.Controls["chkUseProxy"]).Checked = true;
                form.Controls["txtProxyHost"].Text = "127.0.0.1";
                // A port containing a letter is refused with the error label, and proxy use stays
                // off.
                form.Controls["txtProxyPort"].Text = "80a";
                Ui.Click(form, "btnAccept_Click");
                Assert.Equal(Globals.TranslationKeyValue["lblErrorMessage"], form.Controls["lblErrorMessage"].Text);
                Assert.False(ApplicationParameters.IsProxy);
                form.Controls["txtProxyPort"].Text = "3128";
                // A timer answers any message box the second accept raises.
                Ui.Answer(out timer);
                Ui.Click(form, "btnAccept_Click");
            }
            Assert.True(ApplicationParameters.IsProxy);
            Assert.Equal(3128, Globals.Proxy.Address.Port);
            // Saving the proxy leaves the cleanup interval of 14 from Site.Fresh unchanged.
            Assert.Equal("14", ApplicationParameters.CleanupInterval);
        }

        [Fact]
        public void ActivityLogExportsItsRowsToExcel()
        {
            Site.Fresh();
            ActivityLog.Insert("Export check", "one row", true);
            string file = Path.Combine(Site.Root, "log.xlsx");
            using (var form = Ui.Open(new frmActivityLog()))
                form.GetType().GetMethod("Export", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { file });
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(file)))
            {
                var sheet = package.Workbook.Worksheets.First();
                var cells = sheet.Cells[sheet.Dimension.Address].Select(c => Convert.ToString(c.Value)).ToList();
                Assert.Contains("Export check", cells);
                Assert.Contains("one row", cells);
            }
        }

        [Fact]
        public void ResetRebuildsAnEmptyDatabaseWhoseSettingsTheNextStartRestores()
        {
            Site.Fresh();
            ActivityLog.Insert("before reset", "", false);
            // Reset empties the log and login tables and removes the outbox, sent and temp
            // folders, so a login is asked for again.
            ApplicationDatabase.Reset();
            Assert.Equal(0, Site.Rows("Select * from tActivityLog").Rows.Count);
            Assert.Equal(0, Site.Rows("Select * from Login").Rows.Count);
            Assert.False(Directory.Exists(Globals.OutBoxDirectory) || Directory.Exists(Globals.SentDirectory) || Directory.Exists(Globals.TempDirectory));
            Assert.True(new Login().ShowLoginScreen());
            // The next start
            Assert.False(Globals.IsFirstTimeSetup());
            ApplicationParameters.Initiate();
            Assert.Equal(Site.Root, Site.Rows(Constants.QUERY_APPLICATION_PARAMETERS_SELECT).Rows.Cast<System.Data.DataRow>().Single()["ECGDirectory"]);
            Assert.Equal(Site.Root, ApplicationParameters.ECGDirectory);
        }
    }
}
