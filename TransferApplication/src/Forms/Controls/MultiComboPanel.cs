/*
 * Shows a yes/no question with a follow-up combo box of caller-supplied choices that appears only
 * while the answer is "Ja". cmbFirst_SelectedIndexChanged hides the follow-up and resets it to its
 * "---" placeholder for any other answer, and setToNo does the same directly. value() reports the
 * follow-up choice in place of "Ja". validate() asks for a follow-up only under "Ja" and turns
 * unanswered labels red.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TransferApplication.Forms.Controls
{
    internal class MultiComboPanel : Panel
    {
        private Label lblFirstCombo;
        private Label lblSecondCombo;
        private ComboBox cmbFirst;
        private ComboBox cmbSecond;

        /// <summary>
        /// The follow-up list holds a "---" placeholder followed by selections in the given order.
        /// </summary>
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
            this.cmbFirst = new System.Windows.Forms.ComboBox();
            this.cmbFirst.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmbFirst.FormattingEnabled = true;
            this.cmbFirst.Location = new System.Drawing.Point(204, 0);
            this.cmbFirst.Size = new System.Drawing.Size(54, 23);
            // Wired before any item exists, so the handler first runs at the placeholder selection
            // that ends the constructor.
            this.cmbFirst.SelectedIndexChanged += new System.EventHandler(this.cmbFirst_SelectedIndexChanged);
            this.cmbFirst.Items.AddRange(new object[] {"---",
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
            this.cmbSecond.Items.Add("---");
            this.cmbSecond.Items.AddRange(selections);
            this.cmbSecond.Location = new System.Drawing.Point(386, 0);
            this.cmbSecond.Size = new System.Drawing.Size(152, 23);
            
            this.Controls.Add(this.lblFirstCombo);
            this.Controls.Add(this.cmbFirst);
            this.Controls.Add(this.lblSecondCombo);
            this.Controls.Add(this.cmbSecond);
            // Must stay after cmbSecond is built. This selection fires cmbFirst_SelectedIndexChanged, which uses
            // cmbSecond and hides the follow-up at start.
            cmbFirst.SelectedItem = "---";
        }

        private void cmbFirst_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selection = (string)cmbFirst.SelectedItem;
            if ("Ja".Equals(selection))
            {
                this.cmbSecond.Visible = true;
                this.lblSecondCombo.Visible = true;
            }
            else
            {
                this.cmbSecond.Visible = false;
                this.lblSecondCombo.Visible = false;
                // Resetting here drops a follow-up picked under "Ja", so switching back to "Ja"
                // shows the placeholder again.
                cmbSecond.SelectedItem = "---";
            }
        }

        public string label()
        {
            return this.lblFirstCombo.Text;
        }

        /// <summary>
        /// Returns the first answer while it is unset, "---" or "Nein"; for "Ja" it returns the
        /// follow-up choice instead, such as one of the selections strings, or "---" if none was
        /// picked.
        /// </summary>
        public string value()
        {
            if (cmbFirst.SelectedItem == null || cmbFirst.SelectedItem.Equals("---") || cmbFirst.SelectedItem.Equals("Nein"))
            {
                return (string)cmbFirst.SelectedItem;
            }
            else
            {
                return (string)cmbSecond.SelectedItem;
            }
        }

        /// <summary>
        /// Visibility and reset are set directly as well, so the follow-up ends hidden whether or
        /// not the Text change raises SelectedIndexChanged.
        /// </summary>
        public void setToNo()
        {
            cmbFirst.Text = "Nein";
            this.cmbSecond.Visible = false;
            this.lblSecondCombo.Visible = false;
            cmbSecond.SelectedItem = "---";
        }

        /// <summary>
        /// Returns true for "Nein", or for "Ja" with a real follow-up choice; "---", no selected
        /// item, or "Ja" with the follow-up on "---" or nothing all give false.
        /// </summary>
        public bool validate()
        {
            var answered = cmbFirst.SelectedItem != null && (string)cmbFirst.SelectedItem != "---";
            bool followUpAnswered = true;
            if (answered)
            {
                this.lblFirstCombo.ForeColor = System.Drawing.Color.SteelBlue;
                if ((string)cmbFirst.SelectedItem == "Ja")
                {
                    if (cmbSecond.SelectedItem == null || (string)cmbSecond.SelectedItem == "---")
                    {
                        followUpAnswered = false;
                    }
                }
            }
            else
            {
                this.lblFirstCombo.ForeColor = System.Drawing.Color.Red;
            }
            // The follow-up label is colored from its Text alone, whatever the first answer; any
            // answer other than "Ja" resets the follow-up to "---", so this label turns red while
            // hidden.
            if (cmbSecond.Text == "---")
            {
                this.lblSecondCombo.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                this.lblSecondCombo.ForeColor = System.Drawing.Color.SteelBlue;
            }
            return answered && followUpAnswered;
        }
    }
}
