/*
 * Checks three save-path pieces against the application code: the SQL built from an ELMERA object
 * puts each module value in its matching tXmlData column, the demo setting decides both the demo
 * string and the series comment, and resetting a Holter card rewrites its ecg.dat. The first two
 * tests start from Site.Fresh, while the card test builds its own temp folder and sets the static
 * globals it needs.
 */
using System.Collections.Generic;
using System.IO;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class SavePathTests
    {
        [Fact]
        public void InsertFillsEachColumnWithItsOwnValue()
        {
            Site.Fresh();
            using (var form = new frmPatientDetails())
            {
                // setConfiguration is non-public, so reflection runs it on the form, which is
                // never shown, before ELMERAConfig is read and edited.
                form.GetType().GetMethod("setConfiguration", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, null);
                var elmera = Ui.Get<ECGTools.ELMERA>(form, "ELMERAConfig");
                elmera.Equipment_M = new ECGTools.Equipment_M { Manufacturer = "Acme", Manufacturers_model_name = "Acme X" };
                elmera.InstitutionAddress_M.Kkh_id = "K1";
                // Missing modules and a missing diagnosis sequence are saved as empty.
                elmera.Medical_M = null;
                elmera.PatientStudy_M = new ECGTools.PatientStudy_M { Admitting_diagnosis_code_sequence = null };
                var data = form.saveXmlToDictionary(new Dictionary<string, string>(), elmera);
                // findAndReplace leaves the file name and both datetimes as placeholders, so they
                // are filled here for the statement to run on its own.
                string sql = form.findAndReplace(data).Replace("@FileName", "f_SiteA.apx").Replace("@CreatedDatetime", "").Replace("@SentDatetime", "");
                Assert.True(new QueryManager().ExecuteQuery(sql, Globals.TransferAppDbPath));
            }
            var row = Site.Rows().Rows[0];
            Assert.Equal("Acme", row["Equipment_M_Manufacturer"]);
            Assert.Equal("Acme X", row["Equipment_M_Manufacturers_model_name"]);
            Assert.Equal("K1", row["InstitutionAddress_M_Kkh_id"]);
            Assert.Equal("", row["Medical_M_Patient_state"]);
            Assert.Equal("", row["PatientStudy_M_Admitting_diagnosis_code_sequence"]);
        }

        [Fact]
        public void DemoSiteIsMarkedAndContractIsNot()
        {
            // Each pair is the stored DemoVersion and the string getDemoString must return for it;
            // a null version reads as CONTRACT.
            foreach (var pair in new[] { new[] { "DEMO", "DEMO" }, new[] { "EXPIRED", "EXPIRED" }, new[] { "CONTRACT", "CONTRACT" }, new[] { null, "CONTRACT" } })
            {
                Globals.ElmeraMemberInstance = new ELMERAMember { DemoVersion = pair[0] };
                Assert.Equal(pair[1], ELMERAMember.getDemoString());
            }
            // With the site set to DEMO, the series comment of a saved record is the demo marker.
            Site.Fresh(demo: "DEMO");
            using (var form = Ui.Open(new frmPatientDetails()))
                Assert.Equal(Constants.DEMO_APP, form.setSeriesModuleData().Series_comment);
        }

        [Fact]
        public void ResetCardOverwritesEcgDatInACardFolderWithoutTrailingSeparator()
        {
            // The folder path has no trailing separator, the case the test name covers, and a GUID
            // keeps runs apart.
            string card = Path.Combine(Path.GetTempPath(), "card" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(card);
            File.WriteAllBytes(Path.Combine(card, "cnav.dat"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(card, "ecg.dat"), new byte[] { 5, 5, 5 });
            Globals.HolterDirectory = card;
            ApplicationParameters.CleanUp = true;
            // With CleanUp on, createNewDatFile returns 0 and the three-byte ecg.dat is replaced
            // by 524288 zero bytes, checked next.
            Assert.Equal(0, Holter.createNewDatFile(true));
            byte[] overwritten = File.ReadAllBytes(Path.Combine(card, "ecg.dat"));
            Assert.Equal(524288, overwritten.Length);
            Assert.All(overwritten, b => Assert.Equal(0, b));
        }
    }
}
