using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    /// <summary>
    /// Asks for the settings password (zAttribute 1000 of the system database) and opens the
    /// screen named by its argument ("App": the settings) only when it matches.
    /// </summary>
    public class frmPassword : Form
    {
        private readonly string _target;
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", UseSystemPasswordChar = true, Location = new Point(12, 36), Size = new Size(296, 22) };
        private readonly Label lblErrorMessage = new Label { Name = "lblErrorMessage", Location = new Point(12, 64), Size = new Size(296, 20), ForeColor = Color.Red };
        private readonly Button btnAccept = new Button { Name = "btnAccept", Location = new Point(208, 90), Size = new Size(100, 30) };

        public frmPassword(string target)
        {
            _target = target;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 130);
            Controls.Add(new Label { Name = "lblPassword", Text = "Password", Location = new Point(12, 12), Size = new Size(296, 20) });
            Controls.AddRange(new Control[] { txtPassword, lblErrorMessage, btnAccept });
            btnAccept.Text = "OK";
            btnAccept.Click += new EventHandler(btnAccept_Click);
            AcceptButton = btnAccept;
            new FormControls().Translate(this);
            lblErrorMessage.Text = string.Empty;
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            DataTable dt = new QueryManager().GetDataTablebyQuery(Constants.QUERY_ADMIN_PASSWORD_SELECT, Constants.TRANSFERAPP_DB_SYSTEM);
            if (txtPassword.Text == string.Empty || dt.Rows.Count == 0 || txtPassword.Text != dt.Rows[0]["Value"].ToString())
            {
                lblErrorMessage.Text = Globals.TranslationKeyValue["msgInvalidPassword"];
                return;
            }
            // The password dialog closes first; the settings then open from the owner's message
            // loop, so that no hidden dialog is left waiting when the settings restart the program.
            DialogResult = DialogResult.OK;
            if (_target != "App") return;
            Form owner = Owner;
            MethodInvoker open = () =>
            {
                using (var settings = new frmApplicationParameters()) settings.ShowDialog(owner);
                // A reset closes every form from inside the settings and starts the program
                // anew; where the emptied message loop does not end by itself, this process ends.
                if (owner != null && owner.IsDisposed) Environment.Exit(0);
            };
            if (owner != null) owner.BeginInvoke(open); else open();
        }
    }
}
