/*
 * Builds a fixed-size proxy dialog whose fields start from the stored ApplicationParameters proxy
 * values. Test and OK both run ValidateForm first and stop when it fails. Test puts a proxy built
 * from the fields into Globals.Proxy, tries the institute server, and always puts the previous
 * proxy back. OK saves through ApplicationParameters.Transact, which takes every setting: only the
 * proxy values come from the form, and the others are read back from ApplicationParameters so they
 * are stored unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    /// <summary>
    /// Proxy settings: saved with the other settings unchanged, so that Globals.Proxy is rebuilt.
    /// </summary>
    public class frmProxySettings : Form
    {
        private readonly CheckBox chkUseProxy = new CheckBox { Name = "chkUseProxy", Text = "Proxy", Location = new Point(130, 12), Size = new Size(200, 24) };
        private readonly Label lblProxyHost = new Label { Name = "lblProxyHost", Text = "Host", Location = new Point(12, 46), Size = new Size(110, 20) };
        private readonly TextBox txtProxyHost = new TextBox { Name = "txtProxyHost", Location = new Point(130, 44), Size = new Size(220, 22) };
        private readonly Label lblProxyPort = new Label { Name = "lblProxyPort", Text = "Port", Location = new Point(12, 76), Size = new Size(110, 20) };
        private readonly TextBox txtProxyPort = new TextBox { Name = "txtProxyPort", Location = new Point(130, 74), Size = new Size(80, 22) };
        private readonly Label lblProxyUserName = new Label { Name = "lblProxyUserName", Text = "User", Location = new Point(12, 106), Size = new Size(110, 20) };
        private readonly TextBox txtProxyUserName = new TextBox { Name = "txtProxyUserName", Location = new Point(130, 104), Size = new Size(220, 22) };
        private readonly Label lblProxyPassword = new Label { Name = "lblProxyPassword", Text = "Password", Location = new Point(12, 136), Size = new Size(110, 20) };
        /// <summary>
        /// The password is masked on screen, but its text is still read and saved as typed.
        /// </summary>
        private readonly TextBox txtProxyPassword = new TextBox { Name = "txtProxyPassword", UseSystemPasswordChar = true, Location = new Point(130, 134), Size = new Size(220, 22) };
        /// <summary>
        /// Red and empty until ValidateForm finds an error; it holds one shared message for every
        /// failing field.
        /// </summary>
        private readonly Label lblErrorMessage = new Label { Name = "lblErrorMessage", ForeColor = Color.Red, Location = new Point(12, 166), Size = new Size(340, 20) };
        private readonly Button btnTestConn = new Button { Name = "btnTestConn", Text = "Test", Location = new Point(12, 196), Size = new Size(110, 30) };
        private readonly Button btnAccept = new Button { Name = "btnAccept", Text = "OK", Location = new Point(240, 196), Size = new Size(110, 30) };

        public frmProxySettings()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(364, 240);
            Controls.AddRange(new Control[] { chkUseProxy, lblProxyHost, txtProxyHost, lblProxyPort, txtProxyPort, lblProxyUserName, txtProxyUserName, lblProxyPassword, txtProxyPassword, lblErrorMessage, btnTestConn, btnAccept });
            // Translation runs after the controls are added so that it reaches them; the error
            // label is cleared afterwards so the dialog opens with no message.
            new FormControls().Translate(this);
            lblErrorMessage.Text = string.Empty;
            Text = Globals.TranslationKeyValue["ttlProxy"];
            // Prefilled from the stored values, so pressing OK without edits writes the same proxy
            // settings back.
            chkUseProxy.Checked = ApplicationParameters.IsProxy;
            txtProxyHost.Text = ApplicationParameters.ProxyHost;
            txtProxyPort.Text = ApplicationParameters.ProxyPort;
            txtProxyUserName.Text = ApplicationParameters.ProxyUserName;
            txtProxyPassword.Text = ApplicationParameters.ProxyPassword;
            btnTestConn.Click += new EventHandler(btnTestConn_Click);
            btnAccept.Click += new EventHandler(btnAccept_Click);
        }

        /// <summary>
        /// With the proxy on, the host must be set and the port a number.
        /// </summary>
        private bool ValidateForm()
        {
            // Only a parse target; the parsed number is thrown away.
            int port;
            // With the checkbox off, both checks are skipped, so an empty host or a port such as
            // "abc" still validates and is saved as typed.
            bool hostMissing = chkUseProxy.Checked && txtProxyHost.Text.Trim() == string.Empty;
            bool portWrong = chkUseProxy.Checked && !int.TryParse(txtProxyPort.Text, out port);
            // Each call sets or clears the marker on both labels, so a field the user has
            // corrected loses its old marker.
            if (hostMissing) FormControls.setErrorOnLabel(lblProxyHost); else FormControls.removeErrorOnLabel(lblProxyHost);
            if (portWrong) FormControls.setErrorOnLabel(lblProxyPort); else FormControls.removeErrorOnLabel(lblProxyPort);
            lblErrorMessage.Text = hostMissing || portWrong ? Globals.TranslationKeyValue["lblErrorMessage"] : string.Empty;
            return !(hostMissing || portWrong);
        }

        private void btnTestConn_Click(object sender, EventArgs e)
        {
            // Validation ensures the port text parses as an Int32 when the proxy is on, so
            // Convert.ToInt32 below gets a number.
            if (!ValidateForm()) return;
            // Kept so the finally block can restore it: the test must not change the proxy that
            // the rest of the program uses.
            var saved = Globals.Proxy;
            try
            {
                Globals.Proxy = chkUseProxy.Checked ? new System.Net.WebProxy(txtProxyHost.Text, Convert.ToInt32(txtProxyPort.Text)) : null;
                // Credentials are attached only when both user name and password are non-empty;
                // one without the other tests with no credentials.
                if (Globals.Proxy != null && txtProxyUserName.Text != string.Empty && txtProxyPassword.Text != string.Empty)
                    Globals.Proxy.Credentials = new System.Net.NetworkCredential(txtProxyUserName.Text, txtProxyPassword.Text);
                // Reaching the success message means this call returned without throwing; any
                // exception goes to the catch instead.
                Globals.CheckForInternetConnection(Login.InstituteServerURL);
                frmMessageBox.Show(Globals.TranslationKeyValue["msgInternetConnection"].Replace(Constants.PARAM_SERVER, Login.InstituteServerURL), Globals.TranslationKeyValue["ttlNote"]);
            }
            catch (Exception ex)
            {
                string text;
                // The exception text is used as a translation key when one exists, otherwise it is
                // shown raw; either way the server placeholder becomes the institute URL.
                Globals.ShowError((Globals.TranslationKeyValue.TryGetValue(ex.Message, out text) ? text : ex.Message).Replace(Constants.PARAM_SERVER, Login.InstituteServerURL));
            }
            finally
            {
                Globals.Proxy = saved;
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (!ValidateForm()) return;
            // The argument order is fixed by Transact: use-proxy flag, cleanup flag, user, port,
            // password, host, then the remaining stored settings passed through unchanged.
            ApplicationParameters.Transact(chkUseProxy.Checked.ToString(), ApplicationParameters.CleanUp.ToString(), txtProxyUserName.Text, txtProxyPort.Text,
                txtProxyPassword.Text, txtProxyHost.Text, ApplicationParameters.CleanupInterval, ApplicationParameters.ECGDirectory, ApplicationParameters.Version_Update,
                ApplicationParameters.DriveLetter, ApplicationParameters.ImportDirectory, ApplicationParameters.AutoUpdate.ToString());
            frmMessageBox.Show(Globals.TranslationKeyValue["msgDataSavedSuccess"]);
            // The dialog closes only after a save; on invalid input the method returned early and
            // the form stays open.
            Close();
        }
    }
}
