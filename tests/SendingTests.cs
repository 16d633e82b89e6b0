/*
 * Sends saved ECG records through the patient form to servers started by Servers, and checks what
 * ends up in tXmlData, the sent folder and the server store. The cases are a good upload, a batch
 * send of pending rows, a refused upload, an unreachable server, re-importing an .apx, the
 * connection check and the patch notice. Message boxes are answered by the timer from Ui.Answer,
 * and the form is kept in the base field, so FormTest disposes both after each test.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class SendingTests : FormTest
    {
        public override void Dispose()
        {
            base.Dispose();
            // The patch test changes LatestVersion and the build version, so both are set back for
            // later tests.
            Globals.LatestVersion = 0;
            FormControls.UpdateBuildVersion("1");
        }

        DataRow Saved(string id = "P-1")
        {
            // TickCount as the seed gives each saved recording different signal bytes.
            Site.MitRecording(Environment.TickCount);
            form = PatientScreenTests.Fill(Ui.Open(new frmPatientDetails()), id: id);
            PatientScreenTests.Run(form, "btnSave_Click");
            return Site.Rows().Rows.Cast<DataRow>().Single();
        }

        [Fact]
        public void SaveAndSendUploadsAndMovesTheFileToSent()
        {
            using (var servers = new Servers())
            {
                Site.Fresh(server: servers.Url, patchServer: servers.Url);
                Site.MitRecording();
                form = PatientScreenTests.Fill(Ui.Open(new frmPatientDetails()));
                PatientScreenTests.Run(form, "btnSaveSend_Click");
                DataRow row = Site.Rows().Rows.Cast<DataRow>().Single();
                // After Save and Send the row is marked sent, the file is both in the sent folder
                // and in the server's store, and the form is cleared for the next patient.
                Assert.Equal(Constants.FILESTATUS_SENT.ToString(), row["Status"].ToString());
                Assert.True(File.Exists(Path.Combine(Globals.SentDirectory, row["FileName"].ToString())));
                Assert.True(File.Exists(Path.Combine(servers.Store, row["FileName"].ToString())));
                Assert.Equal("", Ui.Get<TextBox>(form, "txtFirstName").Text);
            }
        }

        [Fact]
        public void SendWithNoRowPickedSendsEveryPendingRow()
        {
            using (var servers = new Servers())
            {
                Site.Fresh(server: servers.Url);
                // One row already marked sent plus two newly saved ones: all three end up sent,
                // yet only the two new files reach the store, so a sent row is not uploaded again.
                PatientScreenTests.AddRow(Constants.FILESTATUS_SENT, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                form = Ui.Open(new frmPatientDetails());
                foreach (int seed in new[] { 1, 7 })
                {
                    Site.MitRecording(seed);
                    PatientScreenTests.Run(PatientScreenTests.Fill(form, id: "P-" + seed), "btnSave_Click");
                }
                PatientScreenTests.Run(form, "btnSendFiles_Click");
                Assert.Equal(3, Site.Rows("Select * from tXmlData where Status = " + Constants.FILESTATUS_SENT).Rows.Count);
                Assert.Equal(2, Directory.GetFiles(servers.Store).Length);
            }
        }

        [Fact]
        public void SendPendingStoresTheServersRefusal()
        {
            using (var servers = new Servers())
            {
                Site.Fresh(server: servers.Url);
                DataRow row = Saved();
                string apx = Path.Combine(Globals.OutBoxDirectory, row["FileName"].ToString());
                // Overwriting the .dat entry inside the packed .apx makes the upload fail with a
                // signature mismatch, which is stored in the row's ErrorMessage.
                using (var zip = ZipFile.Open(apx, ZipArchiveMode.Update))
                using (var writer = new StreamWriter(zip.Entries.First(e => e.Name.EndsWith(".dat")).Open()))
                    writer.Write("tampered");
                PatientScreenTests.Run(form, "btnSendFiles_Click");
                row = Site.Rows().Rows.Cast<DataRow>().Single();
                Assert.Equal(Constants.FILESTATUS_ERROR.ToString(), row["Status"].ToString());
                Assert.StartsWith("ERROR: signature mismatch", row["ErrorMessage"].ToString());
                // A refused file stays in the outbox.
                Assert.True(File.Exists(apx));
            }
        }

        [Fact]
        public void SendPendingWithTheServerDownShowsTheErrorAndKeepsTheRow()
        {
            Site.Fresh(server: "http://127.0.0.1:9/");
            Saved();
            var seen = Ui.Answer(out timer);
            PatientScreenTests.Run(form, "btnSendFiles_Click");
            // The shown text is the sending-failed message, a space, then the server-unavailable
            // message with @Server set to the address in use; the row stays pending.
            Assert.Equal(Globals.TranslationKeyValue["msgSendingFailed"] + " " + Globals.TranslationKeyValue["msgServerNotAvailable"].Replace("@Server", "http://127.0.0.1:9/"), seen.Single());
            Assert.Equal(Constants.FILESTATUS_PENDING.ToString(), Site.Rows().Rows[0]["Status"].ToString());
        }

        [Fact]
        public void ReimportMakesAnApxAPendingRowAgain()
        {
            Site.Fresh();
            // The apostrophe in the patient id checks that it survives saving, re-import and
            // display in the grid.
            DataRow row = Saved("O'N-1");
            string apx = Path.Combine(Site.Root, row["FileName"].ToString());
            File.Move(Path.Combine(Globals.OutBoxDirectory, row["FileName"].ToString()), apx);
            new QueryManager().ExecuteQuery("Delete from tXmlData", Globals.TransferAppDbPath);
            // An .apx without the record's patient details is not imported and stays where it is.
            string empty = Path.Combine(Site.Root, "empty_SiteA.apx");
            using (var zip = ZipFile.Open(empty, ZipArchiveMode.Create)) zip.CreateEntry("empty_SiteA.xml");
            // setFileStatus is non-public and takes an array of paths, here one valid .apx and one
            // holding only an empty XML entry.
            form.GetType().GetMethod("setFileStatus", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { new[] { apx, empty } });
            Ui.Get<ComboBox>(form, "cmbGridViewFilter").SelectedIndex = 1;
            Ui.Get<ComboBox>(form, "cmbGridViewFilter").SelectedIndex = 0;
            // The imported row keeps the original file name and is pending again with its file
            // back in the outbox, while the empty .apx is left where it was.
            Assert.Equal(row["FileName"], Site.Rows().Rows.Cast<DataRow>().Single()["FileName"]);
            Assert.Equal(Constants.FILESTATUS_PENDING.ToString(), Site.Rows().Rows[0]["Status"].ToString());
            Assert.True(File.Exists(Path.Combine(Globals.OutBoxDirectory, row["FileName"].ToString())));
            Assert.True(File.Exists(empty));
            Assert.Equal("O'N-1", Ui.Get<DataGridView>(form, "dgvFileList").Rows[0].Cells["PatientId"].Value);
        }

        [Fact]
        public void CheckConnectionNamesTheInstituteServer()
        {
            using (var servers = new Servers())
            {
                Site.Fresh(server: servers.Url);
                form = Ui.Open(new frmPatientDetails());
                var seen = Ui.Answer(out timer);
                Ui.Click(form, "pbCheckInternetConnection_Click");
                // Messages are pumped until the timer has answered a box, so a message raised
                // after the handler returns is still seen.
                Ui.Pump(() => seen.Count > 0);
                Assert.Equal(Globals.TranslationKeyValue["msgInternetConnection"].Replace("@Server", servers.Url), seen[0]);
            }
        }

        [Fact]
        public void PatchCheckTellsOfANewerBuildOnce()
        {
            using (var same = new Servers(1))
            using (var newer = new Servers(2))
            {
                Site.Fresh(patchServer: same.Url);
                // Opening and disposing a plain form goes through Ui.Open, which installs the
                // WinForms synchronization context on this thread before any patch check.
                Ui.Open(new Form()).Dispose();
                Globals.ShouldNotifyPatch = true;
                var seen = Ui.Answer(out timer);
                // A server reporting the same build version raises no notice.
                PatchManager.CheckPatch();
                Assert.Empty(seen);
                Login.PatchServerUrl = newer.Url;
                // Two checks against a server reporting version 2 give a single notice ending in
                // that version and set LatestVersion to 2.
                PatchManager.CheckPatch();
                PatchManager.CheckPatch();
                Assert.Equal(Globals.TranslationKeyValue["msgPatchAvailable"] + " 2", seen.Single());
                Assert.Equal(2, Globals.LatestVersion);
                // A final check against an unreachable patch server must finish without throwing
                // for the test to pass.
                Login.PatchServerUrl = "http://127.0.0.1:9/";
                PatchManager.CheckPatch();
            }
        }
    }
}
