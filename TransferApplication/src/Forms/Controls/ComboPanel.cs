/*
 * Shows one labelled yes/no question as a combo box offering "---", "Nein" and "Ja", starting on
 * the "---" placeholder. The owning form reads the label and the chosen answer through label() and
 * value(), can force "Nein" with setToNo(), and calls validate(), which turns the label red until
 * a real answer is picked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TransferApplication.Forms.Controls
{
    internal class ComboPanel : Panel
    {
        private Label lblFirstCombo;
        private ComboBox cmbFirst;

        public ComboPanel(string label, System.Drawing.Point position)
        {
            this.Location = position;
            this.Size = new System.Drawing.Size(260, 23);

            this.lblFirstCombo = new System.Windows.Forms.Label();
            this.lblFirstCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblFirstCombo.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblFirstCombo.Location = new System.Drawing.Point(0, 0);
            this.lblFirstCombo.Size = new System.Drawing.Size(192, 22);
            this.lblFirstCombo.Text = label;
            this.lblFirstCombo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmbFirst = new System.Windows.Forms.ComboBox();
            this.cmbFirst.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmbFirst.FormattingEnabled = true;
            this.cmbFirst.Location = new System.Drawing.Point(204, 0);
            this.cmbFirst.Size = new System.Drawing.Size(54, 23);
            // The first item is the placeholder meaning unanswered; validate() compares against
            // these exact strings.
            this.cmbFirst.Items.AddRange(new object[] {"---",
                                                       "Nein",
                                                       "Ja"});

            this.Controls.Add(this.lblFirstCombo);
            this.Controls.Add(this.cmbFirst);
            cmbFirst.SelectedItem = "---";
        }

        public string label()
        {
            return this.lblFirstCombo.Text;
        }

        /// <summary>
        /// Returns "---" while unanswered and null when no item is selected, as after free typing.
        /// </summary>
        public string value()
        {
            return (string)cmbFirst.SelectedItem;
        }

        public void setToNo()
        {
            // value() and validate() read SelectedItem, so this counts as an answer only through
            // the Text setter selecting the matching "Nein" item.
            cmbFirst.Text = "Nein";
        }

        public bool validate()
        {
            // Typed text selects no item, so only a chosen answer counts.
            var answered = cmbFirst.SelectedItem != null && (string)cmbFirst.SelectedItem != "---";
            if (!answered)
            {
                this.lblFirstCombo.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                this.lblFirstCombo.ForeColor = System.Drawing.Color.SteelBlue;
            }
            return answered;
        }
    }
}
