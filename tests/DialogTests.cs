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
            Ui.Answer(out timer, "125Hz");
            Assert.Equal(DialogResult.No, frmMessageBox.Show("rate", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", "Cancel"));
            timer.Dispose();
            Ui.Answer(out timer, "100Hz");
            Assert.Equal(DialogResult.Yes, frmMessageBox.Show("rate", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", "Cancel"));
            timer.Dispose();
            Ui.Answer(out timer, "Cancel");
            Assert.Equal(DialogResult.Cancel, frmMessageBox.Show("rate", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNoCancel, "100Hz", "125Hz", "Cancel"));
            timer.Dispose();
            Ui.Answer(out timer, "No");
            Assert.Equal(DialogResult.No, frmMessageBox.Show("remove?", "", frmMessageBox.enumMessageIcon.Question, frmMessageBox.enumMessageButton.YesNo, "Yes", "No"));
            timer.Dispose();
            Ui.Answer(out timer, Globals.TransaltionKeyValue["btnMsgOK"]);
            Assert.Equal(DialogResult.OK, frmMessageBox.Show("saved"));
            timer.Dispose();
        }

        [Fact]
        public void PasswordOpensTheSettingsOnlyWhenItMatches()
        {
            Site.Fresh();
            foreach (var password in new[] { "", "wrong", "admin" })
            {
                var form = Ui.Open(new frmPassword("App"));
                form.Controls["txtPassword"].Text = password;
                bool settingsOpened = false;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var settings = Application.OpenForms.OfType<frmApplicationParameters>().FirstOrDefault();
                    if (settings != null) { settingsOpened = true; settings.Close(); }
                };
                timer.Start();
                Ui.Click(form, "btnAccept_Click");
                timer.Dispose();
                Assert.True(password == "admin" == settingsOpened, password);
                if (password == "admin") Assert.True(form.IsDisposed);
                else Assert.Equal(Globals.TransaltionKeyValue["msgInvalidPassword"], form.Controls["lblErrorMessage"].Text);
                form.Dispose();
            }
        }
    }
}
