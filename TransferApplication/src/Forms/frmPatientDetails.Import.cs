using System;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using TransferApplication.Helpers;
using System.Xml.Linq;
using System.IO;
using XMLParsing;
using TransferHelper;

namespace TransferApplication.Forms
{
    public partial class frmPatientDetails : Form
    {
        /// <summary>
        /// Event handles Import data 
        /// </summary>
        /// <param name="sender">object, as passed by the system or control that raised the event.</param>
        /// <param name="e">EventArgs, as passed by the system or control that raised the event.</param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // The import file's full path is the configured import directory, the platform's
            // directory separator and a fixed file name from Constants.
            string _filePath = string.Concat(ApplicationParameters.ImportDirectory, Path.DirectorySeparatorChar, Constants.ELMERA_IMPORT_XML);
            try
            {

                // When the file is absent, no field is touched and the user only sees the
                // UnabletoImport message.
                if (File.Exists(_filePath))
                {
                    XElement _xmlFile = XElement.Load(_filePath);
                    // The serialized text is kept so each tag can be checked with Contains before
                    // its dynamic member is read; the match is against the whole document, not a
                    // particular parent element.
                    string _xmlFileText = _xmlFile.ToString();

                    // Member access on this dynamic object, such as Patient_M.first_names, is
                    // resolved at runtime against the loaded XML.
                    dynamic _xmlFileData = new DynamicXml(_xmlFileText, true);
                    if (_xmlFileText.Contains("<first_names>"))
                    {
                        // A null Value clears the text box rather than leaving the previous value.
                        txtFirstName.Text = _xmlFileData.Patient_M.first_names.Value != null ? _xmlFileData.Patient_M.first_names.Value.ToString() : string.Empty;

                    }

                    if (_xmlFileText.Contains("<last_name>"))
                    {
                        txtLastName.Text = _xmlFileData.Patient_M.last_name.Value != null ? _xmlFileData.Patient_M.last_name.Value.ToString() : string.Empty;

                    }

                    if (_xmlFileText.Contains("<patient_id>"))
                    {
                        txtIdNumber.Text = _xmlFileData.Patient_M.patient_id.Value != null ? _xmlFileData.Patient_M.patient_id.Value.ToString() : string.Empty;

                    }

                    if (_xmlFileText.Contains("<patient_comments>"))
                    {
                        richtxtComments.Text = _xmlFileData.Patient_M.patient_comments.Value != null ? _xmlFileData.Patient_M.patient_comments.Value.ToString() : string.Empty;
                    }

                    if (_xmlFileText.Contains("<patients_sex>"))
                    {
                        // The comparison is exact and case-sensitive, so "m" or "male" falls to
                        // the last branch and clears both radio buttons.
                        if (_xmlFileData.Patient_M.patients_sex.Value.ToString() == "M")

                            rbtnMale.Checked = true;
                        else if (_xmlFileData.Patient_M.patients_sex.Value.ToString() == "F") rbtnFeMale.Checked = true;
                        else rbtnMale.Checked = rbtnFeMale.Checked = false;

                    }

                    if (_xmlFileText.Contains("<patients_birth_date>"))
                    {
                        var _dtdob = _xmlFileData.Patient_M.patients_birth_date.Value;
                        // A null or empty birth date leaves mtxtDob unchanged.
                        if (_dtdob != null && _dtdob != string.Empty)
                        {
                            DateTime.TryParseExact(_dtdob.ToString(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dtDobValue);
                            // This assignment replaces whatever TryParseExact wrote, so dtDobValue
                            // is the result of Utils.ValidateDateTime.
                            dtDobValue = Utils.ValidateDateTime(_dtdob.ToString(), "yyyy-MM-dd");
                            // DateTime.MinValue is treated as "no valid date"; otherwise, for
                            // example, "1980-03-15" with a DateFormat of dd.MM.yyyy is shown as
                            // 15.03.1980.
                            if (!dtDobValue.Equals(DateTime.MinValue)) mtxtDob.Text = dtDobValue.ToString(Globals.ElmeraMemberInstance.DateFormat);
                        }
                    }
                    // A fresh CaseHistory is created on every import of an existing file, so
                    // earlier height and weight are discarded even when the file has neither tag;
                    // it must exist before the assignments below.
                    Globals.CaseHistory = new ECGTools.CaseHistory();
                    // Height and weight are read from PatientStudy_M, not Patient_M, and parsed
                    // with the invariant culture, so "1.75" always uses a dot as its decimal
                    // separator.
                    if (_xmlFileText.Contains("<patients_size>"))
                    {
                        // A non-numeric value throws, which skips the weight and the success log
                        // entry; a decimal weight is rounded to whole kilograms.
                        if (_xmlFileData.PatientStudy_M.patients_size.Value != null && _xmlFileData.PatientStudy_M.patients_size.Value != string.Empty)
                            Globals.CaseHistory.Height = Convert.ToDouble(_xmlFileData.PatientStudy_M.patients_size.Value, CultureInfo.InvariantCulture);
                    }
                    if (_xmlFileText.Contains("<patients_weight>"))
                    {
                        if (_xmlFileData.PatientStudy_M.patients_weight.Value != null && _xmlFileData.PatientStudy_M.patients_weight.Value != string.Empty)
                            Globals.CaseHistory.Weight = Convert.ToInt32(Convert.ToDouble(_xmlFileData.PatientStudy_M.patients_weight.Value, CultureInfo.InvariantCulture));
                    }

                    // This is reached only when every step above finished without an exception.
                    ActivityLog.Insert("Import data ", "Data imported succesfully.", false);

                }
                else frmMessageBox.Show(Globals.TranslationKeyValue["UnabletoImport"]);
            }
            catch (Exception ex)
            {
                // Fields filled before the failure keep their new values, so the user is told.
                ExceptionHandler.logError(ex);
                // The same message is used for a missing file, so the user cannot tell the two
                // cases apart.
                frmMessageBox.Show(Globals.TranslationKeyValue["UnabletoImport"]);
            }
        }
    }
}
