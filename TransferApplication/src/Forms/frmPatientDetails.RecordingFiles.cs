/*
 * Turns a processed Holter recording into a compressed outbox file, and also handles file
 * deletion, simulated send progress and some form UI state. copyRecordingFiles processes the
 * recording through Holter and zips the matching temp files on a background thread with ZipFiles.
 * It then renames the archive to the APX extension and writes the name and signature to the
 * database row for recId. updateDatabase deletes a database row first and only then removes the
 * matching file through deleteFileFromFolder. The worker handlers share the totalsize and
 * passedsize counters, and both zipping and the worker report progress through
 * Globals.LoadingText.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;
using ECGTools;
using TransferApplication.Helpers;
using System.Threading.Tasks;

namespace TransferApplication.Forms
{
    public partial class frmPatientDetails : Form
    {
        #region Method

        /// <summary>
        /// Returns false when processing fails or any exception is caught. When zipping reports
        /// failure, the rename and database update are skipped, but the method still returns true.
        /// </summary>
        public async Task<bool> copyRecordingFiles(ELMERA elmeraComposite, int recId)
        {

            try
            {
                ProcessedHolter processedHolter;

                Holter holter = new Holter();
                Globals.LoadingText = Globals.TranslationKeyValue["msgReading"] + " " + Globals.HolterDirectory;
                processedHolter = holter.processHolterFiles(elmeraComposite, _justOneHour, _maybeOneOrMoreHours);

                if (!processedHolter.IsProcessed)
                {
                    ExceptionHandler.logError(new Exception(processedHolter.ErrorMessage));
                    _holterProcessed = false;
                    // Errors starting with "NA_File" are logged and return without a dialog. Other
                    // "NA_" errors show the text between the first and second underscore, so
                    // "NA_Invalid_x" shows "Invalid". Anything else shows the generic
                    // contact-administrator message.
                    if (processedHolter.ErrorMessage != null && processedHolter.ErrorMessage.StartsWith("NA_File"))
                        return false;
                    else if (!String.IsNullOrEmpty(processedHolter.ErrorMessage) && processedHolter.ErrorMessage.StartsWith("NA_") && processedHolter.ErrorMessage.Split('_')[1] != null)
                        Globals.ShowError(processedHolter.ErrorMessage.Split('_')[1]);
                    else
                        Globals.ShowError(Globals.TranslationKeyValue["msgContactAdministrator"]);

                    return false;
                }
                // The record id and output name (without extension) are kept on the form only
                // after processing has succeeded.
                _recId = recId;
                _destfileName = processedHolter.OutputFileName;

                string outboxPath = Globals.OutBoxDirectory;
                if (!Directory.Exists(outboxPath))
                {
                    Directory.CreateDirectory(outboxPath);
                }
                bool success = false;
                // The archive is built on a thread-pool thread so the form stays responsive. The
                // lambda sets success, which is read after the await.
                await Task.Run(() =>
                {
                    // Temp files whose names contain the output name go into outbox/<name>.zip.
                    success = ZipFiles(processedHolter.OutputFileName, new DirectoryInfo(Globals.TempDirectory), outboxPath + Path.DirectorySeparatorChar + _destfileName + ".zip");
                });

                if (success)
                {
                    // File.Move throws if a file with the APX name already exists. That exception
                    // reaches the catch below, and the method returns false.
                    File.Move(outboxPath + Path.DirectorySeparatorChar + _destfileName + ".zip", outboxPath + Path.DirectorySeparatorChar + _destfileName + Constants.FILE_EXTENSION_APX);
                    // Single quotes are doubled because the values are spliced into the SQL text
                    // as literals. A null signature is stored as an empty string.
                    string query = Constants.UPDATEFILENAME_QUERY.Replace("@FileName", _destfileName.Replace("'", "''") + Constants.FILE_EXTENSION_APX)
                                                                 .Replace("@Id", recId.ToString())
                                                                 .Replace("@Signature", (processedHolter.Signature ?? string.Empty).Replace("'", "''"));
                    QueryManager sqlManager = new QueryManager();
                    sqlManager.ExecuteQuery(query, Globals.TransferAppDbPath);
                    _holterProcessed = true;
                    ActivityLog.Insert("File saved", "File: " + _destfileName + Constants.FILE_EXTENSION_APX + " saved succesfully", false);
                }

                // The import XML is removed whether or not zipping succeeded.
                if (File.Exists(ApplicationParameters.ImportDirectory + Path.DirectorySeparatorChar + Constants.ELMERA_IMPORT_XML)) File.Delete(ApplicationParameters.ImportDirectory + Path.DirectorySeparatorChar + Constants.ELMERA_IMPORT_XML);

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                return false;
            }
        }

        private bool ZipFiles(string filename, DirectoryInfo folderName, string zipFileName)
        {
            try
            {
                using (var zip = new ZipFile())
                {
                    // Matching is case-insensitive. Each file is stored at the archive root
                    // because the directory path inside the archive is empty. A threshold of -1
                    // turns off parallel deflate.
                    foreach (var item in folderName.GetFiles().Where(f => f.Name.ToLower().Contains(filename.ToLower())))
                    {
                        zip.AddFile(item.FullName, "");
                        zip.ParallelDeflateThreshold = -1;
                    }
                    zip.SaveProgress += delegate (object o, SaveProgressEventArgs args)
                    {
                        // Gives the saved fraction as a percent, so 512 of 1024 bytes shows 50.
                        // Values outside 0..99, including the final 100, are shown as 99.
                        int calc = (int)((1.0 / args.TotalBytesToTransfer) * args.BytesTransferred * 100);
                        if (calc < 0 || calc > 99)
                        {
                            calc = 99;
                        }
                        Globals.LoadingText = Globals.TranslationKeyValue["msgGenerating"] + calc.ToString() + " % ";
                    };
                    zip.Save(zipFileName);
                }
                return true;
            }
            catch (Exception ex)
            {
                TransferHelper.TExceptionHandler.logError(ex);
                return false;
            }
        }

        private void updateDatabase(string recId, string fileName, int statusId)
        {
            try
            {
                // The file on disk is removed only if the delete query reports success. Otherwise
                // the failure is logged and the file is left in place.
                string query = Constants.QUERY_GRIDVIEW_DELETE_FILENAME.Replace(Constants.PARAM_GRIDVIEW_FILENAME_DELETE, fileName == null ? null : fileName.Replace("'", "''"));
                if (_sqlManager.ExecuteQuery(query, Globals.TransferAppDbPath))
                {
                    // Sent files are looked up in the sent folder, and all other statuses in the
                    // outbox.
                    if (statusId == Constants.FILESTATUS_SENT)
                    {
                        fileName = Globals.SentDirectory + Path.DirectorySeparatorChar + fileName;
                    }
                    else
                    {
                        fileName = Globals.OutBoxDirectory + Path.DirectorySeparatorChar + fileName;
                    }
                    deleteFileFromFolder(fileName);
                }
                else
                    ExceptionHandler.logError(new Exception("Could not delete:" + fileName));
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
        }

        private void deleteFileFromFolder(string filePath)
        {
            try
            {
                // Forcing a collection and running pending finalizers lets unreferenced objects
                // that may still hold the file release it. The attribute is reset so that a
                // read-only file can still be deleted.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
        }

        #endregion
       
        #region Events
        
        /// <summary>
        /// Both counters are reset so that the next run starts counting from zero.
        /// </summary>
        private void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            totalsize = passedsize = 0;
        }

        private void m_oWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int calc = e.ProgressPercentage;
            // Clamps the value so the label never reads 100 %. The final report of 100 therefore
            // shows as 99.
            if (calc < 0 || calc > 99)
            {
                calc = 99;
            }
            Globals.LoadingText = Globals.TranslationKeyValue["msgSendLoading"] + " " + calc.ToString() + " %";
        }

        private void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int progressPercentage = 0;
            // Each pass adds 10 to passedsize and reports passedsize*100/totalsize using integer
            // arithmetic. With totalsize 50, the reports are 20, 40, 60, 80, 100 and 120, and the
            // loop stops once passedsize passes totalsize or _isAwait becomes true.
            while (!_isAwait && (passedsize <= totalsize))
            {
                speed = 10;
                passedsize += speed;
                progressPercentage = (int)Math.Round((double)(passedsize * 100 / totalsize));
                m_oWorker.ReportProgress(progressPercentage, passedsize);

                // Cancellation is checked after each report. When cancelled, the handler reports 0
                // and returns without the final 100.
                if (m_oWorker.CancellationPending)
                {
                    e.Cancel = true;
                    m_oWorker.ReportProgress(0);
                    return;
                }
            }
            m_oWorker.ReportProgress(100);
        }

        private bool checkIsDirty()
        {
            // Returns true if any field differs from its blank state. The date mask counts as
            // blank in either its slash or dot form, and comments count as blank when empty or
            // equal to the translated placeholder. The protocol combo counts only while it is
            // visible and its text is not "---".
            return (!txtFirstName.Text.Trim().Equals(string.Empty)
                   || !txtLastName.Text.Trim().Equals(string.Empty)
                   || rbtnMale.Checked || rbtnFeMale.Checked
                   || !(mtxtDob.Text.Trim().Equals("/  /") || mtxtDob.Text.Trim().Equals(".  .")) // Added the second msk should it get back to "." when clicked on.
                   || !txtIdNumber.Text.Trim().Equals(string.Empty)
                   || !(richtxtComments.Text.Trim().Equals(string.Empty) || richtxtComments.Text.Trim().Equals(Globals.TranslationKeyValue["msgCommentsNullText"]))
                   || (cmbProtocolName.Visible && !cmbProtocolName.Text.Trim().Equals("---")));
        }

        #endregion
        private void dgvFileList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A ColumnIndex of -1 means the row header was clicked. In that case Send is disabled
            // only when every selected row already has the sent status.
            if (e.ColumnIndex == -1)
            {
                int sentCount = 0;
                foreach (DataGridViewRow row in dgvFileList.SelectedRows)
                {
                    if (Convert.ToInt32(row.Cells["StatusId"].Value) == Constants.FILESTATUS_SENT)
                    {
                        sentCount++;
                    }
                }
                btnSendFiles.Enabled = ((dgvFileList.SelectedRows.Count == sentCount) ? false : true);
            }
            else
            {
                // For other clicks, Send is disabled when every row in the bound DataTable is
                // already sent.
                btnSendFiles.Enabled = ((dgvFileList.Rows.Count == ((DataTable)dgvFileList.DataSource).Select("StatusId = " + Constants.FILESTATUS_SENT.ToString()).Length) ? false : true);
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+F4 is routed through the close button handler, so the same close logic runs.
            // Returning true stops the key from reaching default handling.
            if (keyData == (Keys.F4 | Keys.Alt))
            {
                pbClose_Click(pbClose, new EventArgs());
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void SetErrorMessage(string errormessage)
        {
            lblErrorMessage.Text = errormessage;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the form's component container before the base form disposes its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
