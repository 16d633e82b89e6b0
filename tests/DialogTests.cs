/*
 * Drives modal dialogs from inside their own message loop. A WinForms timer is started before a
 * dialog opens; it finds the dialog, presses a button and so lets ShowDialog return. The
 * message-box test checks which DialogResult each button caption maps to. The password test checks
 * that only the right password opens the settings form.
 */
using System.Linq;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        [Fact]
        public void MessageBoxButtonsAnswerAsTheirCallersExpect()
        {
            Site.Fresh();
            Ui.Open(new Form()).Dispose();
            System.Windows.Forms.Timer timer;
            // Each answering timer is disposed once its box has returned, before the next one is
            // set up.
            Ui.Answer(out timer, "125Hz");
            // With three custom captions the first maps to Yes, the second to No and the third to
            // Cancel, so choosing "125Hz" yields No.
            Assert.Equal(DialogResult.No, frmMessageBox.Show("rate", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", "Cancel"));
            timer.Dispose();
            Ui.Answer(out timer, "100Hz");
            Assert.Equal(DialogResult.Yes, frmMessageBox.Show("rate", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", "Cancel"));
            timer.Dispose();
            Ui.Answer(out timer, "Cancel");
            Assert.Equal(DialogResult.Cancel, frmMessageBox.Show("rate", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", "Cancel"));
            timer.Dispose();
            Ui.Answer(out timer, "No");
            // With YesNo the second caption maps to No.
            Assert.Equal(DialogResult.No, frmMessageBox.Show("remove?", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNo, "Yes", "No"));
            timer.Dispose();
            Ui.Answer(out timer, Globals.TranslationKeyValue["btnMsgOK"]);
            // With no buttons given, the box shows a single OK button captioned with the
            // translated btnMsgOK text.
            Assert.Equal(DialogResult.OK, frmMessageBox.Show("saved"));
            timer.Dispose();
        }

        [Fact]
        public void PasswordOpensTheSettingsOnlyWhenItMatches()
        {
            Site.Fresh();
            var owner = Ui.Open(new Form());
            foreach (var password in new[] { "", "wrong", "admin" })
            {
                bool settingsOpened = false;
                string error = null;
                // A new timer for each password, firing every 50 ms. It first fills and accepts
                // the password dialog, then catches and closes the settings form if one opens.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmPassword>().FirstOrDefault(f => f.Visible);
                    // The error == null check makes each round fill the dialog only once.
                    if (dialog != null && error == null)
                    {
                        dialog.Controls["txtPassword"].Text = password;
                        ((Button)dialog.Controls["btnAccept"]).PerformClick();
                        error = dialog.Controls["lblErrorMessage"].Text;
                        // A wrong password leaves the dialog open with a message, so the timer
                        // closes it to let ShowDialog return.
                        if (error != "") dialog.Close();
                    }
                    var settings = Application.OpenForms.OfType<frmApplicationParameters>().FirstOrDefault();
                    if (settings != null) { settingsOpened = true; settings.Close(); }
                };
                timer.Start();
                using (var form = new frmPassword("App")) form.ShowDialog(owner);
                // The settings form may appear only after the dialog has returned, so messages are
                // pumped until the timer has seen it. For a wrong password there is nothing to
                // wait for.
                Ui.Pump(() => settingsOpened || password != "admin");
                timer.Dispose();
                // The settings must open exactly when the password is "admin"; "" and "wrong" must
                // not open them.
                Assert.True(password == "admin" == settingsOpened, password);
                Assert.Equal(password == "admin" ? "" : Globals.TranslationKeyValue["msgInvalidPassword"], error);
            }
            owner.Dispose();
        }
    }
}
