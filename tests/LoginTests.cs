/*
 * Checks the login flow against fresh sites. A remembered login loads site, member, server and
 * language settings, and the login screen stays hidden until the password is cleared. The login
 * button insists on a password and reports a refused licence without storing it. Forgetting the
 * login brings the screen back.
 */
using System.Linq;
using System.Windows.Forms;
using TransferApplication.Forms;
using TransferApplication.Helpers;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        [Fact]
        public void RememberedLoginLoadsTheSiteUntilLogoutClearsThePassword()
        {
            // The transfer server URL passed here is the one Login reports back.
            Site.Fresh("PHYSICIAN", null, "http://127.0.0.1:9/");
            var member = Globals.ElmeraMemberInstance;
            Assert.Equal("S1", Login.SiteId);
            Assert.Equal("APX1", member.ApxID);
            Assert.Equal(Constants.DATEFORMAT_ENGLISH, member.DateFormat);
            Assert.Equal(Constants.MASKINGDATEFORMAT_ENGLISH, member.MaskingDateFormat);
            Assert.Equal("http://127.0.0.1:9/", Login.TransferServerURL);
            Assert.Equal("Cancel", Globals.TranslationKeyValue["btnMsgCancel"]);
            // Clearing the stored password is enough to make the login screen show again.
            Login.UpdatePassword();
            Assert.True(new Login().ShowLoginScreen());
        }

        [Fact]
        public void LoginButtonNeedsPasswordAndTheLicenceIsRefused()
        {
            Site.Fresh();
            var form = Ui.Open(new frmLogin());
            Ui.Get<TextBox>(form, "txtFilePath").Text = "/lic/other.lic";
            // With no password the label turns red and no error text appears, so the licence is
            // not tried.
            Ui.Click(form, "btnLogin_Click");
            Assert.Equal(System.Drawing.Color.Red, Ui.Get<Label>(form, "lblPassword").ForeColor);
            Assert.Equal("", Ui.Get<Label>(form, "lblErrorMessage").Text);
            Ui.Get<TextBox>(form, "txtPassword").Text = "secret";
            Ui.Click(form, "btnLogin_Click");
            // The refusal shows as translated text, the licence path is not stored in Login, and
            // the form stays open.
            Assert.Equal(Globals.TranslationKeyValue["msgLicenceNotVerified"], Ui.Get<Label>(form, "lblErrorMessage").Text);
            Assert.Equal(0, Site.Rows("Select * from Login where FilePath = '/lic/other.lic'").Rows.Count);
            Assert.True(form.Visible);
            form.Dispose();
        }

        [Fact]
        public void ForgettingTheLoginShowsTheLoginScreenAtNextStart()
        {
            Site.Fresh();
            Login.RememberMe = false;
            Assert.True(new Login().ShowLoginScreen());
        }
    }
}
