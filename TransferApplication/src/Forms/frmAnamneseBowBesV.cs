/*
 * Collects a case history in a borderless dialog: an insurance number, height and weight, and an
 * answer for each listed condition panel. On load it translates the controls, sets the title and
 * either shows the insurance number from the shared Globals.CaseHistory or creates a new one
 * there. Accept validates every panel and the number, then writes the number, height, weight and
 * one diagnosis code per panel into Globals.CaseHistory and closes. Cancel, the close icon and
 * Escape ask first and, on yes, set Globals.CaseHistory to null, so that shared object is what the
 * caller reads back.
 */
using ECGTools;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TransferApplication.Forms.Controls;
using TransferApplication.Helpers;
using TransferApplication.Properties;

namespace TransferApplication.Forms
{
    public partial class frmAnamneseBowBesV : Form
    {
        public frmAnamneseBowBesV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These are the Win32 values for a non-client left-button press and for the caption
        /// hit-test area, used together in panel1_MouseDown.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;
        public const int HT_CAPTION = 2;

        // The header drag goes through WindowDrag, which works where user32 is not there.
        public static int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            return WindowDrag.SendMessage(hWnd, Msg, wParam, lParam);
        }

        public static bool ReleaseCapture()
        {
            return WindowDrag.ReleaseCapture();
        }

        /// <summary>
        /// Translation runs before setDefaults, so the title and error texts that setDefaults and
        /// ValidateForm set later are not overwritten by the translated defaults.
        /// </summary>
        private void frmCaseHistory_Load(object sender, EventArgs e)
        {
            var formControls = new FormControls();
            formControls.Translate(this);

            setDefaults();
        }

        private void setDefaults()
        {
            lblTitle.Text = Globals.PopupFormTitle;
            // Load must leave Globals.CaseHistory non-null, because btnAccept_Click writes into it
            // without checking.
            if (!(Globals.CaseHistory == null))
                SetFormValues();
            else
                Globals.CaseHistory = new CaseHistory();
            // With VALIDATENOTHING the insurance label and box are hidden; otherwise the box gets
            // focus so typing starts there.
            if (Globals.ValidatePopup == Constants.VALIDATENOTHING)
            {
                lblInsuranceNumber.Visible = false;
                txtInsuranceNumber.Visible = false;
            }
            else
            {
                txtInsuranceNumber.Focus();
            }
        }

        private void SetFormValues()
        {
            if (!(Globals.CaseHistory == null))
                txtInsuranceNumber.Text = !string.IsNullOrEmpty(Globals.CaseHistory.InsuranceNumber) ? Globals.CaseHistory.InsuranceNumber : "";
        }

        /// <summary>
        /// Type-ahead for a combo box. It builds the prefix the user would have after this key,
        /// finds the first item starting with it, selects that item and highlights the rest of its
        /// text. For example, with items "nein" and "ja", typing "n" into an empty box selects
        /// "nein", puts the caret after "n" and selects "ein".
        /// </summary>
        public virtual void Combo_KeyPress(object sender, KeyPressEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            comboBox.DroppedDown = true;
            var sTextSearch = "";
            // Char 8 is backspace; at or before the first character the whole text is cleared
            // instead of searched.
            if (e.KeyChar == (char)8)
            {
                if (comboBox.SelectionStart <= 1)
                {
                    comboBox.Text = "";
                    return;
                }

                if (comboBox.SelectionLength == 0)
                    sTextSearch = comboBox.Text.Substring(0, comboBox.Text.Length - 1);
                else
                    sTextSearch = comboBox.Text.Substring(0, comboBox.SelectionStart - 1);
            }
            else
            {
                if (comboBox.SelectionLength == 0)
                    sTextSearch = comboBox.Text + e.KeyChar;
                else
                    sTextSearch = comboBox.Text.Substring(0, comboBox.SelectionStart) + e.KeyChar;
            }
            int iFound = -1;
            iFound = comboBox.FindString(sTextSearch);
            if (!(iFound == -1))
            {
                comboBox.SelectedText = "";
                comboBox.SelectedIndex = iFound;
                comboBox.SelectionStart = sTextSearch.Length;
                comboBox.SelectionLength = comboBox.Text.Length;
                // The key is marked handled whether or not a match exists, so the combo box never
                // inserts the raw character itself.
                e.Handled = true;
            }
            else
                e.Handled = true;
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            ConfirmClosing();
        }

        /// <summary>
        /// Calls setToNo on each of the 28 condition panels; the insurance number and BMI fields
        /// are not touched.
        /// </summary>
        private void btnToNo_Click(object sender, EventArgs e)
        {
            rauchen.setToNo();
            alkohol.setToNo();
            suchterkrankung.setToNo();
            pflegegrad.setToNo();
            kognitiveEinschraenkung.setToNo();
            maligneGrunderkrankung.setToNo();
            kontraindikation.setToNo();
            herzinsuffizienz.setToNo();
            herzklappenerkrankung.setToNo();
            herzrythmusstoerung.setToNo();
            khk.setToNo();
            hertinfarkt.setToNo();
            kardiomyopathie.setToNo();
            schrittmacher.setToNo();
            icd.setToNo();
            loopEventRecorder.setToNo();
            pavk.setToNo();
            arterielleHypertonie.setToNo();
            hyperlipoproteinaemie.setToNo();
            diabetesMellitus.setToNo();
            niereninsuffizienz.setToNo();
            copd.setToNo();
            osas.setToNo();
            manifesteHypertonie.setToNo();
            schilddruesenHormonsub.setToNo();
            leistungssport.setToNo();
            tiaSchlaganfall.setToNo();
            lungenembolie.setToNo();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Nothing is written to Globals.CaseHistory unless validation passes; on failure only
            // the error label is shown, with the text ValidateForm chose.
            if (ValidateForm())
            {
                Globals.CaseHistory.InsuranceNumber = txtInsuranceNumber.Text;
                Globals.CaseHistory.Height = bmiWidget.height();
                Globals.CaseHistory.Weight = bmiWidget.weight();
                // Codes are added in a fixed panel order, so a position in DiagnosisCodes always
                // maps to the same condition; keep this order in step with the panels if one is
                // added or removed.
                var codes = new List<Code_Sequence_Macro_M>();
                codes.Add(comboValue(rauchen));
                codes.Add(comboValue(alkohol));
                codes.Add(comboValue(suchterkrankung));
                codes.Add(comboValue(pflegegrad));
                codes.Add(comboValue(kognitiveEinschraenkung));
                codes.Add(comboValue(maligneGrunderkrankung));
                codes.Add(comboValue(kontraindikation));
                codes.Add(comboValue(herzinsuffizienz));
                codes.Add(comboValue(herzklappenerkrankung));
                codes.Add(comboValue(herzrythmusstoerung));
                codes.Add(comboValue(khk));
                codes.Add(comboValue(hertinfarkt));
                codes.Add(comboValue(kardiomyopathie));
                codes.Add(comboValue(schrittmacher));
                codes.Add(comboValue(icd));
                codes.Add(comboValue(loopEventRecorder));
                codes.Add(comboValue(pavk));
                codes.Add(comboValue(arterielleHypertonie));
                codes.Add(comboValue(hyperlipoproteinaemie));
                codes.Add(comboValue(diabetesMellitus));
                codes.Add(comboValue(niereninsuffizienz));
                codes.Add(comboValue(copd));
                codes.Add(comboValue(osas));
                codes.Add(comboValue(manifesteHypertonie));
                codes.Add(comboValue(schilddruesenHormonsub));
                codes.Add(comboValue(leistungssport));
                codes.Add(comboValue(tiaSchlaganfall));
                codes.Add(comboValue(lungenembolie));
                Globals.CaseHistory.DiagnosisCodes = codes;
                lblErrorMessage.Visible = false;
                Close();
            }

            else
                lblErrorMessage.Visible = true;
        }

        /// <summary>
        /// Wraps one panel's selected value and its label text into a single coded entry with the
        /// Code.APX and Code.V1 constants and an empty last argument.
        /// </summary>
        private Code_Sequence_Macro_M comboValue(ComboPanel panel)
        {
            return new Code_Sequence_Macro_M(new Code(panel.value(), Code.APX, Code.V1, panel.label(), ""));
        }

        private Code_Sequence_Macro_M comboValue(MultiComboPanel panel)
        {
            return new Code_Sequence_Macro_M(new Code(panel.value(), Code.APX, Code.V1, panel.label(), ""));
        }

        /// <summary>
        /// Every panel in mainPanel is validated, even after an error, so each faulty panel can
        /// mark itself at once. Panel errors take priority: only when none occur is the insurance
        /// number length checked. For example, "1234567" (7 characters after trimming) fails with
        /// the insurance-number message, and "12345678" passes.
        /// </summary>
        private bool ValidateForm()
        {
            var numberOfErrors = 0;
            // An empty number only marks the label here and does not add to numberOfErrors. It is
            // rejected by the length check below.
            if (txtInsuranceNumber.Text.Trim() == string.Empty)
            {
                FormControls.setErrorOnLabel(lblInsuranceNumber);
            }
            else
            {
                FormControls.removeErrorOnLabel(lblInsuranceNumber);
            }

            // The type checks let one loop handle all condition panels and the BMI widget without
            // listing them; other controls such as labels and buttons are skipped.
            foreach (Control control in mainPanel.Controls)
            {
                if (control is MultiComboPanel)
                {
                    var panel = (MultiComboPanel)control;
                    if (!panel.validate())
                    {
                        numberOfErrors++;
                    }
                }

                if (control is ComboPanel)
                {
                    var panel = (ComboPanel)control;
                    if (!panel.validate())
                    {
                        numberOfErrors++;
                    }
                }

                if (control is BmiWidget)
                {
                    var panel = (BmiWidget)control;
                    if (!panel.validate())
                    {
                        numberOfErrors++;
                    }
                }
            }

            if (numberOfErrors > 0)
            {
                // The message text depends on which check failed, so it is set here and only shown
                // by the caller.
                lblErrorMessage.Text = Globals.TranslationKeyValue["lblErrorMessage"];
                return false;
            }

            else if (txtInsuranceNumber.Text.Trim().Length < 8)
            {
                FormControls.setErrorOnLabel(lblInsuranceNumber);
                lblErrorMessage.Text = Globals.TranslationKeyValue["lblInsuranceNumberError"];
                return false;
            }
            else
            {
                FormControls.removeErrorOnLabel(lblInsuranceNumber);
                // numberOfErrors is always 0 here, so this branch returns true.
                return numberOfErrors == 0;
            }
        }

        private void pbClose_Click(object sender, EventArgs e)
        {
            ConfirmClosing();
        }

        /// <summary>
        /// On No the dialog stays open with all inputs kept; on Yes the shared case history is
        /// discarded before closing.
        /// </summary>
        private void ConfirmClosing()
        {
            var result = frmMessageBox.Show(Globals.TranslationKeyValue["msgResetPopup"],
                Globals.TranslationKeyValue["lblInsuranceContract"], frmMessageBox.enumMessageIcon.Question,
                frmMessageBox.enumMessageButton.YesNo, Globals.TranslationKeyValue["btnMsgYes"], Globals.TranslationKeyValue["btnMsgNo"]);
            if (result == DialogResult.Yes)
            {
                ResetCaseHistory();
                Close();
            }
        }

        private void ResetCaseHistory()
        {
            Globals.CaseHistory = null;
        }

        /// <summary>
        /// Return and Escape are handled here before the focused control sees them, so Return
        /// triggers Accept even while typing in the insurance box. Returning true consumes the key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                btnAccept_Click(btnAccept, new EventArgs());
                return true;
            }

            if (keyData == Keys.Escape)
            {
                pbClose_Click(pbClose, new EventArgs());
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private readonly ToolTip tooltip = new ToolTip();

        /// <summary>
        /// Releasing mouse capture and then sending a caption press makes the system treat the drag
        /// on the panel as a drag on a title bar, which moves this borderless form.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }
    }
}
