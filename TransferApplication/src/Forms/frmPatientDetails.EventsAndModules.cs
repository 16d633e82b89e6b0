/*
 * Handles the patient-details form's header icons, tooltips, input-field behaviour and grid
 * filter, and builds the ELMERA composite from what the user entered. Clicks on the logout,
 * settings and connection icons run session or modal actions. Field events keep the date of birth,
 * comments and protocol choice in a known state. That state is kept in form fields such as
 * _inValidDOB, dtDobValue and dtoldDOB, and in Globals values such as CaseHistory, ValidatePopup,
 * IsUseIV and IsCOPDIncluded. setELMERAComposite then calls the module builders in a fixed order.
 * It must create UIDGenerator before any builder that asks it for identifiers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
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
        // Log out the current user and show the login form
        private void pbLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // The form is hidden, not closed, so the login form shown next becomes the only
                // visible window while this one stays in memory.
                this.Hide();
                // This line reads ElmeraMemberInstance.DateFormat, so it must run before the instance
                // is cleared a few lines below; moving it later would throw and send the user to
                // the catch path.
                var strLog = "LoggedOut " + Environment.NewLine + "SiteId :" + Login.SiteId + " at " + Utils.FormatDateTime(DateTime.Now, Globals.ElmeraMemberInstance.DateFormat);
                ActivityLog.Insert("Session end", strLog, false);
                Login.UpdatePassword();
                // Clearing the member instance ends the session state; every later read of
                // ElmeraMemberInstance in this form assumes a logged-in user and would fail after
                // this point.
                Globals.ElmeraMemberInstance = null;
                PatchManager.CheckPatch();
                (new frmLogin()).Show();
             }
            catch (Exception errObj)
            {
                // Any failure in the logout steps is logged, and the login form is still shown, so
                // the user always ends up at the login screen.
                ExceptionHandler.logError(errObj);
                (new frmLogin()).Show();
            }
        }

        // Method to show application parameters when click on setting icon
        private void pbApplicationParameters_Click(object sender, EventArgs e)
        {
            frmPassword frmObj = null;
            // A panel holding a snapshot of the form covers the whole client area while the modal
            // password dialog is open. The using blocks dispose the panel and the bitmap once
            // ShowDialog returns.
            using (var bmp = showBackdrop())
            using (var p = new Panel())
            {
                // the panel will be the entire size of the form
                p.Location = new Point(0, 0);
                p.Size = this.ClientRectangle.Size;
                p.BackgroundImage =bmp;
                this.Controls.Add(p);
                p.BringToFront();
                // The dialog is opened with the "App" argument, and ShowDialog(this) blocks this
                // handler until the dialog is closed.
                frmObj = new frmPassword("App");
                frmObj.StartPosition = FormStartPosition.CenterScreen;
                frmObj.ShowDialog(this);         
            } 
        }

        // on click Save and Send button
        private void btnSaveSend_Click(object sender, EventArgs e)
        {
            // The flag is set before the direct call, so the save handler runs in the same call
            // with the flag already true. Passing btnSave as sender makes the call look like a
            // normal Save click.
            _saveandsend = true;// flag to check to redirect to File Send view page.
            btnSave_Click(btnSave, new EventArgs());
        }

        // minimize application on click - minimize icon
        private void pbMinimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        // maskedtextbox click method - used to set the cursor at the start when no date is entered.
        private void mtxtDob_Click(object sender, EventArgs e)
        {
            // Removing the '.' and '/' separators leaves only the typed digits and the prompt
            // spaces, which Trim then drops. For example, "  .  ." becomes empty, so the caret
            // jumps to position 0. A box that holds a partial date keeps the caret where the user
            // clicked.
            string dobValue = mtxtDob.Text.Trim().Replace(".", String.Empty);
            dobValue = dobValue.Trim().Replace("/", String.Empty);
            if (String.IsNullOrEmpty(dobValue.Trim()))
                mtxtDob.Select(0,0);
        }

       // Used to check internet connection
        private async void pbCheckInternetConnection_Click(object sender, EventArgs e)
        {
            frmWaitWindow frm = null;
            try
            {
                // The backdrop panel stays in place only until the check finishes. It is disposed
                // when the using block ends, before the result message appears.
                using (var bmp = showBackdrop())
                using (var p = new Panel())
                {
                    // the panel will be the entire size of the form
                    p.Location = new Point(0, 0);
                    p.Size = this.ClientRectangle.Size;
                    p.BackgroundImage = bmp;

                    // add the panel on top of the form
                    this.Controls.Add(p);
                    p.BringToFront();

                    frm = new frmWaitWindow(Globals.TranslationKeyValue["msglTestingInternetConnection"], false);
                    frm.StartPosition = FormStartPosition.CenterScreen;
                    // The form is disabled while the background check runs, so no other control
                    // can be used. The finally block re-enables it on both success and failure.
                    this.Enabled = false;
                    frm.Show();

                    // The check's return value is not read. Success is judged only by the absence
                    // of an exception, so a check that returns without throwing leads to the
                    // success message.
                    await Task.Run(() => Globals.CheckForInternetConnection(Login.InstituteServerURL));
                }
                frmMessageBox.Show(Globals.TranslationKeyValue["msgInternetConnection"].Replace(Constants.PARAM_SERVER, Login.InstituteServerURL), Globals.TranslationKeyValue["ttlNote"]);
            }
            catch(Exception errObj)
            {
                // The exception's message is used as a key into the translation table, and the
                // server placeholder in the translated text is replaced with the institute server
                // URL.
                Globals.ShowError(Globals.TranslationKeyValue[errObj.Message].Replace(Constants.PARAM_SERVER, Login.InstituteServerURL));
            }
            finally
            {
                this.Enabled = true;
                if (frm != null)
                    frm.Close();
            }
        }

        // ToolTip events
        private void pbMinimize_MouseEnter(object sender, EventArgs e)
        {
            // Each MouseEnter handler sets the tooltip text from the translation table when the
            // pointer enters the control, so the text always follows the current language. The
            // sender is cast to the control type the handler is wired to.
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["msgMinimize"]);
        }
        private void pbClose_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["msgExit"]);
        }
        private void pbApplicationParameters_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["msgApplication"]);
        }
        private void pbCheckInternetConnection_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["btnTestConn"]);
        }
        private void pbLogout_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["msgChangeUser"]);
        }
        private void pbInfo_MouseEnter(object sender, EventArgs e)
        {
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            string strVersion = Globals.TranslationKeyValue["tooltpHelpELMERA"] + Environment.NewLine + "v" + version.Major + "." + version.Minor + "." + version.Build;
            this.tooltip.SetToolTip((PictureBox)sender, strVersion);
        }
        private void pbResetHolter_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["tooltipResetHolter"]);
        }
        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((Button)sender, Globals.TranslationKeyValue["tooltipbtnSave"]);
        }
        private void btnSaveSend_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((Button)sender, Globals.TranslationKeyValue["tooltipbtnSaveSend"]);
        }
        private void btnRemove_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((Button)sender, Globals.TranslationKeyValue["tooltipbtnRemove"]);
        }
        private void btnSendFiles_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((Button)sender, Globals.TranslationKeyValue["tooltipbtnSend"]);
        }
        private void btnResend_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((Button)sender, Globals.TranslationKeyValue["tooltipbtnReimport"]);
        }
        private void pbAnamneseError_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["lblAnamneseError"]);
        }
        private void pbDobError_MouseEnter(object sender, EventArgs e)
        {
            this.tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["msgInvalidDate"]);
        }

        // on value change method of dateTimePiker
        private void dtRecordingFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // An unset picker holds DateTimePicker.MinimumDateTime, which is replaced with
                // today's date. Assigning Value raises ValueChanged again, but that second call
                // sees a normal date and does nothing.
                if (dtRecordingFrom.Value == DateTimePicker.MinimumDateTime)
                {
                    dtRecordingFrom.Value = DateTime.Now.Date;
                    return;
                }
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
        }

        // on SelectedIndex of cmbProtocolName change method
        private void cmbProtocolName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every protocol change goes through SetAnamneseValidations, which also discards any
            // case history already collected.
            SetAnamneseValidations();
        }

        private void SetAnamneseValidations()
        {
            // Case history is cleared first on every call, so data entered for the previous
            // protocol is never carried over to the new one.
            Globals.CaseHistory = null;
            // Index 0 or text without a '/' turns off the medical-history button, all popup
            // validation, IV use and COPD. For example, "elmera24" has one segment after Split, so
            // it takes this branch.
            if (cmbProtocolName.SelectedIndex == 0 || cmbProtocolName.Text.Split('/').Length <= 1)
            {
                lblInsuranceContract.Visible = btnMedicalHistory.Visible = false;
                Globals.ValidatePopup = Constants.VALIDATENOTHING;
                Globals.IsUseIV = Globals.IsCOPDIncluded = false;
            }
            else
            {
                Globals.IsUseIV = true;
                // The part after the first '/' picks COPD; for "X/GALDARO" the segment is
                // "GALDARO" and COPD is included. The comparison is exact and case-sensitive.
                if(cmbProtocolName.Text.Split('/')[1].Equals("GALDARO"))
                    Globals.IsCOPDIncluded =  true;
                else
                    Globals.IsCOPDIncluded = false;
                // The protocol has a '/' segment, so the history button is shown and enabled, and
                // the popup is set to validate every field. "X/BesV" takes this branch with IV on
                // and COPD off.
                lblInsuranceContract.Visible = btnMedicalHistory.Visible = true;
                btnMedicalHistory.Enabled = true;
                Globals.ValidatePopup = Constants.VALIDATEEVERYTHING;
            }
        }


        // on leave method of Comments
        private void richtxtComments_Leave(object sender, EventArgs e)
        {
            // The placeholder text is shown in grey whenever the box is left empty.
            // setPatientModuleData treats that exact text as an empty comment, so typed text
            // identical to the placeholder is also stored as empty.
            if (richtxtComments.Text.Length == 0)
            {
                richtxtComments.Text = Globals.TranslationKeyValue["msgCommentsNullText"];
                richtxtComments.ForeColor = SystemColors.GrayText;
            }
        }

        // on enter method of Comments
        private void richtxtComments_Enter(object sender, EventArgs e)
        {
            // The placeholder is removed only if the text is exactly the translated placeholder,
            // so real comments are left untouched on entry.
            if (richtxtComments.Text == Globals.TranslationKeyValue["msgCommentsNullText"])
            {
                richtxtComments.Text = string.Empty;
                richtxtComments.ForeColor = SystemColors.WindowText;
            }
        }

        // on selectedIndex change of Grid View filter
        private void cmbGridViewFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The criteria are reset first, so a filter value other than 80, 81 or 82 reloads the
            // grid with an empty filter. Each built value starts with a space and holds a WHERE
            // clause with an ORDER BY, using the SQLite date functions with 'localtime'.
            _filterCriteria = String.Empty;
            // Filter 80 keeps all pending and error rows, plus rows sent between this user's last
            // login time, read from the Login table by Login.Id, and now.
            if (Convert.ToInt32(cmbGridViewFilter.SelectedValue) == 80)     // Pending and Error files or files sent since the last login of the current user
                _filterCriteria = " where Status in ( " + Constants.FILESTATUS_PENDING.ToString() + "," + Constants.FILESTATUS_ERROR.ToString() + " ) OR Id " +
                                    "in (Select Id from tXmlData where Status = " + Constants.FILESTATUS_SENT.ToString() + " and SentDateTime <= datetime('now','localtime') " +
                                    " and SentDateTime >= (Select LastLogInDate from Login where Id = " + Login.Id.ToString() + ") ) order by SentDateTime desc";

            else if (Convert.ToInt32(cmbGridViewFilter.SelectedValue) == 81)    // Send files today
                _filterCriteria = " where [Status] =  " + Constants.FILESTATUS_SENT.ToString() + " and date(SentDateTime) = date('now','localtime') order by SentDateTime desc";

            else if (Convert.ToInt32(cmbGridViewFilter.SelectedValue) == 82)    // All Send files
                _filterCriteria = " where [Status] =  " + Constants.FILESTATUS_SENT.ToString() + " order by SentDateTime desc";
            // The grid is rebound right away with the new criteria.
            bindGrid();
        }

        // on validating method of DOB
        private void mtxtDob_Validating(object sender, CancelEventArgs e)
        {
            // A box holding only separators and prompt spaces counts as no entry. It is neither
            // flagged nor cleared, and the stored date of birth is left unchanged.
            string dobValue = mtxtDob.Text.Trim().Replace(".", String.Empty);
            dobValue = dobValue.Trim().Replace("/", String.Empty);
            if (String.IsNullOrEmpty(dobValue.Trim()))
                return;
            // A text that cannot be parsed comes back as DateTime.MinValue, which the next check
            // catches. e.Cancel is never set, so focus can always leave. The outcome is reported
            // only through _inValidDOB.
            DateTime enteredDob = Utils.ValidateDateTime(mtxtDob.Text, Globals.ElmeraMemberInstance.DateFormat);
            TimeSpan tsDob = DateTime.Now - enteredDob;
            if (enteredDob.Equals(DateTime.MinValue))
                this._inValidDOB = true;
            else if (DateTime.Now.AddYears(-110) > enteredDob || enteredDob.Date >= DateTime.Now.Date )
            {
                this._inValidDOB = true;
            }
            else
            {
                this._inValidDOB = false;
                lblErrorMessage.Text = string.Empty;
                dtDobValue = enteredDob;
                // The first valid date seeds dtoldDOB. A later, different date clears the
                // collected case history only if there is one; dtoldDOB moves forward only when
                // that happens.
                if (dtoldDOB.Date == DateTime.MinValue)
                    dtoldDOB = dtDobValue;
                if (Globals.CaseHistory != null && dtoldDOB != dtDobValue)
                {// Reset anamnese popup if found editing DOB
                    Globals.CaseHistory = null;
                    dtoldDOB = dtDobValue;
                }
            }
        }

        //Form drag method
        private void pnlHeader_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Mouse capture is released first, so the simulated caption press is not held by
                // the header panel.
                frmPatientDetails.ReleaseCapture();
                // The left press is forwarded as a non-client press with HT_CAPTION, the title-bar hit
                // code, so Windows moves the borderless form while the mouse is held.
                frmPatientDetails.SendMessage(this.Handle, frmPatientDetails.WM_NCLBUTTONDOWN, WindowDrag.HT_CAPTION, 0);
            }
        }

        #region General Methods

        /* 
         * Searches incremental
         */
        private void cmbHour_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Alphanumeric Characters Are Legal

            ComboBox comboBox = (ComboBox)sender;
            // The list is dropped open on every key. A matched item is shown with the untyped
            // remainder of its text selected, so the next key overwrites that remainder.
            comboBox.DroppedDown = true;

            string inputString = "";

            // Key code 8 is Backspace. With the caret at position 0 or 1, the text is cleared and
            // the method returns without setting Handled, so the box also does its own Backspace
            // handling.
            if (e.KeyChar == 8)
            {
                // Check behind because user can be backspacing from deletion
                if (comboBox.SelectionStart <= 1)
                {
                    comboBox.Text = "";
                    return;
                }
                // With no selection, the last character is dropped: "123" becomes "12". With a
                // selection, the text up to one before the selection start is kept: start 3 in
                // "1230" gives "12".
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text.Substring(0, comboBox.Text.Length - 1);
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart - 1);
            }
            else
            {
                // The new character is added either to the whole text, or to the part before the
                // selection. For example, text "12" plus key '3' gives "123", and "1230" with the
                // selection starting at 2 plus key '5' gives "125".
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text + e.KeyChar.ToString();
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart) + e.KeyChar.ToString();
            }
            int foundIndex = -1;

            // search from the start
            foundIndex = comboBox.FindString(inputString);


            // FindString matches the first item whose text begins with inputString, without regard
            // to case. Handled is set in both branches, so the typed character never reaches the
            // box directly. A key that matches no item is ignored.
            if (foundIndex != -1)
            {
                comboBox.SelectedText = "";
                comboBox.SelectedIndex = foundIndex;
                comboBox.SelectionStart = inputString.Length;
                // After SelectedIndex replaces the text with the whole item, the characters after
                // the typed prefix are selected. Typing "12" against the item "1245" selects "45".
                comboBox.SelectionLength = comboBox.Text.Length;
                e.Handled = true;
            }
            else
                e.Handled = true;

        }

        /* 
       * Searches incremental
       */
        private void cmbMinutes_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Alphanumeric Characters Are Legal

            ComboBox comboBox = (ComboBox)sender;
            // Same incremental search as the hour combo: Backspace trims the typed prefix, other
            // keys extend it, and only keys that lead to an existing item change the selection.
            comboBox.DroppedDown = true;

            string inputString = "";

            if (e.KeyChar == 8)
            {
                // Check behind because user can be backspacing from deletion
                if (comboBox.SelectionStart <= 1)
                {
                    comboBox.Text = "";
                    return;
                }
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text.Substring(0, comboBox.Text.Length - 1);
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart - 1);
            }
            else
            {
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text + e.KeyChar.ToString();
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart) + e.KeyChar.ToString();
            }
            int foundIndex = -1;

            // search from the start
            foundIndex = comboBox.FindString(inputString);


            if (foundIndex != -1)
            {
                comboBox.SelectedText = "";
                comboBox.SelectedIndex = foundIndex;
                comboBox.SelectionStart = inputString.Length;
                comboBox.SelectionLength = comboBox.Text.Length;
                e.Handled = true;
            }
            else
                e.Handled = true;

        }

        private void cmbProtocolName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Alphanumeric Characters Are Legal

            ComboBox comboBox = (ComboBox)sender;
            // The protocol combo uses the same prefix search. Changing SelectedIndex here raises
            // SelectedIndexChanged, which runs the anamnese validation reset.
            comboBox.DroppedDown = true;

            string inputString = "";

            if (e.KeyChar == 8)
            {
                // Check behind because user can be backspacing from deletion
                if (comboBox.SelectionStart <= 1)
                {
                    comboBox.Text = "";
                    return;
                }
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text.Substring(0, comboBox.Text.Length - 1);
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart - 1);
            }
            else
            {
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text + e.KeyChar.ToString();
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart) + e.KeyChar.ToString();
            }
            int foundIndex = -1;

            // search from the start
            foundIndex = comboBox.FindString(inputString);


            if (foundIndex != -1)
            {
                comboBox.SelectedText = "";
                comboBox.SelectedIndex = foundIndex;
                comboBox.SelectionStart = inputString.Length;
                comboBox.SelectionLength = comboBox.Text.Length;
                e.Handled = true;
            }
            else
                e.Handled = true;

        }    // cmbProtocolName_KeyPress

        private void cmbSpecialInstructions_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Alphanumeric Characters Are Legal

            ComboBox comboBox = (ComboBox)sender;
            // The special-instructions combo uses the same prefix search. Its selected index is
            // later mapped to a series comment in setSeriesModuleData.
            comboBox.DroppedDown = true;

            string inputString = "";

            if (e.KeyChar == 8)
            {
                // Check behind because user can be backspacing from deletion
                if (comboBox.SelectionStart <= 1)
                {
                    comboBox.Text = "";
                    return;
                }
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text.Substring(0, comboBox.Text.Length - 1);
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart - 1);
            }
            else
            {
                if (comboBox.SelectionLength == 0)
                    inputString = comboBox.Text + e.KeyChar.ToString();
                else
                    inputString = comboBox.Text.Substring(0, comboBox.SelectionStart) + e.KeyChar.ToString();
            }
            int foundIndex = -1;

            // search from the start
            foundIndex = comboBox.FindString(inputString);


            if (foundIndex != -1)
            {
                comboBox.SelectedText = "";
                comboBox.SelectedIndex = foundIndex;
                comboBox.SelectionStart = inputString.Length;
                comboBox.SelectionLength = comboBox.Text.Length;
                e.Handled = true;
            }
            else
                e.Handled = true;

        }    // cmbSpecialInstructions_KeyPress

        // On Return Key event of Comment TextBox Set Handled = true and SuppressKeyPress = true
        private void richtxtComments_KeyDown(object sender, KeyEventArgs e)
        {
            // Eat enter key events

            if (e.KeyCode == Keys.Return)
            {
                // Suppressing Return keeps the comment on one line. setPatientModuleData still
                // strips tabs and line breaks that arrive by other routes.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }

            // Only the exact Ctrl+V combination is checked here. Convert.ToString turns a missing
            // clipboard text into an empty string, so Length does not fail.
            if (e.KeyData == (Keys.Control | Keys.V))
            {
                string cbText = Convert.ToString(Clipboard.GetData(DataFormats.Text));
                // A paste longer than 250 characters shows a message, clears the whole box and is
                // suppressed. A paste of 250 characters or fewer goes ahead normally.
                if (cbText.Length > 250)
                {
                    frmMessageBox.Show(Globals.TranslationKeyValue["msgInavlidCommentsLength"], string.Empty);
                    richtxtComments.Text = string.Empty;
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }

        }

        private void frm_FormClosed(Object sender, FormClosedEventArgs e)
        {
        }

        // set popopFormTitle
        private void setPopupFormTitle()
        {
            try
            {
                // The age in whole years is derived from the validated date of birth and stored in
                // Globals.Age. The title reads like "A123, 45 years", with the translated word for
                // years.
                int intAge = Utils.CalculateAge(dtDobValue);
                Globals.Age = intAge;
                Globals.PopupFormTitle = txtIdNumber.Text + ", " + intAge.ToString() + " " + Globals.TranslationKeyValue["lblYears"];
            }
            catch (Exception ex)
            {
                // The error is logged and then thrown again, so the caller also sees the failure.
                ExceptionHandler.logError(ex);
                throw ex;
            }
        }
        
        // Method to set all the Composite datas - Which is passed to ELMERAConfig.setComposite (waveform data is added separately excluding here)
        public ELMERA setELMERAComposite()
        {
            // The UID generator and the _xmlData dictionary are created fresh on every build,
            // before the module builders run, because the trial-subject and study builders take
            // their identifiers from this generator.
            UIDGenerator = new UIDGenerator();
            _xmlData = new Dictionary<string, string>();
            try
            {
                // Each builder catches and logs its own errors and returns a partly filled object.
                // The outer catch covers failures outside them, such as setting Patients_age, and
                // the config is returned even then.
                ELMERAConfig.Patient_M = setPatientModuleData();
                ELMERAConfig.ClinicalTrialSubject_M = setClinicalTrialSubjectData();
                ELMERAConfig.Medical_M = setMedicalModule();
                ELMERAConfig.Study_M = setStudyModuleData();
                ELMERAConfig.PatientStudy_M = setPatientStudyData();
                // The patient age is set after setPatientStudyData, so it replaces any age that
                // builder filled in.
                ELMERAConfig.PatientStudy_M.Patients_age = Utils.CalculateAge(dtDobValue).ToString();
                ELMERAConfig.Series_M = setSeriesModuleData();
                ELMERAConfig.Equipment_M = setequipmentModuleData();
                ELMERAConfig.InstitutionAddress_M = setInstituteAddressData();
                ELMERAConfig.Content_M = setContentModuleData();
                ELMERAConfig.Waveform_M = setWaveFormModuleData();
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
            return ELMERAConfig;
        }

        // This method will set empty waveform details
        public Waveform_M setWaveFormModuleData()
        {
            // Every waveform field starts as an empty string, and the real waveform values are
            // filled in elsewhere.
            Waveform_M waveform = new Waveform_M();
            waveform.acquisitionDateTime = string.Empty;
            waveform.channelSensitivity = string.Empty;
            waveform.numberOfWaveformChannels = string.Empty;
            waveform.numberOfWaveformSamples = string.Empty;
            waveform.samplingFrequency = string.Empty;
            waveform.seriesDateTime = string.Empty;
            waveform.waveformBitsAllocated = string.Empty;
            waveform.waveformBitsStored = string.Empty;
            return waveform;
        }

        public Patient_M setPatientModuleData()
        {
            Patient_M patient_M = new Patient_M();
            try
            {
                // The ID, birth date, sex and names go through _security.Encrypt. The comment text
                // is stored without encryption, and the insurance number is passed through
                // IdEncoder instead.
                patient_M.Patient_id = _security.Encrypt(FormControls.getText("txtIdNumber",this));
                string comments = FormControls.getText("richtxtComments", this);
                // The grey placeholder counts as no comment. Any other text has its tabs, carriage
                // returns and line feeds removed, so "a\r\nb" becomes "ab".
                if (comments == Globals.TranslationKeyValue["msgCommentsNullText"])
                    patient_M.Patient_comments = string.Empty;
                else
                    patient_M.Patient_comments = Regex.Replace(comments, @"\t|\n|\r", "");
                // The birth date is parsed again from the masked text in the member's date format
                // and written in the SQLite short-date storage format before encryption.
                patient_M.Patients_birth_date = _security.Encrypt(Utils.ValidateDateTime(FormControls.getText("mtxtDob", this), Globals.ElmeraMemberInstance.DateFormat).ToString(Constants.DATEFORMAT_SQLITE_SHORTDATE_STORAGE));
                // Female is used both when the female button is checked and when neither button is
                // checked.
                patient_M.Patients_sex = rbtnMale.Checked ? _security.Encrypt(Constants.SEX_MALE) : rbtnFeMale.Checked ? _security.Encrypt(Constants.SEX_FEMALE) : _security.Encrypt(Constants.SEX_FEMALE);

                Patients_name patient_Name = new Patients_name();
                patient_Name.Name_M = new Name_M() { First_names = _security.Encrypt(FormControls.getText("txtFirstName", this)), Last_name = _security.Encrypt(FormControls.getText("txtLastName", this))};

                patient_M.Patients_name = patient_Name;
                // Other_id is set only when case history exists and has an insurance number;
                // otherwise it is an empty string.
                patient_M.Other_id = Globals.CaseHistory != null && !string.IsNullOrEmpty(Globals.CaseHistory.InsuranceNumber) ? IdEncoder.getEncodedString(Globals.CaseHistory.InsuranceNumber) : string.Empty;
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
            return patient_M;
        }

        // This method will set Trial subject details
        public ClinicalTrialSubject_M setClinicalTrialSubjectData()
        {
            ClinicalTrialSubject_M clinicalTrialSubject_M = new ClinicalTrialSubject_M();
            try
            {
                // The version checks run in a fixed order, and the first one that is true picks
                // the protocol ID and name. A member that matches none of them gets the PHYS
                // protocol.
                clinicalTrialSubject_M.Clinical_trial_sponsor_name = Constants.ixbedexSponsor;
                // Setting Phass2 Protocol ID and name;
                if (ELMERAMember.isClinicVersion())
                {
                    clinicalTrialSubject_M.Clinical_trial_protocol_id = Constants.ixbedexProtocolID_V2_CLINIC;
                    clinicalTrialSubject_M.Clinical_trial_protocol_name = Constants.ixbedexProtocolName_V2_CLINIC;
                }
                else if (ELMERAMember.isBasicVersion())
                {
                    clinicalTrialSubject_M.Clinical_trial_protocol_id = Constants.ixbedexProtocolID_V2_PHARM;
                    clinicalTrialSubject_M.Clinical_trial_protocol_name = Constants.ixbedexProtocolName_V2_PHARM;
                }
                else if (ELMERAMember.isGalrodorVersion())
                {
                    clinicalTrialSubject_M.Clinical_trial_protocol_id = Constants.ixbedexProtocolID_V2_CLINIC_A;
                    clinicalTrialSubject_M.Clinical_trial_protocol_name = Constants.ixbedexProtocolName_V2_CLINIC_A;
                }
                else if (ELMERAMember.isELMERA24Version())
                {
                    clinicalTrialSubject_M.Clinical_trial_protocol_id = Constants.ixbedexProtocolID_V2_24;
                    clinicalTrialSubject_M.Clinical_trial_protocol_name = Constants.ixbedexProtocolName_V2_24;
                }
                else if (ELMERAMember.isPhysAndELMERA24Version())
                {
                    clinicalTrialSubject_M.Clinical_trial_protocol_id = Constants.ixbedexProtocolID_V2_PHYS_AND_24;
                    clinicalTrialSubject_M.Clinical_trial_protocol_name = Constants.ixbedexProtocolName_V2_PHYS_AND_24;
                }
                else
                {
                    clinicalTrialSubject_M.Clinical_trial_protocol_id = Constants.ixbedexProtocolID_V2_PHYS;
                    clinicalTrialSubject_M.Clinical_trial_protocol_name = Constants.ixbedexProtocolName_V2_PHYS;
                }

                // setting subject details
                clinicalTrialSubject_M.Clinical_trial_subject_id = FormControls.getText("txtIdNumber",this);
                // The reading ID comes from the generator created in setELMERAComposite, so this
                // method depends on that having run first.
                clinicalTrialSubject_M.Clinical_trial_subject_reading_id = UIDGenerator.getNewPatientUID("");
                // The site ID and name come from the logged-in member, so this builder needs an
                // active session.
                clinicalTrialSubject_M.Clinical_trial_site_id = Globals.ElmeraMemberInstance.SiteID;
                clinicalTrialSubject_M.Clinical_trial_site_name = Globals.ElmeraMemberInstance.SiteName;
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
            return clinicalTrialSubject_M;
        }

        // This method will set Medical module details
        public Medical_M setMedicalModule()
        {
            Medical_M medical = new Medical_M();
            try
            {
                medical.Additional_patient_history = string.Empty;
                medical.Contrast_allergies = string.Empty;
                medical.Medical_alerts = string.Empty;
                medical.Patient_state = string.Empty;
                // Every medical field is empty except the pregnancy status, which is always the
                // PREGNANCY_STATUS constant as text.
                medical.Pregnancy_status =Constants.PREGNANCY_STATUS.ToString();
                medical.Special_needs = string.Empty;
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
            return medical;
        }

        // This method will set Study module details
        public Study_M setStudyModuleData()
        {
            Study_M study_M = new Study_M();
            try
            {
                // The study date is the current time in the study date format. The instance UID
                // comes from the generator created in setELMERAComposite, with "1" as its
                // argument.
                study_M.Study_date = Utils.FormatDateTime(DateTime.Now, RecorderConstants.DATEFORMAT_STUDY_DATE);
                study_M.Study_description = string.Empty;
                study_M.Study_instance_uid = UIDGenerator.getNewStudyInstanceUID("1");
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
            return study_M;
        }

        // This method will set seriels module details
        public Series_M setSeriesModuleData()
        {
            Series_M series_M = new Series_M();
            try
            {
                // The modality is always the MODALITY constant.
                series_M.Modality = Constants.MODALITY;
                // A protocol picked in the visible combo takes precedence: the segment after '/'
                // gives "GALDARO" or "BesV" (exact case), then the full text is compared without
                // case to the doc protocol and "elmera24". Only when none of these match is the
                // member's version used.
                if (cmbProtocolName.Visible && cmbProtocolName.Text.Split('/').Length > 1 && cmbProtocolName.Text.Split('/')[1].Equals("GALDARO"))
                {
                    series_M.Protocol_name = "elmera_galdaro_iv";
                }
                else if (cmbProtocolName.Visible && cmbProtocolName.Text.Split('/').Length > 1 && cmbProtocolName.Text.Split('/')[1].Equals("BesV"))
                {
                    series_M.Protocol_name = "elmera_galdaro_besv";
                }
                else if (cmbProtocolName.Visible && cmbProtocolName.Text.ToLower().Equals(Constants.PROTOCOL_SRADOC.ToLower()))
                {
                    series_M.Protocol_name = Constants.ELMERA_DOC;
                }
                else if (cmbProtocolName.Visible && cmbProtocolName.Text.ToLower() == "elmera24")
                {
                    series_M.Protocol_name = Constants.ELMERA_24;
                }
                else if (ELMERAMember.isBasicVersion())
                {
                    series_M.Protocol_name = Constants.ELMERA_SCREEN;
                }
                else if (ELMERAMember.isELMERA24Version())
                {
                    series_M.Protocol_name = Constants.ELMERA_24;
                }
                else if (ELMERAMember.isClinicVersion())
                {
                    series_M.Protocol_name = Constants.ELMERA_CLINIC;
                }
                else if (ELMERAMember.isGalrodorVersion())
                {
                    series_M.Protocol_name = Constants.ELMERA_CLINIC_A;
                }
                else
                {
                    series_M.Protocol_name = Constants.ELMERA_DOC;
                }

                // setting SpecialInstructions
                int selIndex = cmbSpecialInstructions.SelectedIndex;
                // Index 0 or no selection (-1) means no comment. Index 1 is a re-acquisition and
                // index 2 a test acquisition. Any higher index leaves Series_comment as the new
                // object had it.
                if (selIndex == 0 || selIndex == -1)
                {
                    series_M.Series_comment = string.Empty;
                }
                else if (selIndex == 1)
                {
                    series_M.Series_comment = Constants.RE_ACQUISITION;
                }
                else if (selIndex == 2)
                {
                    series_M.Series_comment = Constants.TEST_ACQUISITION;
                }
                // In a demo build, the demo comment replaces any special-instruction comment
                // chosen above.
                if (ELMERAMember.isDemo() )
                {
                    series_M.Series_comment = Constants.DEMO_APP;
                }
                // The series time is the current time in the long date format. The series instance
                // UID is left empty here.
                series_M.Series_date_time = Utils.FormatDateTime(DateTime.Now, Constants.LONGDATE);
                series_M.Series_instance_uid = string.Empty;
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }
            return series_M;
        }

        // This method will set Equipment module details
        public Equipment_M setequipmentModuleData()
        {
            Equipment_M equipment_M = new Equipment_M();
            try
            {
                equipment_M.Device_serial_number = string.Empty;
                // The department and institution names come from the logged-in member. The serial
                // number is empty, and the manufacturer, model and software version are fixed
                // constants.
                equipment_M.Institutional_department_name = Globals.ElmeraMemberInstance.Department;
                equipment_M.Institution_name = Globals.ElmeraMemberInstance.InstituteName;
                equipment_M.Manufacturer = Constants.MANUFACTURER;
                equipment_M.Manufacturers_model_name = Constants.MANUFACTURER_MODEL;
                equipment_M.Software_versions = Constants.SOFTWARE_VERSION;
            }
            catch (Exception errObj)
            {
                ExceptionHandler.logError(errObj);
            }

            return equipment_M;
        }
        #endregion General Methods

    }
}
