/*
 * Re-imports archived ECG files into the transfer database, removes selected file records from the
 * grid, and finds the main recording file in the Holter directory. For each browsed file,
 * setFileStatus calls getReimportedPatientInfo to unpack the archive and read sex, date of birth
 * and patient id. Those values are encrypted into a dictionary built from the configuration,
 * turned into a query and executed. Only when that query succeeds is a status update run and the
 * file moved into the outbox. Errors are logged per file, so one bad file does not stop the rest
 * of the batch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TransferHelper;
using System.IO.Compression;
using System.Xml.Linq;
using TransferApplication.Helpers;
using TransferApplication.Forms;
using ECGTools;
using SecurityManager;
using NodaTime;
using Microsoft.Win32;
using System.Management;
using XMLParsing;
using MPSHelper;
using Newtonsoft.Json;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using OfficeOpenXml;

namespace TransferApplication.Forms
{
    public partial class frmPatientDetails : Form
    {
        #region Variable Declaration
        /// <summary>
        /// Returns [sex, date of birth, patient id] read from the XML inside an archive. For
        /// "C:\in\rec.apx" it copies to "C:\in\rec.zip", extracts into "C:\in\rec" and loads
        /// "C:\in\rec\rec.xml". The finally block deletes the temporary zip and folder whether
        /// reading succeeded or threw.
        /// </summary>
        private string[] getReimportedPatientInfo(string fileName)
        {
            string[] strInfo = new string[3];
            string fileDir = string.Empty;
            string currFilename = string.Empty;
            string zipName = string.Empty;
            string directory = string.Empty;
            try
            {
                fileDir = Path.GetDirectoryName(fileName);
                currFilename = Path.GetFileNameWithoutExtension(fileName);
                
                zipName = fileDir + Path.DirectorySeparatorChar + currFilename + ".zip";
                directory = fileDir + Path.DirectorySeparatorChar + currFilename;
                // File.Copy without overwrite throws if the destination exists, so a leftover zip
                // from an earlier run is removed first.
                if (File.Exists(zipName)) File.Delete(zipName);
                File.Copy(fileName, zipName);
                ZipFile.ExtractToDirectory(zipName, directory);
                // The XML inside the archive must share the archive's base name, or the load
                // throws and the error is logged and rethrown.
                string xmlFileName = directory + Path.DirectorySeparatorChar + currFilename + ".xml";
                XElement xml = XElement.Load(xmlFileName);
                string xmlstr = xml.ToString();
                dynamic ecgDetails = new DynamicXml(xmlstr, true);
                strInfo[0] = ecgDetails.Patient_M.patients_sex.Value.ToString();
                // The archive stores an age rather than a birth date, so the birth date is derived
                // from the age. It is stored in the SQLite short date format. A non-numeric age
                // makes Convert.ToInt32 throw.
                int patientAge = Convert.ToInt32(ecgDetails.PatientStudy_M.patients_age.Value.ToString());
                string dob = Utils.FormatDateTime(Utils.CalculateDob(patientAge), Constants.DATEFORMAT_SQLITE_SHORTDATE_STORAGE);
                strInfo[1] = dob;
                strInfo[2] = ecgDetails.Patient_M.patient_id.Value.ToString();
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                // A bare throw keeps the original stack trace, and the caller's per-file catch
                // then skips this file.
                throw;
            }
            finally
            {
                File.Delete(zipName);
                Directory.Delete(directory, true);
            }
            return strInfo;
        }

        /// <summary>
        /// Each browsed file gets its own try block. A failure while reading, querying or moving
        /// one file is logged and the loop continues with the next file.
        /// </summary>
        private void setFileStatus(string[] browsedFiles)
        {
            //Update Database
            foreach (string fileName in browsedFiles)
            {
                try
                {
                    string currFileName = Path.GetFileName(fileName);
                    string[] patientInfo = getReimportedPatientInfo(fileName);
                    
                    string dob = "", sex = "", patientID = "";

                    sex = patientInfo[0];
                    dob = patientInfo[1];
                    patientID = patientInfo[2];
                    //Open config files
                    setConfiguration();
                    // The dictionary is rebuilt from the configuration for every file, so values
                    // replaced for one file do not carry into the next.
                    _xmlData = new Dictionary<string, string>();
                    _xmlData = saveXmlToDictionary(_xmlData, this.ELMERAConfig);

                    ////Patientdetails replace
                    _xmlData["Patient_M_Patients_birth_date"] = _security.Encrypt(dob);
                    // Along with the birth date above, the id and sex taken from the archive
                    // replace the configured values. They are encrypted before they reach the
                    // query.
                    _xmlData["Patient_M_Patient_id"] = _security.Encrypt(patientID);
                    _xmlData["Patient_M_Patients_sex"] = _security.Encrypt(sex);

                    string query = findAndReplace(_xmlData);
                    // Removing the quotes turns the literal '@FileName' into a real SQLite
                    // parameter, bound to currFileName in the ExecuteQuery call below. A name
                    // containing an apostrophe therefore cannot break the SQL text.
                    query = query.Replace("'@FileName'", "@FileName");
                    // The sent timestamp is left blank and the created timestamp is set to now in
                    // SQLite storage format.
                    query = query.Replace("@SentDatetime", string.Empty);
                    query = query.Replace("@CreatedDatetime", Utils.FormatDateTime(DateTime.Now, Constants.DATEFORMAT_SQLITE_STORAGE));

                    QueryManager queryManager = new QueryManager();
                    // If the insert returns false, the exception goes to the outer catch. The file
                    // is then neither status-updated nor moved.
                    if (!queryManager.ExecuteQuery(query, Globals.TransferAppDbPath, new System.Data.SQLite.SQLiteParameter("@FileName", currFileName)))
                        throw new Exception("Apx not Re-imported : " + currFileName);
                    else ActivityLog.Insert("Re-import files", "File: " + currFileName + " imported succesfully.", false);


                    //Update Querystatus
                    string strQuery = Constants.UPDATE_STATUS_QUERY_PENDING;
                    try
                    {
                        // The file is moved to the outbox only if the status query succeeds and no
                        // file of the same name is already there. Otherwise it stays in its
                        // browsed location. Errors here are logged by the inner catch.
                        if (_sqlManager.ExecuteQuery(strQuery, Globals.TransferAppDbPath))
                        {
                            if (!File.Exists(Globals.OutBoxDirectory + Path.DirectorySeparatorChar + currFileName))
                            {
                                File.Move(fileName, Globals.OutBoxDirectory + Path.DirectorySeparatorChar + currFileName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.logError(ex);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.logError(ex);
                }
            }
        }

        /// <summary>
        /// Removes the selected grid rows after a Yes/No confirmation. Nothing is removed if no row
        /// is selected.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (dgvFileList.SelectedRows.Count > 0)
            {
                DialogResult result = frmMessageBox.Show(Globals.TranslationKeyValue["msgConfirmRemoveFiles"], Globals.TranslationKeyValue["ttlNote"], frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNo, Globals.TranslationKeyValue["btnMsgYes"], Globals.TranslationKeyValue["btnMsgNo"]);
                if (result == DialogResult.Yes)
                {
                    foreach (DataGridViewRow row in dgvFileList.SelectedRows)
                    {
                        try
                        {
                            // Each row must provide Id, FileName and a StatusId that parses as an
                            // integer. A null cell or non-numeric status throws and sends that row
                            // to the catch.
                            updateDatabase(row.Cells["Id"].Value.ToString(), row.Cells["FileName"].Value.ToString(), Convert.ToInt32(row.Cells["StatusId"].Value.ToString()));
                            ActivityLog.Insert("Remove files ", "File: " + row.Cells["FileName"].Value.ToString() + "removed succesfully.", false);
                        }
                        catch (Exception ex)
                        {
                            // A failed row is recorded with the inner exception's message when one
                            // exists, since that usually carries the underlying cause. The
                            // remaining rows are still processed.
                            ELMERAModules.UpdateErrorStatus(row.Cells["Id"].Value.ToString(), row.Cells["FileName"].Value.ToString(), (ex.InnerException != null) ? ex.InnerException.Message : ex.Message);
                            ActivityLog.Insert("Remove files ", "File: " + row.Cells["FileName"].Value.ToString() + " removed failed.", true);
                        }
                    }
                    // The success message is shown once after the loop, whatever the outcome of
                    // individual rows.
                    frmMessageBox.Show(Globals.TranslationKeyValue["msgRecordDeleteSuccess"]);
                }
                // The grid is rebound whether the user answered Yes or No.
                bindGrid();
            }
            else
            {
                Globals.ShowError(Globals.TranslationKeyValue["msgSelectRemoveFiles"]);
            }
            
        }
        /// <summary>
        /// Picks the primary recording file in the Holter directory, based on the manufacturer
        /// detected from its files. Returns an empty string when no directory is set or the
        /// manufacturer matches no case.
        /// </summary>
        private string getFileName()
        {
            if (Globals.HolterDirectory.Equals(string.Empty)) return string.Empty;

            string[] filePaths = Directory.GetFiles(Globals.HolterDirectory);
            string[] manufacturerMdl = HwUtils.getManufacturerModel(filePaths);
            // Element 0 holds the manufacturer and element 3, when not null, a system ECG file
            // name. The switch compares a lower-cased copy.
            string device = manufacturerMdl[0].ToLower();
            string filename = string.Empty;
            switch (device)
            {
                case "mit": case "huntleigh":
                    // Two manufacturers share this case, so the original-case value decides
                    // between the huntleighMITFiles and geMITFiles patterns.
                    if (manufacturerMdl[0].Equals(RecorderConstants.HUNTLEIGH))
                    {
                        filename = HwUtils.findActualFilename(filePaths, RecorderConstants.huntleighMITFiles[0]);
                    }
                    else
                    {
                        filename = HwUtils.findActualFilename(filePaths, RecorderConstants.geMITFiles[0]);
                    }
                    break;
                case "picomed":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.picomedFiles[0]);
                    break;
                case "amt":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.ixbedexFiles[0]);
                    //Check for System ECG
                    if (manufacturerMdl[3] != null)
                    {
                        // When a system ECG file name was detected, it replaces the manufacturer's
                        // default file.
                        filename = HwUtils.findActualFilename(filePaths, manufacturerMdl[3]);
                    }
                    break;
                case "ishne":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.ishneFiles[0]);
                    //Check for System ECG
                    if (manufacturerMdl[3] != null)
                    {
                        filename = HwUtils.findActualFilename(filePaths, manufacturerMdl[3]);
                    }
                    break;
                case "customedflash100":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.customedFiles[0]);
                    break;
                case "jotatec":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.jotatecFiles[0]);
                    //Check for System ECG
                    if (manufacturerMdl[3] != null)
                    {
                        filename = HwUtils.findActualFilename(filePaths, manufacturerMdl[3]);
                    }
                    break;
                case "drschmidt":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.drSchmidtFiles[0]);
                    // If the first drSchmidtFiles pattern finds nothing, the second pattern list
                    // is tried before the system ECG check.
                    if (filename == null)
                    {
                        filename = HwUtils.findActualFilename(filePaths, RecorderConstants.drSchmidtFiles2[0]);
                    }
                    //Check for System ECG
                    if (manufacturerMdl[3] != null)
                    {
                        filename = HwUtils.findActualFilename(filePaths, manufacturerMdl[3]);
                    }
                    break;
                case "edf":
                    filename = HwUtils.findActualFilename(filePaths, RecorderConstants.edfFiles[0]);
                    //Check for System ECG
                    if (manufacturerMdl[3] != null)
                    {
                        filename = HwUtils.findActualFilename(filePaths, manufacturerMdl[3]);
                    }
                    break;
                case "twintrac": case "sraplus_v2":
                    // As with the MIT case, the original-case value decides between the
                    // sraplusV2Files and twintracFiles patterns.
                    if (manufacturerMdl[0].Equals(RecorderConstants.SRAPLUS_V2))
                    {
                        filename = HwUtils.findActualFilename(filePaths, RecorderConstants.sraplusV2Files[0]);
                    }
                    else
                    {
                        filename = HwUtils.findActualFilename(filePaths, RecorderConstants.twintracFiles[0]);
                    }
                    break;
            }
            return filename;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Delegates to the parameterless overload, so the button and any other caller share
            // the same save logic.
            btnSave_Click();
        }
        #endregion
    }
}
