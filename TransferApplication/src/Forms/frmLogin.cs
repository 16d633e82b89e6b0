/*
 * Collects a licence file path, password, remember-me flag and language, and passes them to
 * Login.LogIn; on success it hides itself and opens the patient screen, and on failure it shows a
 * translated message and logs the error.
 */
using System;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    /// <summary>
    /// The login screen: a licence file and its password. It is the main form, so it hides while
    /// the patient screen is open.
    /// </summary>
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            new FormControls().Translate(this);
            lblErrorMessage.Text = string.Empty;
            new FormControls().FillCombobox(cmbLanguage);
            // Set after Translate, so the fixed title wins over any translated text.
            lblTitle.Text = this.Text = "SRAtransfer";
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK) txtFilePath.Text = dialog.FileName;
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            lblErrorMessage.Text = string.Empty;
            FormControls.removeErrorOnLabel(lblFilePath);
            FormControls.removeErrorOnLabel(lblPassword);
            // Each empty field is marked on its own, so both can be flagged at once before the
            // click returns.
            if (string.IsNullOrEmpty(txtFilePath.Text)) FormControls.setErrorOnLabel(lblFilePath);
            if (string.IsNullOrEmpty(txtPassword.Text)) FormControls.setErrorOnLabel(lblPassword);
            if (string.IsNullOrEmpty(txtFilePath.Text) || string.IsNullOrEmpty(txtPassword.Text)) return;
            try
            {
                // A null SelectedValue becomes an empty string through Convert.ToString.
                Login.LogIn(txtFilePath.Text, txtPassword.Text, chkRememberMe.Checked, Convert.ToString(cmbLanguage.SelectedValue));
                this.Hide();
                new frmPatientDetails().Show();
            }
            catch (Exception ex)
            {
                string text;
                // The exception message is tried as a translation key; an unknown key shows the
                // raw message.
                lblErrorMessage.Text = Globals.TranslationKeyValue.TryGetValue(ex.Message, out text) ? text : ex.Message;
                ExceptionHandler.logError(ex);
            }
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            // Exit closes every open form, the hidden login form included.
            Application.Exit();
        }
    }
}
