/*
 * Builds a fixed-size dialog with a coloured message label and up to three buttons, each tied to a
 * DialogResult, shows it modally through the static Show and disposes it afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    /// <summary>
    /// The program's message dialog. The first button answers Yes (OK when only OK is asked), the
    /// second No, the third Cancel; a button with an empty text is hidden.
    /// </summary>
    public class frmMessageBox : Form
    {
        public enum enumMessageIcon { Error, Question }
        public enum enumMessageButton { OK, YesNo, YesNoCancel }

        private frmMessageBox(string text, string caption, enumMessageIcon icon, enumMessageButton buttons, string[] buttonTexts, int height)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            // A height of zero or less means 160; the label fills all but the bottom 60 pixels,
            // where the buttons sit.
            ClientSize = new Size(420, height > 0 ? height : 160);
            Controls.Add(new Label { Name = "lblMessage", Text = text, Location = new Point(12, 12), Size = new Size(396, ClientSize.Height - 60), ForeColor = icon == enumMessageIcon.Error ? Color.Red : Color.SteelBlue });
            DialogResult[] results = buttons == enumMessageButton.OK ? new[] { DialogResult.OK } : buttons == enumMessageButton.YesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            for (int i = 0; i < results.Length; i++)
            {
                // An explicit text wins; otherwise only the lone OK button gets the translated
                // default, and any other button without text is skipped, so YesNo with no texts
                // shows no buttons.
                string label = buttonTexts[i] ?? (i == 0 && buttons == enumMessageButton.OK ? Translation("btnMsgOK") : string.Empty);
                if (label == string.Empty) continue;
                // Buttons are right-aligned in 110-pixel slots: with three on a 420 width, x is
                // 90, 200 and 310, and a skipped button leaves its slot empty.
                var button = new Button { Name = "btnMsg" + i, Text = label, DialogResult = results[i], Size = new Size(100, 30), Location = new Point(ClientSize.Width - 110 * (results.Length - i), ClientSize.Height - 42) };
                Controls.Add(button);
                // Enter answers with the first button, and only when that button is shown.
                if (i == 0) AcceptButton = button;
            }
        }

        private static string Translation(string key)
        {
            string text;
            // A missing key falls back to plain OK.
            return Globals.TranslationKeyValue.TryGetValue(key, out text) ? text : "OK";
        }

        /// <summary>
        /// Shown modally on the calling thread; closing the dialog answers Cancel.
        /// </summary>
        public static DialogResult Show(string text, string caption = "", enumMessageIcon icon = enumMessageIcon.Question, enumMessageButton buttons = enumMessageButton.OK,
            string button1Text = null, string button2Text = null, string button3Text = null, int height = 0)
        {
            using (var box = new frmMessageBox(text, caption, icon, buttons, new[] { button1Text, button2Text, button3Text }, height))
                return box.ShowDialog();
        }
    }
}
