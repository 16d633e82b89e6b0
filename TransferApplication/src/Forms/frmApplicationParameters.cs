/*
 * Lets the user view and save the transfer application's settings: the ECG and import directories,
 * the cleanup flag and interval, the auto-update flag and the drive letter, with both server
 * addresses shown but disabled. On load the form is filled either with built-in defaults or with
 * the saved ApplicationParameters values, and _oldDirectory records which ECG directory it started
 * from. Accept validates the two directories, builds the ECG folder tree, moves the database or
 * copies the old folder's contents as needed, and then saves everything through
 * ApplicationParameters.Transact on a worker thread. Reset rebuilds the database and restarts the
 * application. Both long operations run behind a darkened screenshot overlay and a wait window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    public partial class frmApplicationParameters : Form
    {
        /// <summary>
        /// ECG directory the form was loaded with. It is empty after SetDefaults, and also when no
        /// directory was saved. TransactDirectories reads it to choose between moving the setup
        /// database (empty) and copying the old folder into a new one (set and different).
        /// </summary>
        string _oldDirectory = string.Empty;
        /// <summary>
        /// One ToolTip shared by the hover handlers, which each set the text for the picture box
        /// they were raised on.
        /// </summary>
        ToolTip tooltip = new ToolTip();
        
        /// <summary>
        /// Picks SetDefaults or FillForm in the Load handler.
        /// </summary>
        bool _isDefaults;

        /// <summary>
        /// Builds the controls. The other constructor chains here so the controls exist before
        /// _isDefaults is set.
        /// </summary>
        public frmApplicationParameters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With isDefaults (first-time setup) the form opens filled with the default settings.
        /// </summary>
        public frmApplicationParameters(bool isDefaults) : this()
        {
            _isDefaults = isDefaults;
        }

        private void frmApplicationParameters_Load(object sender, EventArgs e)
        {
            this.CenterToParent();
            new FormControls().Translate(this);
            // Set after Translate, so this translated key is the title and caption that end up
            // shown.
            lblTitle.Text = this.Text = Globals.TranslationKeyValue["msgApplication"];
            lblErrorMessage.Visible = false; //set to false
            if (_isDefaults) SetDefaults(); else FillForm();
        }

        private void SetDefaults()
        {
            try
            {
                // A first setup has no database to reset yet, so the button is hidden. FillForm
                // shows it again.
                btnReset.Visible = false;
                rbtnAutoYes.Checked = true;
                rbtnCleanupYes.Checked = true;
                // Left empty so that TransactDirectories treats Accept as a first setup and moves
                // the database into the chosen ECG folder.
                _oldDirectory = string.Empty;
                txtUploadServer.Text = Login.InstituteServerURL;
                txtTransferServer.Text = Login.TransferServerURL;
                txtEcgDirectory.Text = Constants.APP_FOLDER;
                txtImportDirectory.Text = Constants.APP_FOLDER_IMPORT;
                txtCleanUpInterval.Text =Constants.CLEANUP_INTERVAL;
                // The drive list is filled, but no entry is chosen here.
                new FormControls().FillCombobox(cmbDriveLetter);    
            }
            catch (Exception ex)
            {

                ExceptionHandler.logError(ex);
            }
        }

        private void FillForm()
        {
            btnReset.Visible = true;
            txtUploadServer.Text = Login.InstituteServerURL;
            txtTransferServer.Text = Login.TransferServerURL;
            txtCleanUpInterval.Text = ApplicationParameters.CleanupInterval;
            // Accept passes these flags to Transact as bool.ToString() text; Convert.ToBoolean
            // reads such text back. The No button is set to the opposite so exactly one button in
            // each pair is checked.
            rbtnCleanupYes.Checked = Convert.ToBoolean(ApplicationParameters.CleanUp);
            rbtnCleanupNo.Checked = !(rbtnCleanupYes.Checked);
            rbtnAutoYes.Checked =  Convert.ToBoolean(ApplicationParameters.AutoUpdate);
            rbtnAutoNo.Checked = !(rbtnAutoYes.Checked);
            new FormControls().FillCombobox(cmbDriveLetter);        
            // Captures the saved ECG directory so Accept can tell whether the user pointed it
            // somewhere else.
            _oldDirectory = txtEcgDirectory.Text = ApplicationParameters.ECGDirectory;
            // An empty saved drive letter shows as "---", the same placeholder Accept turns back
            // into an empty string.
            cmbDriveLetter.Text = string.IsNullOrEmpty(ApplicationParameters.DriveLetter) ? "---" : ApplicationParameters.DriveLetter;
            txtImportDirectory.Text = ApplicationParameters.ImportDirectory;
            
        }     
       
        private void pbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

      

        /// <summary>
        /// Both directory fields are required. Each label is marked or unmarked on every pass, so a
        /// field the user has since filled loses its highlight. Example: empty ECG directory and
        /// filled import directory gives one invalid field, so the method returns false.
        /// </summary>
        private bool ValidateForm()
        {
            int invalidFields = 0;

            if (string.IsNullOrEmpty(txtEcgDirectory.Text))
            {
                FormControls.setErrorOnLabel(lblECGDirectory);
                invalidFields++;
            }
            else
                FormControls.removeErrorOnLabel(lblECGDirectory);

            if (string.IsNullOrEmpty(txtImportDirectory.Text))
            {
                FormControls.setErrorOnLabel(lblImportDirectory);
                invalidFields++;
            }
            else
                FormControls.removeErrorOnLabel(lblImportDirectory);

            return invalidFields == 0;
        }



        /// <summary>
        /// Runs on the UI thread until the first await. The form is disabled while working, and the
        /// finally block re-enables it and closes the wait window whatever the outcome.
        /// </summary>
        private async void btnAccept_Click(object sender, EventArgs e)
        {
           
                if (ValidateForm())
                {
                    lblErrorMessage.Visible = false;
                    // The screenshot overlay is put in front of all controls so the form looks
                    // dimmed while the wait window is up. Both using blocks dispose the overlay
                    // and its bitmap when the work ends.
                    using (Bitmap bmp = ShowBackdrop())
                    using (Panel p = new Panel())
                    {
                        p.Location = new Point(0, 0);
                        p.Size = this.ClientRectangle.Size;
                        p.BackgroundImage = bmp;
                        this.Controls.Add(p);
                        p.BringToFront();

                        frmWaitWindow frm = new frmWaitWindow(Globals.TranslationKeyValue["msglSettingupApplication"], false);
                        frm.StartPosition = FormStartPosition.CenterScreen;
                        this.Enabled = false;
                        frm.Show();

                        try
                        {
                            string driveLetter = string.Empty;
                            this.Invoke((MethodInvoker)delegate
                            {
                                // The "---" placeholder means no drive and is saved as an empty
                                // string.
                                driveLetter = cmbDriveLetter.Text == "---" ? string.Empty : cmbDriveLetter.Text;
                            });
                            // Runs before Transact, so a failure to create folders, set access
                            // rights or copy contents skips saving the settings.
                            TransactDirectories();

                            // Proxy settings and Version_Update are passed through unchanged from
                            // ApplicationParameters. Only the fields on this form are taken from
                            // the controls, and the booleans are sent as "True"/"False" text.
                            await Task.Run(() => ApplicationParameters.Transact(ApplicationParameters.IsProxy.ToString(), rbtnCleanupYes.Checked.ToString(), 
                                ApplicationParameters.ProxyUserName, ApplicationParameters.ProxyPort, ApplicationParameters.ProxyPassword, ApplicationParameters.ProxyHost, 
                                txtCleanUpInterval.Text,txtEcgDirectory.Text, ApplicationParameters.Version_Update,driveLetter , txtImportDirectory.Text,
                                rbtnAutoYes.Checked.ToString()));

                            frmMessageBox.Show(Globals.TranslationKeyValue["msgDataSavedSuccess"]);
                            if (frm != null)
                                frm.Close();

                            this.Activate();
                        }
                        catch (Exception ex)
                        {
                            this.Enabled = true;
                            
                            // An exception message that starts with "msg" is used as a translation
                            // key, with the server placeholder replaced by the institute server
                            // URL. Any other failure shows the generic contact-administrator text.
                            if (ex.Message.StartsWith("msg"))
                                Globals.ShowError(Globals.TranslationKeyValue[ex.Message].Replace(Constants.PARAM_SERVER, Login.InstituteServerURL));
                            else
                                Globals.ShowError(Globals.TranslationKeyValue["msgContactAdministrator"]);   
                           
                        }
                        finally
                        {
                            if (frm != null)
                                frm.Close();
                            this.Enabled = true;
                        }
                    }
                }
                else
                    lblErrorMessage.Visible = true;
            }

       

        private void btnBrowseDriveLetter_Click(object sender, EventArgs e)
        {
        }

        private void btnBrowseImportDir_Click(object sender, EventArgs e)
        {
        }

        private void btnEcgDirectory_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Returns the chosen folder, or an empty string on cancel or a blank choice. A caller that
        /// assigns the result to a text box therefore clears it on cancel, and ValidateForm then
        /// flags that field.
        /// </summary>
        private string ReturnSelectedPath()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(dialog.SelectedPath))
                {
                    return dialog.SelectedPath;
                }
            }
            return string.Empty;
        }

        private void ClearDirectories()
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(Globals.TransferAppDbPath);
                // first delete directory
                dir.Delete(true);
            }
            catch (Exception)
            {
            }
        }

        private void TransactDirectories()
        {
            // Each name is joined to the ECG directory. For "D:\ECG" this gives "D:\ECG\licx",
            // "D:\ECG\db" and so on. Folders that already exist are left as they are, and
            // CreateDirectory also creates the ECG directory itself if it is missing.
            string[] listOfFolder = { "licx", "db", "temp", "sent", "outbox" };
            string directory = txtEcgDirectory.Text;

            //create all folders in the ECG directory
            foreach (string item in listOfFolder)
            {
                if (!Directory.Exists($"{directory}{Path.DirectorySeparatorChar}{item}"))
                {
                    Directory.CreateDirectory($"{directory}{Path.DirectorySeparatorChar}{item}");
                }
            }

            // The new database (first setup), or the one a reset rebuilt in place, moves into the
            // chosen folder; a database already there is kept.
            // The program's folder, where ApplicationDatabase.Create and Globals.IsFirstTimeSetup
            // look.
            string programDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string setupDbPath = $"{programDirectory}{Path.DirectorySeparatorChar}{Constants.TRANSFERAPP_DB}";
            // Prefers a database file lying next to the program; otherwise it uses the path
            // currently in Globals.
            string sourceDbPath = File.Exists(setupDbPath) ? setupDbPath : Globals.TransferAppDbPath;
            // The global path is switched to the new location even when no move follows, so later
            // database access goes to the chosen ECG folder.
            Globals.TransferAppDbPath = $"{directory}{Path.DirectorySeparatorChar}{Constants.FOLDER_DB}{Path.DirectorySeparatorChar}{Constants.TRANSFERAPP_DB}";
            // Comparing full paths keeps a file from being deleted and then moved onto itself when
            // source and target are the same file.
            if (string.IsNullOrEmpty(_oldDirectory) && File.Exists(sourceDbPath) && Path.GetFullPath(sourceDbPath) != Path.GetFullPath(Globals.TransferAppDbPath))
            {
                // File.Move throws when the destination exists, so any file already at the target
                // is removed first.
                if (File.Exists(Globals.TransferAppDbPath)) File.Delete(Globals.TransferAppDbPath);
                File.Move(sourceDbPath, Globals.TransferAppDbPath);
                // Writes the new database path as plain text into a file in the program folder.
                File.WriteAllText($"{programDirectory}{Path.DirectorySeparatorChar}{Constants.FILE_DB_PATH}", Globals.TransferAppDbPath);
            }

            //Grant all users access to the ECG directory
            try
            {
                // Adds an allow rule for the Everyone SID with the listed read, write and delete
                // rights. The rule is inherited by subfolders and files. Exceptions other than
                // PlatformNotSupportedException propagate to Accept.
                DirectorySecurity sec = Directory.GetAccessControl(directory);
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                sec.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
                                                          FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ExecuteFile |
                                                          FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions |
                                                           FileSystemRights.Synchronize, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                           PropagationFlags.None, AccessControlType.Allow));
                Directory.SetAccessControl(directory, sec);
            }
            catch (PlatformNotSupportedException)
            {
                // No ACLs on this platform: the grant is skipped.
            }

            // The comparison ignores case, so "C:\ECG" and "c:\ecg" count as the same folder and
            // nothing is copied.
            if (!string.IsNullOrEmpty(_oldDirectory) && _oldDirectory.ToLower() != directory.ToLower())
            {
                //copy contents from old directory to new directory
                MoveContents(_oldDirectory, directory);
            }

        }

        /// <summary>
        /// Copies the whole folder tree with xcopy and leaves the source in place. It throws on a
        /// non-zero exit code.
        /// </summary>
        private void MoveContents(string sourcePath, string destinationPath)
        {
            try
            {
                using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                {
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    startInfo.RedirectStandardOutput = true;
                    startInfo.UseShellExecute = false;
                    startInfo.CreateNoWindow = true;
                    startInfo.FileName = "C:\\WINDOWS\\system32\\xcopy.exe";
                    // Each path is quoted so spaces survive. For "C:\Old ECG" and "D:\ECG" the
                    // arguments are "\"C:\Old ECG\" \"D:\ECG\" /E /I". /E includes subfolders,
                    // even empty ones, and /I treats the destination as a folder.
                    startInfo.Arguments = "\"" + sourcePath + "\" \"" + destinationPath + "\" /E /I";
                    process.StartInfo = startInfo;
                    process.Start();
                    // Read before waiting, or a full output pipe blocks xcopy and the wait forever.
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        // The exception message is xcopy's own output. It reaches Accept's catch,
                        // which shows the generic message unless the text starts with "msg".
                        throw new Exception(output);
                    }
                    process.Close();
                }
            }
            catch (Exception ex)
            {
                // The settings are not saved over a failed move.
                ExceptionHandler.logError(ex);
                throw;
            }
        }

        private void frmApplicationParameters_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void txtCleanUpInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace get through. Together with MaxLength
            // 3 on the box, typed values run from 0 to 999 days.
            if(!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the form's client area from the screen and darkens it for use as an overlay. An
        /// opacity of 0.5 gives alpha (int)(255 * 0.5) = 127 of black painted over the copy. The
        /// caller owns and disposes the returned bitmap.
        /// </summary>
        public Bitmap ShowBackdrop()
        {

            // Take a former screenshot from the app itself
            Bitmap image = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                g.CopyFromScreen(PointToScreen(new Point(0, 0)), new Point(0, 0), ClientRectangle.Size);

                // Add a semi-transparent filter over the top
                double opacity = 0.5; //0.1 is virtually invisible, 0.7 is pretty dark
                Color filter = Color.FromArgb((int)(255 * opacity),Color.Black);
                using (Brush semiTransBrush = new SolidBrush(filter))
                {
                    g.FillRectangle(semiTransBrush, ClientRectangle);
                }
            }
            // Return the picture for the backdrop
            return image;
        }

        /// <summary>
        /// The outer catch logs anything thrown while the inner catch reports an error, so no
        /// exception leaves this async void handler.
        /// </summary>
        private async void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                     // The dialog uses the YesNo buttons with OK and Cancel captions, so the OK
                     // caption returns DialogResult.Yes.
                     DialogResult confirmresult = frmMessageBox.Show(Globals.TranslationKeyValue["msgResetDBConfirmation"],
                        string.Empty, frmMessageBox.enumMessageIcon.Question,
                        frmMessageBox.enumMessageButton.YesNo, Globals.TranslationKeyValue["btnMsgOK"], Globals.TranslationKeyValue["btnMsgCancel"], string.Empty);

                    if (confirmresult == DialogResult.Yes)
                    {
                        using (Bitmap bmp = ShowBackdrop())
                        using (Panel p = new Panel())
                        {
                            p.Location = new Point(0, 0);
                            p.Size = this.ClientRectangle.Size;
                            p.BackgroundImage = bmp;
                            this.Controls.Add(p);
                            p.BringToFront();

                            frmWaitWindow frm = new frmWaitWindow(Globals.TranslationKeyValue["msgResettingDatabase"], false);
                            frm.StartPosition = FormStartPosition.CenterScreen;
                            this.Enabled = false;
                            frm.Show();
                            try
                            {
                                // ApplicationDatabase.Reset runs on the thread pool while the wait
                                // window stays responsive.
                                await Task.Run(() => ApplicationDatabase.Reset());
                            }
                            catch (Exception ex)
                            {
                                // A failed reset is reported below instead of restarting.
                                ExceptionHandler.logError(ex);
                                this.Enabled = true;
                                // Rethrown so the success message and restart are skipped and the
                                // outer handler shows the error.
                                throw;
                            }
                            finally
                            {
                                frm.Close();
                            }

                        }
                        frmMessageBox.Show(Globals.TranslationKeyValue["msgResetDb"]);
                        // The open forms are copied to a list first, because closing a form
                        // changes Application.OpenForms while it is being enumerated.
                        List<Form> openForms = new List<Form>();

                        foreach (Form f in Application.OpenForms)
                            openForms.Add(f);

                        foreach (Form f in openForms)
                        {
                            f.Close();
                        }
                        //signout user               
                        Login.RememberMe = false;
                        // RememberMe is cleared before the restart, so the user has to sign in
                        // again.
                        Application.Restart();
                    }
                }
                catch (Exception ex)
                {

                    ExceptionHandler.logError(ex);
                    frmMessageBox.Show(Globals.TranslationKeyValue["msgContactAdministrator"], string.Empty,
                        frmMessageBox.enumMessageIcon.Error, frmMessageBox.enumMessageButton.OK,
                        Globals.TranslationKeyValue["btnMsgOK"]);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.logError(ex);
            }
        }

        //add ability to accept enter key
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter anywhere on the form triggers Accept. Returning true stops the key from
            // reaching the focused control. Because the handler is async void, this returns once
            // Accept reaches its first await.
            if (keyData == Keys.Return)
            {
                btnAccept_Click(btnAccept, new EventArgs());
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void pbProxy_Click(object sender, EventArgs e)
        {
            // Same dimmed overlay as ShowBackdrop, shown behind the modal proxy dialog until it
            // closes.
            using (Bitmap bmp = showBackdrop())
            using (Panel p = new Panel())
            {
                p.Location = new Point(0, 0);
                p.Size = this.ClientRectangle.Size;
                p.BackgroundImage = bmp;
                this.Controls.Add(p);
                p.BringToFront();
                frmProxySettings frm = new frmProxySettings();
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Builds the same image as ShowBackdrop: the client area copied from the screen under a
        /// black fill with alpha 127.
        /// </summary>
        public Bitmap showBackdrop()
        {
            // Take a former screenshot from the app itself
            Bitmap image = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                g.CopyFromScreen(this.PointToScreen(new Point(0, 0)), new Point(0, 0), this.ClientRectangle.Size);

                // Add a semi-transparent filter over the top
                double opacity = 0.5; //0.1 is virtually invisible, 0.7 is pretty dark

                Color filter = Color.FromArgb((int)(255 * opacity), Color.Black);
                using (Brush semiTransBrush = new SolidBrush(filter))
                {
                    g.FillRectangle(semiTransBrush, this.ClientRectangle);
                }
            }
            // Return the picture for the backdrop
            return image;
        }

        private void pbEcgDir_Click(object sender, EventArgs e)
        {
            // Cancelling the folder dialog leaves this box empty.
            txtEcgDirectory.Text = ReturnSelectedPath();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // Cancelling the folder dialog leaves this box empty.
            txtImportDirectory.Text= ReturnSelectedPath();
        }

        private void pbProxy_MouseHover(object sender, EventArgs e)
        {
            tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["ttlProxy"]);
        }

        private void btnActivityLog_Click(object sender, EventArgs e)
        {
        }

        private void pbActivityLog_Click(object sender, EventArgs e)
        {
            // Shown modally, so the parameters form waits until the log window is closed.
            new frmActivityLog().ShowDialog();
        }

        private void pbActivityLog_MouseHover(object sender, EventArgs e)
        {
            tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["btnActivityLog"]);
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            
        }

        private void pictureBox3_MouseHover(object sender, EventArgs e)
        {
            tooltip.SetToolTip((PictureBox)sender, Globals.TranslationKeyValue["msgRefreshDrives"]);
        }

        private void cmbDriveLetter_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on every click so drives added or removed since the last fill
            // show up. The previous choice is kept when that drive is still listed; otherwise the
            // "---" placeholder, meaning no drive, is shown.
            var selected = cmbDriveLetter.Text;
            cmbDriveLetter.Items.Clear();
            new FormControls().FillCombobox(cmbDriveLetter);
            if(cmbDriveLetter.Items.Contains(selected))
                cmbDriveLetter.Text = selected;
            else
                cmbDriveLetter.Text = "---";
        }
    }
}
