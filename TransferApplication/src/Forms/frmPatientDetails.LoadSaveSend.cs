/*
 * Collects patient details, validates them, saves the recording from the card or import folder as
 * a new database record, sends saved records to the transfer server, and refreshes the file grid.
 * Save and send both cover the form with a wait window, disable it, and run slow work with
 * Task.Run. Their finally blocks re-enable the form and rebind the grid. Save shares state with
 * the helpers it calls: _recId and _holterProcessed are reset before each saveXmlToSQLite call and
 * read back afterward. Globals.CaseHistory holds the anamnesis until a successful save or load
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ECGTools;
using SecurityManager;
using TransferApplication.Helpers;
using TransferHelper;

namespace TransferApplication.Forms
{
    public partial class frmPatientDetails : Form
    {
        ToolTip tooltip = new ToolTip();
        private Dictionary<string, string> _xmlData = new Dictionary<string, string>();
        private ELMERA ELMERAConfig;
        private Security _security = new Security();
        private QueryManager _sqlManager = new QueryManager();
        private UIDGenerator UIDGenerator = new UIDGenerator();
        private string _destfileName = string.Empty;
        private int _recId;
        private long passedsize, totalsize, speed;
        /// <summary>
        /// _saveandsend is cleared on every exit path of btnSave_Click: both early returns and the
        /// finally block.
        /// </summary>
        private bool _isAwait, _holterProcessed, _saveandsend, _inValidDOB, _justOneHour, _maybeOneOrMoreHours;
        private string _filterCriteria = string.Empty;
        /// <summary>
        /// DateTime.MinValue means no usable date of birth, and validateForm treats it as an error.
        /// clearForm resets both fields to it.
        /// </summary>
        private DateTime dtDobValue = DateTime.MinValue, dtoldDOB = DateTime.MinValue;

        /// <summary>
        /// This constant and the two methods below pass straight through to WindowDrag, so the form
        /// exposes the same members.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = WindowDrag.WM_NCLBUTTONDOWN;

        public static int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            return WindowDrag.SendMessage(hWnd, Msg, wParam, lParam);
        }

        public static bool ReleaseCapture()
        {
            return WindowDrag.ReleaseCapture();
        }

        public frmPatientDetails()
        {
            InitializeComponent();
        }

        private void frmPatientDetails_Load(object sender, EventArgs e)
        {
            var formControls = new FormControls();
            formControls.Translate(this);
            SetErrorMessage(string.Empty);
            lblTitle.Text = this.Text = "SRAtransfer - " + Globals.ElmeraMemberInstance.SiteName;
            formControls.FillCombobox(cmbSpecialInstructions);
            formControls.FillCombobox(cmbProtocolName);
            SetAnamneseValidations();
            // One pass fills both lists: minutes get "00" to "59", and hours get only the first 24
            // values, "00" to "23".
            for (int i = 0; i < 60; i++)
            {
                if (i < 24) cmbHour.Items.Add(i.ToString("00"));
                cmbMinutes.Items.Add(i.ToString("00"));
            }
            // The date-of-birth mask comes from the site settings, so the typed format follows
            // that site.
            mtxtDob.Mask = Globals.ElmeraMemberInstance.MaskingDateFormat;
            // Runs the comment box's leave handler once, so the box starts in the same state as
            // after the user leaves it.
            richtxtComments_Leave(richtxtComments, EventArgs.Empty);
            btnImport.Visible = formControls.SetImportButtonVisibility();
            // Drops any anamnesis left from before, so a new record starts without one.
            Globals.CaseHistory = null;
            setConfiguration();
            formControls.FillCombobox(cmbGridViewFilter);
        }

        private bool validateForm()
        {
            bool valid = true;
            // Pairs each required text box with its label. All three are checked even after a
            // failure, so every empty field is marked at once.
            foreach (var field in new[] { Tuple.Create((Control)txtFirstName, lblFirstName), Tuple.Create((Control)txtLastName, lblLastName), Tuple.Create((Control)txtIdNumber, lblIdNumber) })
            {
                if (field.Item1.Text.Trim() == string.Empty) { FormControls.setErrorOnLabel(field.Item2); valid = false; }
                else FormControls.removeErrorOnLabel(field.Item2);
            }
            // Re-runs the date-of-birth validation. Its CancelEventArgs is ignored; the result is
            // read from _inValidDOB and dtDobValue.
            mtxtDob_Validating(mtxtDob, new CancelEventArgs());
            pbDobError.Visible = _inValidDOB || dtDobValue == DateTime.MinValue;
            // The anamnesis is required only when ValidatePopup equals VALIDATEEVERYTHING and no
            // case history has been entered.
            pbAnamneseError.Visible = Globals.ValidatePopup == Constants.VALIDATEEVERYTHING && Globals.CaseHistory == null;
            if (!valid || pbDobError.Visible || pbAnamneseError.Visible)
            {
                SetErrorMessage(Globals.TranslationKeyValue["lblErrorMessage"]);
                return false;
            }
            SetErrorMessage(string.Empty);
            return true;
        }

        /// <summary>
        /// Saves the form and the recording found on the card or in the import folder as a new
        /// record; for save and send, sends it too.
        /// </summary>
        private async void btnSave_Click()
        {
            if (!validateForm()) { _saveandsend = false; return; }
            var holter = new Holter();
            try
            {
                // Locating the recorder directory or detecting the recorder can throw. Its message
                // is shown and nothing is saved.
                holter.setHolterFileDirectory();
                // A recorder already set to BITTIUM_FAROS is kept; any other is detected again.
                if (Globals.Holter != RecorderConstants.BITTIUM_FAROS) Globals.Holter = holter.GetHolter();
            }
            catch (Exception ex)
            {
                SetErrorMessage(ex.Message);
                _saveandsend = false;
                return;
            }
            frmWaitWindow frm = null;
            // The darkened screenshot becomes a panel over the whole client area. The using blocks
            // dispose both when saving ends.
            using (var bmp = showBackdrop())
            using (var p = new Panel { Location = new Point(0, 0), Size = this.ClientRectangle.Size, BackgroundImage = bmp })
            {
                this.Controls.Add(p);
                p.BringToFront();
                frm = new frmWaitWindow(Globals.TranslationKeyValue["msgProcessingFiles"], false);
                frm.StartPosition = FormStartPosition.CenterScreen;
                this.Enabled = false;
                frm.Show();
                try
                {
                    bool saved;
                    // For BITTIUM_FAROS the loop saves again while any .edf file remains in
                    // FarosFiles, so each run builds a fresh composite. It stops at the first run
                    // that fails the check below.
                    do
                    {
                        _holterProcessed = false;
                        _recId = 0;
                        // Configuration and the composite are rebuilt on the UI thread before
                        // Task.Run, because the background task receives only the finished
                        // composite.
                        setConfiguration();
                        ELMERA composite = setELMERAComposite();
                        // The case history is captured before saving, so the diagnosis codes below
                        // come from the anamnesis that was current when the record was written.
                        CaseHistory caseHistory = Globals.CaseHistory;
                        await Task.Run(() => saveXmlToSQLite(composite));
                        // Saved when the recording was processed and its row is the newest one.
                        DataTable newest = _sqlManager.GetDataTablebyQuery(Constants.QUERY_SELECT_XMLDATA, Globals.TransferAppDbPath);
                        // For example, _recId 57 with a newest row Id of "57" counts as saved. If
                        // _recId stays 0, it does not, and the loop ends.
                        saved = _recId > 0 && newest.Rows.Count > 0 && newest.Rows[0]["Id"].ToString() == _recId.ToString();
                        if (saved && caseHistory != null && caseHistory.DiagnosisCodes != null)
                            computeDiagnosisCodes(_recId.ToString(), caseHistory.DiagnosisCodes);
                    } while (saved && Globals.Holter == RecorderConstants.BITTIUM_FAROS && Globals.FarosFiles.Any(s => s.ToLower().EndsWith(".edf")));
                    // The form is cleared only when the last run was saved, so entered data
                    // survives a failed save.
                    if (saved) clearForm();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.logError(ex);
                    Globals.ShowError(Globals.TranslationKeyValue["msgContactAdministrator"]);
                }
                finally
                {
                    _saveandsend = false;
                    frm.Close();
                    this.Enabled = true;
                    bindGrid();
                }
            }
        }

        private void clearForm()
        {
            txtFirstName.Text = txtLastName.Text = txtIdNumber.Text = mtxtDob.Text = richtxtComments.Text = string.Empty;
            rbtnMale.Checked = rbtnFeMale.Checked = false;
            richtxtComments_Leave(richtxtComments, EventArgs.Empty);
            // Index 0 assumes both combo boxes were filled during load.
            cmbSpecialInstructions.SelectedIndex = 0;
            cmbProtocolName.SelectedIndex = 0;
            Globals.CaseHistory = null;
            dtDobValue = dtoldDOB = DateTime.MinValue;
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            // Asks only when the form holds changes; any answer but Yes cancels the exit.
            if (checkIsDirty() && frmMessageBox.Show(Globals.TranslationKeyValue["msgExit"], Globals.TranslationKeyValue["ttlNote"], frmMessageBox.enumMessageIcon.Question,
                    frmMessageBox.enumMessageButton.YesNo, Globals.TranslationKeyValue["btnMsgYes"], Globals.TranslationKeyValue["btnMsgNo"]) != DialogResult.Yes)
                return;
            Application.Exit();
        }

        private void btnMedicalHistory_Click(object sender, EventArgs e)
        {
            setPopupFormTitle();
            using (var anamnese = new frmAnamneseBowBesV())
                anamnese.ShowDialog(this);
        }

        private void pbResetHolter_Click(object sender, EventArgs e)
        {
            try
            {
                new Holter().setHolterFileDirectory();
                HwUtils.resetRecorder(Globals.HolterDirectory);
            }
            catch (Exception ex)
            {
                SetErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Sends the selected rows that are not sent, or with none selected every pending or error
        /// row.
        /// </summary>
        private async void btnSendFiles_Click(object sender, EventArgs e)
        {
            // Selected rows already marked as sent are skipped. If every selected row was sent,
            // the list is empty and nothing is sent.
            var files = dgvFileList.SelectedRows.Cast<DataGridViewRow>()
                .Where(r => Convert.ToInt32(r.Cells["StatusId"].Value) != Constants.FILESTATUS_SENT)
                .Select(r => Tuple.Create(r.Cells["Id"].Value.ToString(), r.Cells["FileName"].Value.ToString())).ToList();
            // With no selection, the database supplies all rows in error or pending state instead.
            if (dgvFileList.SelectedRows.Count == 0)
                files = _sqlManager.GetDataTablebyQuery(Constants.QUERY_SELECT_XMLDATA_ERROR_PENDING, Globals.TransferAppDbPath).AsEnumerable()
                    .Select(r => Tuple.Create(r["Id"].ToString(), r["FileName"].ToString())).ToList();
            var frm = new frmWaitWindow(Globals.TranslationKeyValue["msgSendLoading"], false);
            frm.StartPosition = FormStartPosition.CenterScreen;
            this.Enabled = false;
            frm.Show();
            try
            {
                // The connectivity check runs off the UI thread. Any exception it throws stops
                // every send and lands in the catch below.
                await Task.Run(() => Globals.CheckForInternetConnection(Login.TransferServerURL));
                PatchManager.CheckPatch();
                // Files are sent one at a time, each with a token from SetToken. The first failure
                // stops the rest.
                foreach (var file in files)
                    await ELMERAModules.SendFiles(file.Item1, file.Item2, Globals.SetToken());
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
                string message;
                // The exception message is used as a translation key. When no key matches, the
                // error is only logged and no dialog is shown.
                if (Globals.TranslationKeyValue.TryGetValue(ex.Message, out message))
                    Globals.ShowError(Globals.TranslationKeyValue["msgSendingFailed"] + " " + message.Replace(Constants.PARAM_SERVER, Login.TransferServerURL));
            }
            finally
            {
                frm.Close();
                this.Enabled = true;
                bindGrid();
            }
        }

        private void btnResend_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = "apx|*" + Constants.FILE_EXTENSION_APX })
            {
                // A cancelled dialog returns before the grid is rebound.
                if (dialog.ShowDialog() != DialogResult.OK) return;
                setFileStatus(dialog.FileNames);
            }
            bindGrid();
        }

        /// <summary>
        /// The caller owns the returned bitmap and must dispose it.
        /// </summary>
        public Bitmap showBackdrop()
        {
            // Take a former screenshot from the app itself
            Bitmap image = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                // Screen pixels are copied at the form's client origin, so any window lying over
                // the form is captured too.
                g.CopyFromScreen(this.PointToScreen(new Point(0, 0)), new Point(0, 0), this.ClientRectangle.Size);

                // Add a semi-transparent filter over the top
                Color filter = Color.FromArgb((int)(255 * 0.5), Color.Black);
                using (Brush semiTransBrush = new SolidBrush(filter))
                {
                    g.FillRectangle(semiTransBrush, this.ClientRectangle);
                }
            }
            return image;
        }
    }
}
