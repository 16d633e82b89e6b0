/*
 * Drives the patient details form end to end on fresh sites. Saving turns a recording from the
 * import folder or a card into a signed .apx archive in the outbox, plus a pending row in
 * tXmlData. Other tests cover import from XML, filtering and removing rows, the medical history
 * dialog of the insurance protocol, and closing with data present. Fill enters a valid patient,
 * Run waits for a button's job, and Signed opens a row's archive and checks its signature list.
 * Tests keep the form and any answering timer in the fields inherited from FormTest.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class PatientScreenTests : FormTest
    {
        /// <summary>
        /// The defaults form a complete patient; tests pass first or id to vary one field. The mask
        /// takes day first, so 01/02/1970 is 1 February, as the medical history test computes the
        /// age.
        /// </summary>
        internal static frmPatientDetails Fill(frmPatientDetails form, string first = "Anna", string id = "P-1")
        {
            Ui.Get<TextBox>(form, "txtFirstName").Text = first;
            Ui.Get<TextBox>(form, "txtLastName").Text = "Meier";
            Ui.Get<TextBox>(form, "txtIdNumber").Text = id;
            Ui.Get<MaskedTextBox>(form, "mtxtDob").Text = "01/02/1970";
            Ui.Get<RadioButton>(form, "rbtnMale").Checked = true;
            return form;
        }

        /// <summary>
        /// Clicks a button whose job ends by enabling the form again.
        /// </summary>
        internal static void Run(frmPatientDetails form, string handler)
        {
            Ui.Click(form, handler);
            Ui.Pump(() => form.Enabled);
        }

        static string Md5(byte[] data)
        {
            // Same text form as the stored signatures: 32 lowercase hex digits with no dashes.
            using (var md5 = MD5.Create()) return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLower();
        }

        [Fact]
        public void SaveConvertsTheRecordingIntoAnApxAndAPendingRow()
        {
            Site.Fresh();
            byte[] data = Site.MitRecording();
            form = Fill(Ui.Open(new frmPatientDetails()), id: "P-1$7");
            Run(form, "btnSave_Click");
            DataRow row = Site.Rows().Rows.Cast<DataRow>().Single();
            Assert.Equal(Constants.FILESTATUS_PENDING.ToString(), row["Status"].ToString());
            // The row's signature is the MD5 of the raw recording, the same value written into the
            // XML.
            Assert.Equal(Md5(data), row["Content_M_Signature"]);
            // The patient ID is stored encrypted; decrypting gives back the whole ID, '$' part
            // included.
            Assert.Equal("P-1$7", new SecurityManager.Security().Decrypt(row["Patient_M_Patient_id"].ToString()));
            // The file is named after the subject part of the ID, before the '$'.
            Assert.StartsWith("P-1.", row["FileName"].ToString());
            var entries = Signed(row);
            Assert.Equal(data, entries[".dat"]);
            string xml = System.Text.Encoding.UTF8.GetString(entries[".xml"]);
            Assert.Contains("<manufacturers_model_name>MIT</manufacturers_model_name>", xml);
            Assert.Contains("<signature>" + Md5(data) + "</signature>", xml);
            // After a save the form is cleared for the next patient, and the grid lists the new
            // row.
            Assert.Equal("", Ui.Get<TextBox>(form, "txtFirstName").Text);
            Assert.Equal(1, Ui.Get<DataGridView>(form, "dgvFileList").Rows.Count);
        }

        /// <summary>
        /// The row's .apx by what follows the record's name, after checking each .sig line against the file it names.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, byte[]> Signed(DataRow row)
        {
            using (var zip = ZipFile.OpenRead(Path.Combine(Globals.OutBoxDirectory, row["FileName"].ToString())))
            {
                Func<ZipArchiveEntry, byte[]> read = e => { using (var s = e.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); } };
                // The .sig entry's name minus its extension is the prefix all entries share.
                // Cutting that many characters keys each entry by what follows. With "rec.sig" the
                // length is 7 − 4 = 3, so "rec.dat" is keyed ".dat" and "rec" is keyed "".
                int name = zip.Entries.Single(e => e.Name.EndsWith(".sig")).Name.Length - 4;
                var entries = zip.Entries.ToDictionary(e => e.Name.Substring(name), read);
                // Each .sig line is name=md5, and the named entry must hash to that value.
                // Splitting on both '\n' and '\r' with empty parts removed drops the gaps left by
                // \r\n endings.
                foreach (string line in System.Text.Encoding.UTF8.GetString(entries[".sig"]).Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                    Assert.Equal(line.Split('=')[1], Md5(read(zip.GetEntry(line.Split('=')[0]))));
                return entries;
            }
        }

        [Fact]
        public void SaveMakesOneRecordForEachRecordingOnAFarosCard()
        {
            Site.Fresh();
            // The card layout has recordings under DATA/<day>, a configuration file in SYS and a
            // LOG file at the top.
            string day = Path.Combine(Site.Import, "DATA", "20261201");
            Directory.CreateDirectory(day);
            Directory.CreateDirectory(Path.Combine(Site.Import, "SYS"));
            File.WriteAllText(Path.Combine(Site.Import, "SYS", "FAROS.CFG"), "cfg");
            File.WriteAllText(Path.Combine(Site.Import, "LOG"), "log");
            var sources = new[] { "10-00-00", "12-00-00", "14-00-00" }.Select((name, n) =>
            {
                // Each recording gets its own byte pattern (multiplier 3, 4 or 5), so their MD5s
                // differ and every archive matches exactly one source.
                byte[] data = Enumerable.Range(0, 204900).Select(i => (byte)(i * (n + 3))).ToArray();
                File.WriteAllBytes(Path.Combine(day, name + ".edf"), data);
                return Md5(data);
            }).ToList();
            form = Fill(Ui.Open(new frmPatientDetails()));
            Run(form, "btnSave_Click");
            var rows = Site.Rows().Rows.Cast<DataRow>().ToList();
            Assert.Equal(3, rows.Count);
            foreach (DataRow row in rows)
            {
                var entries = Signed(row);
                // Remove succeeds once for each hash, so three rows with three distinct recordings
                // means one archive for each recording.
                Assert.True(sources.Remove(Md5(entries[".edf"])));
                Assert.Equal("cfg", System.Text.Encoding.UTF8.GetString(entries[".CFG"]));
                // The log has no extension, so its key is the empty string.
                Assert.Equal("log", System.Text.Encoding.UTF8.GetString(entries[""]));
                Assert.True(entries.ContainsKey(".xml"));
            }
            // Saving leaves the import folder empty.
            Assert.Empty(Directory.EnumerateFileSystemEntries(Site.Import));
        }

        [Fact]
        public void SaveRefusesMissingFieldsAndAMissingRecording()
        {
            Site.Fresh();
            form = Fill(Ui.Open(new frmPatientDetails()), first: "");
            Run(form, "btnSave_Click");
            Assert.Equal(Globals.TranslationKeyValue["lblErrorMessage"], Ui.Get<Label>(form, "lblErrorMessage").Text);
            Ui.Get<TextBox>(form, "txtFirstName").Text = "Anna";
            // 31 February fits the mask but is not a date, so the date error icon shows.
            Ui.Get<MaskedTextBox>(form, "mtxtDob").Text = "31/02/1970";
            Run(form, "btnSave_Click");
            Assert.True(Ui.Get<PictureBox>(form, "pbDobError").Visible);
            Ui.Get<MaskedTextBox>(form, "mtxtDob").Text = "01/02/1970";
            Run(form, "btnSave_Click");
            // With valid fields and no recording found, the form asks for the card and no row is
            // written.
            Assert.Equal(Globals.TranslationKeyValue["msgInsertCard"], Ui.Get<Label>(form, "lblErrorMessage").Text);
            Assert.Equal(0, Site.Rows().Rows.Count);
        }

        [Fact]
        public void ImportFillsTheFieldsFromTheImportFile()
        {
            Site.Fresh();
            form = Ui.Open(new frmPatientDetails());
            // seen collects the text of each message box shown while the timer runs.
            var seen = Ui.Answer(out timer);
            Ui.Click(form, "btnImport_Click");
            Assert.Equal(new[] { Globals.TranslationKeyValue["UnabletoImport"] }, seen);
            // The XML uses a namespace. Sex F selects the female button, the ISO birth date
            // 1980-03-04 shows as 04/03/1980, and the weight goes to Globals.CaseHistory.
            File.WriteAllText(Path.Combine(Site.Import, Constants.ELMERA_IMPORT_XML), "<ELMERA xmlns=\"urn:x\"><Patient_M><first_names>Eva</first_names><last_name>Roth</last_name>" +
                "<patient_id>X-9</patient_id><patients_sex>F</patients_sex><patients_birth_date>1980-03-04</patients_birth_date></Patient_M>" +
                "<PatientStudy_M><patients_size>170</patients_size><patients_weight>60</patients_weight></PatientStudy_M></ELMERA>");
            Ui.Click(form, "btnImport_Click");
            Assert.Equal("Eva", Ui.Get<TextBox>(form, "txtFirstName").Text);
            Assert.Equal("X-9", Ui.Get<TextBox>(form, "txtIdNumber").Text);
            Assert.True(Ui.Get<RadioButton>(form, "rbtnFeMale").Checked);
            Assert.Equal("04/03/1980", Ui.Get<MaskedTextBox>(form, "mtxtDob").Text);
            Assert.Equal(60, Globals.CaseHistory.Weight);
            // The size "17x" is not a number, so a second UnabletoImport message follows.
            File.WriteAllText(Path.Combine(Site.Import, Constants.ELMERA_IMPORT_XML), "<ELMERA xmlns=\"urn:x\"><Patient_M><first_names>Max</first_names></Patient_M>" +
                "<PatientStudy_M><patients_size>17x</patients_size></PatientStudy_M></ELMERA>");
            Ui.Click(form, "btnImport_Click");
            Assert.Equal(Globals.TranslationKeyValue["UnabletoImport"], seen.Last());
            Assert.Equal(2, seen.Count);
        }

        /// <summary>
        /// Inserts a row directly, with fields encrypted as the form stores them. The patient ID is
        /// "ID" plus the status, so the grid can be checked by ID, and each file name is unique.
        /// </summary>
        internal static void AddRow(int status, string sent)
        {
            var security = new SecurityManager.Security();
            Assert.True(new QueryManager().ExecuteQuery("Insert into tXmlData (Name_M_First_names,Name_M_Last_name,Patient_M_Patient_id,Patient_M_Patients_birth_date,Status,FileName,CreatedDatetime,SentDatetime) values ('" +
                security.Encrypt("A") + "','" + security.Encrypt("B") + "','" + security.Encrypt("ID" + status) + "','" + security.Encrypt("1970-01-01") + "'," + status +
                ",'x_SiteA_" + Guid.NewGuid().ToString("N") + ".apx','2026-01-01 00:00:00','" + sent + "')", Globals.TransferAppDbPath));
        }

        [Fact]
        public void FilterShowsPendingAndErrorOrSentRows()
        {
            Site.Fresh();
            // Two unsent rows with statuses 73 and 75, and two rows with status 74: one sent now
            // and one sent long ago.
            AddRow(73, "");
            AddRow(75, "");
            AddRow(74, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            AddRow(74, "1999-01-01 00:00:00");
            form = Ui.Open(new frmPatientDetails());
            var filter = Ui.Get<ComboBox>(form, "cmbGridViewFilter");
            var grid = Ui.Get<DataGridView>(form, "dgvFileList");
            Func<string> ids = () => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["PatientId"].Value).OrderBy(v => v));
            Assert.Equal("ID73,ID74,ID75", ids());
            filter.SelectedIndex = 1;
            // Filter 1 keeps only the status 74 row sent today; filter 2 keeps both status 74
            // rows, whatever their send time.
            Assert.Equal("ID74", ids());
            filter.SelectedIndex = 2;
            Assert.Equal("ID74,ID74", ids());
        }

        [Fact]
        public void RemoveDeletesTheSelectedRowsAndTheirFiles()
        {
            Site.Fresh();
            form = Ui.Open(new frmPatientDetails());
            var seen = Ui.Answer(out timer);
            var grid = Ui.Get<DataGridView>(form, "dgvFileList");
            grid.ClearSelection();
            // With nothing selected, Remove only shows msgSelectRemoveFiles.
            Ui.Click(form, "btnRemove_Click");
            Assert.Equal(new[] { Globals.TranslationKeyValue["msgSelectRemoveFiles"] }, seen);
            AddRow(73, "");
            // Switching the filter away and back reloads the grid, so the row inserted behind the
            // form's back appears.
            Ui.Get<ComboBox>(form, "cmbGridViewFilter").SelectedIndex = 1;
            Ui.Get<ComboBox>(form, "cmbGridViewFilter").SelectedIndex = 0;
            string file = Path.Combine(Globals.OutBoxDirectory, Site.Rows().Rows[0]["FileName"].ToString());
            // An outbox file carrying the row's file name, which Remove must delete as well.
            File.WriteAllText(file, "apx");
            grid.Rows[0].Selected = true;
            Ui.Click(form, "btnRemove_Click");
            Assert.Equal(Globals.TranslationKeyValue["msgRecordDeleteSuccess"], seen.Last());
            Assert.Equal(0, Site.Rows().Rows.Count);
            Assert.False(File.Exists(file));
            Assert.Equal(0, grid.Rows.Count);
        }

        [Fact]
        public void InsuranceProtocolAsksForTheMedicalHistory()
        {
            Site.Fresh("PHYS_AND_24", kkh: "KKH-1");
            Site.MitRecording();
            form = Fill(Ui.Open(new frmPatientDetails()));
            var protocol = Ui.Get<ComboBox>(form, "cmbProtocolName");
            // Choosing the /KKH protocol shows the medical history button and makes the history
            // mandatory: saving without it shows the error icon and writes nothing.
            protocol.SelectedItem = Constants.PROTOCOL_SRADOC + "/KKH";
            Assert.True(Ui.Get<Button>(form, "btnMedicalHistory").Visible);
            Run(form, "btnSave_Click");
            Assert.True(Ui.Get<PictureBox>(form, "pbAnamneseError").Visible);
            Assert.Equal(0, Site.Rows().Rows.Count);
            bool opened = false;
            timer = new System.Windows.Forms.Timer { Interval = 50 };
            // The timer waits for the history dialog, sets an insurance number and ends the dialog
            // with OK.
            timer.Tick += (s, e) =>
            {
                var anamnese = Application.OpenForms.OfType<frmAnamneseBowBesV>().FirstOrDefault();
                if (anamnese == null) return;
                opened = anamnese.Text != null;
                Globals.CaseHistory.InsuranceNumber = "A123456789";
                anamnese.Hide();
                anamnese.DialogResult = DialogResult.OK;
            };
            timer.Start();
            Ui.Click(form, "btnMedicalHistory_Click");
            Assert.True(opened);
            // The popup title combines the patient ID with the age computed from the 01/02/1970
            // birth date.
            Assert.Equal("P-1, " + TransferHelper.Utils.CalculateAge(new DateTime(1970, 2, 1)) + " years", Globals.PopupFormTitle);
            Run(form, "btnSave_Click");
            DataRow row = Site.Rows().Rows.Cast<DataRow>().Single();
            // The insurance number is stored encoded in Patient_M_Other_id, and the protocol name
            // becomes the variant for the site's PHYS_AND_24 role.
            Assert.Equal(SecurityManager.IdEncoder.getEncodedString("A123456789"), row["Patient_M_Other_id"]);
            Assert.Equal(Constants.ixbedexProtocolName_V2_PHYS_AND_24, row["ClinicalTrialSubject_M_Clinical_trial_protocol_name"]);
        }

        [Fact]
        public void MedicalHistoryTakesOnlyChosenAnswersAndSizesInRange()
        {
            Site.Fresh();
            // Cleared so the dialog starts without an earlier case history.
            Globals.CaseHistory = null;
            using (var history = Ui.Open(new frmAnamneseBowBesV()))
            {
                Func<string, string, ComboBox> combo = (panel, name) => Ui.Get<ComboBox>(Ui.Get<Panel>(history, panel), name);
                var bmi = Ui.Get<Panel>(history, "bmiWidget");
                // A height of 50 is out of range, so no BMI shows. With 180 and 81 the BMI is 81 /
                // 1.8² = 25.
                Ui.Get<TextBox>(bmi, "txtHeight").Text = "50";
                Ui.Get<TextBox>(bmi, "txtWeight").Text = "80";
                Assert.Equal("", Ui.Get<Label>(bmi, "lblBMIValue").Text);
                Ui.Get<TextBox>(bmi, "txtHeight").Text = "180";
                Ui.Get<TextBox>(bmi, "txtWeight").Text = "81";
                Assert.Equal("25", Ui.Get<Label>(bmi, "lblBMIValue").Text);
                Ui.Get<TextBox>(history, "txtInsuranceNumber").Text = "A123456789";
                // btnToNo answers the questions with "Nein"; the loop below then clears two of
                // them again.
                Ui.Click(history, "btnToNo_Click");
                // Typed text selects no item: the answer is still missing.
                foreach (var panel in new[] { "rauchen", "khk" })
                {
                    combo(panel, "cmbFirst").SelectedIndex = -1;
                    combo(panel, "cmbFirst").Text = "vielleicht";
                }
                Ui.Click(history, "btnAccept_Click");
                Assert.True(Ui.Get<Label>(history, "lblErrorMessage").Visible);
                foreach (var panel in new[] { Ui.Get<Panel>(history, "rauchen"), Ui.Get<Panel>(history, "khk") })
                {
                    Assert.Equal("Red", Ui.Get<Label>(panel, "lblFirstCombo").ForeColor.Name);
                    // The panel's value method, called by reflection, returns null while no item
                    // is chosen.
                    Assert.Null(panel.GetType().GetMethod("value").Invoke(panel, null));
                }
                combo("rauchen", "cmbFirst").SelectedItem = "Nein";
                combo("khk", "cmbFirst").SelectedItem = "Nein";
                combo("arterielleHypertonie", "cmbFirst").SelectedItem = "Ja";
                combo("arterielleHypertonie", "cmbSecond").SelectedIndex = 1;
                Ui.Click(history, "btnAccept_Click");
                var codes = Globals.CaseHistory.DiagnosisCodes;
                // 28 codes in all, each "Nein" except the "Ja" chosen for arterielleHypertonie.
                Assert.Equal(28, codes.Count);
                Assert.Equal(27, codes.Count(c => c.Code_value == "Nein"));
            }
        }

        [Fact]
        public void ResetRecorderResetsTheCardFound()
        {
            Site.Fresh();
            // A blank rec.inf in the import folder is the card the reset button finds; byte 126
            // becomes 1, as in the tool test.
            File.WriteAllBytes(Path.Combine(Site.Import, "rec.inf"), new byte[512]);
            form = Ui.Open(new frmPatientDetails());
            Ui.Click(form, "pbResetHolter_Click");
            Assert.Equal(1, File.ReadAllBytes(Path.Combine(Site.Import, "rec.inf"))[126]);
        }

        [Fact]
        public void SaveReadsAPicomedCardFromTheConfiguredDrive()
        {
            Site.Fresh();
            string card = Path.Combine(Site.Root, "card");
            Directory.CreateDirectory(card);
            File.WriteAllBytes(Path.Combine(card, "ecg.dat"), Enumerable.Range(0, 4000000).Select(i => (byte)(1 + i % 250)).ToArray());
            File.WriteAllBytes(Path.Combine(card, "rec.inf"), new byte[512]);
            // The tenth argument points the card drive at the card folder.
            ApplicationParameters.Transact("False", "True", "", "", "", "", "14", Site.Root, "", card, Site.Import, "True");
            form = Fill(Ui.Open(new frmPatientDetails()));
            Run(form, "btnSave_Click");
            DataRow row = Site.Rows().Rows.Cast<DataRow>().Single();
            Assert.Equal("Picomed", row["Equipment_M_Manufacturers_model_name"]);
            Assert.True(Signed(row).ContainsKey(".dat"));
            // Saving from the card also resets it.
            Assert.Equal(1, File.ReadAllBytes(Path.Combine(card, "rec.inf"))[126]);
        }

        [Fact]
        public void CloseAsksFirstWhenTheFormHoldsData()
        {
            Site.Fresh();
            form = Fill(Ui.Open(new frmPatientDetails()));
            // The form holds data, so closing must ask first; answering No keeps the form open.
            var seen = Ui.Answer(out timer, Globals.TranslationKeyValue["btnMsgNo"]);
            Ui.Click(form, "pbClose_Click");
            Assert.Equal(new[] { Globals.TranslationKeyValue["msgExit"] }, seen);
            Assert.True(form.Visible);
        }
    }
}
