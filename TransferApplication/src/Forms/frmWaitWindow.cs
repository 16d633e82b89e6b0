/*
 * Shows a fixed caption and, beneath it, a progress label that a 200 ms timer copies from the
 * shared Globals.LoadingText string, which the running job writes. The form only reads that string
 * and never changes it after construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    /// <summary>
    /// A small window with a text, and below it the progress text the running job writes to
    /// Globals.LoadingText.
    /// </summary>
    public class frmWaitWindow : Form
    {
        private readonly Label lblProgress;
        private readonly Timer timer = new Timer { Interval = 200 };

        public frmWaitWindow(string text, bool showProgress)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 90);
            Controls.Add(new Label { Name = "lblWait", Text = text, Location = new Point(12, 12), Size = new Size(336, 30) });
            lblProgress = new Label { Name = "lblProgress", Location = new Point(12, 48), Size = new Size(336, 30) };
            Controls.Add(lblProgress);
            // Reset so the text left by an earlier job is not shown.
            Globals.LoadingText = string.Empty;
            timer.Tick += (s, e) => lblProgress.Text = Globals.LoadingText;
            timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed with the form so it stops ticking into a disposed label.
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
