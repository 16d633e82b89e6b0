using System;
using System.Drawing;
using System.Windows.Forms;

namespace TransferApplication.Forms.Controls
{
    /// <summary>
    /// Yes/no question whose follow-up combo is shown only for "Ja". value() then reports the
    /// follow-up choice instead of "Ja".
    /// </summary>
    internal class MultiComboPanel : Panel
    {
        private Label lblFirstCombo;
        private Label lblSecondCombo;
        private ComboBox cmbfirst;
        private ComboBox cmbSecond;

        public MultiComboPanel(string firstLabel, string secondLabel, string[] selections, System.Drawing.Point position)
        {
            this.Location = position;
            this.Size = new System.Drawing.Size(540, 23);

            this.lblFirstCombo = new System.Windows.Forms.Label();
            this.lblFirstCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblFirstCombo.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblFirstCombo.Location = new System.Drawing.Point(0, 0);
            this.lblFirstCombo.Size = new System.Drawing.Size(192, 22);
            this.lblFirstCombo.Text = firstLabel;
            this.lblFirstCombo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmbfirst = new System.Windows.Forms.ComboBox();
            this.cmbfirst.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmbfirst.FormattingEnabled = true;
            this.cmbfirst.Location = new System.Drawing.Point(204, 0);
            this.cmbfirst.Size = new System.Drawing.Size(54, 23);
            // Attached before any items exist; it first runs when the constructor selects "---" at
            // the end.
            this.cmbfirst.SelectedIndexChanged += new System.EventHandler(this.Combo_KeyPress);
            this.cmbfirst.Items.AddRange(new object[] {"---",
                                                       "Nein",
                                                       "Ja"});

            this.lblSecondCombo = new System.Windows.Forms.Label();
            this.lblSecondCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblSecondCombo.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblSecondCombo.Location = new System.Drawing.Point(264, 0);
            this.lblSecondCombo.Size = new System.Drawing.Size(116, 22);
            this.lblSecondCombo.TabIndex = 81;
            this.lblSecondCombo.Text = secondLabel;
            this.lblSecondCombo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmbSecond = new System.Windows.Forms.ComboBox();
            this.cmbSecond.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmbSecond.FormattingEnabled = true;
            // "---" goes first so it marks an unanswered follow-up ahead of the caller's
            // selections.
            this.cmbSecond.Items.Add("---");
            this.cmbSecond.Items.AddRange(selections);
            this.cmbSecond.Location = new System.Drawing.Point(386, 0);
            this.cmbSecond.Size = new System.Drawing.Size(152, 23);
            
            this.Controls.Add(this.lblFirstCombo);
            this.Controls.Add(this.cmbfirst);
            this.Controls.Add(this.lblSecondCombo);
            this.Controls.Add(this.cmbSecond);
            // Must stay after cmbSecond is built. This selection fires Combo_KeyPress, which uses
            // cmbSecond and hides the follow-up at start.
            cmbfirst.SelectedItem = "---";
        }

        private void Combo_KeyPress(object sender, EventArgs e)
        {
            string selection = (string)cmbfirst.SelectedItem;
            if ("Ja".Equals(selection))
            {
                this.cmbSecond.Visible = true;
                this.lblSecondCombo.Visible = true;
            }
            else
            {
                this.cmbSecond.Visible = false;
                this.lblSecondCombo.Visible = false;
                // Clearing the follow-up means switching back to "Ja" asks again instead of
                // keeping an earlier choice.
                cmbSecond.SelectedItem = "---";
            }
        }

        public string label()
        {
            return this.lblFirstCombo.Text;
        }

        /// <summary>
        /// With "Ja", the result is the follow-up item, which is "---" if none has been picked.
        /// </summary>
        public string value()
        {
            if (cmbfirst.SelectedItem == null || cmbfirst.SelectedItem.Equals("---") || cmbfirst.SelectedItem.Equals("Nein"))
            {
                return (string)cmbfirst.SelectedItem;
            }
            else
            {
                return (string)cmbSecond.SelectedItem;
            }
        }

        /// <summary>
        /// Hides and clears the follow-up here directly rather than relying on the selection event.
        /// </summary>
        public void setToNo()
        {
            cmbfirst.Text = "Nein";
            this.cmbSecond.Visible = false;
            this.lblSecondCombo.Visible = false;
            cmbSecond.SelectedItem = "---";
        }

        public bool validate()
        {
            var Result = cmbfirst.SelectedItem != null && (string)cmbfirst.SelectedItem != "---";
            // The follow-up is required only after "Ja".
            bool result2 = true;
            if (Result)
            {
                this.lblFirstCombo.ForeColor = System.Drawing.Color.SteelBlue;
                if ((string)cmbfirst.SelectedItem == "Ja")
                {
                    if (cmbSecond.SelectedItem == null || (string)cmbSecond.SelectedItem == "---")
                    {
                        result2 = false;
                    }
                }
            }
            else
            {
                this.lblFirstCombo.ForeColor = System.Drawing.Color.Red;
            }
            // The second label can turn red even while the follow-up is hidden; only the return
            // value depends on the answer being "Ja".
            if (cmbSecond.Text == "---")
            {
                this.lblSecondCombo.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                this.lblSecondCombo.ForeColor = System.Drawing.Color.SteelBlue;
            }
            return Result && result2;
        }
    }
}
