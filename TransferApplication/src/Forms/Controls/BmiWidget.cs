/*
 * Lets the user enter a height in centimetres and a weight in kilograms in two digit-only boxes,
 * and shows their body mass index as a whole number beside them. KeyPress handlers drop non-digit
 * keys. Each TextChanged handler rechecks its own value against fixed ranges, recolors that label
 * red or steel blue, and fills or clears the result through CalculateBMI. validate() checks both
 * values at once, while weight(), height() and bmi() read straight from the controls, so no state
 * is kept outside them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TransferApplication.Forms.Controls
{
    internal class BmiWidget : Panel
    {
        /// <summary>
        /// Weight limits in kilograms: the lower bound is exclusive and the upper inclusive, so 20
        /// is rejected while 21 and 300 pass.
        /// </summary>
        private const int _minWeight = 20;
        private const int _maxWeight = 300;
        /// <summary>
        /// Height limits in centimetres follow the same rule: 100 is rejected, 101 to 250 pass.
        /// </summary>
        private const int _minHeight = 100;
        private const int _maxHeight = 250;

        private Label lblWeight;
        private TextBox txtWeight;
        private Label lblHeight;
        private TextBox txtHeight;
        private Label lblBMI;
        private Label lblBMIValue;

        public BmiWidget()
        {
            this.lblWeight = new System.Windows.Forms.Label();
            this.txtWeight = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.lblBMI = new System.Windows.Forms.Label();
            this.lblBMIValue = new System.Windows.Forms.Label();

            // The panel sits at a fixed spot in its parent, and its children form one row: height,
            // weight, then the result, which ends at x=432 inside the 440-pixel width.
            this.Location = new System.Drawing.Point(403, 65);
            this.Size = new System.Drawing.Size(440, 23);

            this.lblHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblHeight.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblHeight.Location = new System.Drawing.Point(0, 0);
            this.lblHeight.Size = new System.Drawing.Size(84, 22);
            this.lblHeight.Text = "Größe[cm]:";
            this.lblHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtHeight.Location = new System.Drawing.Point(90, 0);
            this.txtHeight.MaxLength = 3;
            this.txtHeight.Size = new System.Drawing.Size(45, 22);
            this.txtHeight.TextChanged += new System.EventHandler(this.heightChange);
            this.txtHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeight_KeyPress);
            this.lblWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblWeight.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblWeight.Location = new System.Drawing.Point(154, 0);
            this.lblWeight.Size = new System.Drawing.Size(104, 22);
            this.lblWeight.Text = "Gewicht[kg]:";
            this.lblWeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtWeight.Location = new System.Drawing.Point(264, 0);
            this.txtWeight.MaxLength = 3;
            this.txtWeight.Size = new System.Drawing.Size(46, 22);
            this.txtWeight.TextChanged += new System.EventHandler(this.weightChange);
            this.txtWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWeight_KeyPress);
            this.lblBMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblBMI.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblBMI.Location = new System.Drawing.Point(315, 0);
            this.lblBMI.Size = new System.Drawing.Size(57, 22);
            this.lblBMI.TabIndex = 16;
            this.lblBMI.Text = "BMI:";
            this.lblBMI.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblBMIValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblBMIValue.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblBMIValue.Location = new System.Drawing.Point(378, 0);
            this.lblBMIValue.Size = new System.Drawing.Size(54, 22);
            this.lblBMIValue.TabIndex = 65;
            this.lblBMIValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.Controls.Add(this.lblWeight);
            this.Controls.Add(this.txtWeight);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.lblBMI);
            this.Controls.Add(this.lblBMIValue);
        }

        /// <summary>
        /// Recolors both labels and returns true only when both values are in range, recomputing
        /// the BMI then; otherwise it clears the result so no stale value stays on screen.
        /// </summary>
        public bool validate()
        {
            if (isValidWeight())
            {
                this.lblWeight.ForeColor = System.Drawing.Color.SteelBlue;
            }
            else
            {
                this.lblWeight.ForeColor = System.Drawing.Color.Red;
            }
            if (isValidHeight())
            {
                this.lblHeight.ForeColor = System.Drawing.Color.SteelBlue;
            }
            else
            {
                this.lblHeight.ForeColor = System.Drawing.Color.Red;
            }
            if (isValidHeight() && isValidWeight())
            {
                CalculateBMI();
                return true;
            }
            else
            {
                this.lblBMIValue.Text = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// A valid height is enough to call CalculateBMI, which still checks the weight and clears
        /// the result if that is out of range; an invalid height clears it at once.
        /// </summary>
        private void heightChange(object sender, EventArgs e)
        {
            if (isValidHeight())
            {
                CalculateBMI();
                this.lblHeight.ForeColor = System.Drawing.Color.SteelBlue;
            }
            else
            {
                this.lblHeight.ForeColor = System.Drawing.Color.Red;
                this.lblBMIValue.Text = string.Empty;
            }

        }

        /// <summary>
        /// Only the weight label is recolored here, so the height label keeps the color from its
        /// own last check.
        /// </summary>
        private void weightChange(object sender, EventArgs e)
        {
            if (isValidWeight())
            {
                CalculateBMI();
                this.lblWeight.ForeColor = System.Drawing.Color.SteelBlue;
            }
            else
            {
                this.lblWeight.ForeColor = System.Drawing.Color.Red;
                this.lblBMIValue.Text = string.Empty;
            }
        }

        /// <summary>
        /// Reparses the text on every call; an empty or unparseable entry reads as 0 and so fails
        /// the lower bound.
        /// </summary>
        private bool isValidWeight()
        {
            return ((this.weight() > _minWeight) && (this.weight() <= _maxWeight));
        }

        private bool isValidHeight()
        {
            return ((this.height() > _minHeight) && (this.height() <= _maxHeight));
        }

        private void txtHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits only, as in the weight box
            txtWeight_KeyPress(sender, e);
        }

        /// <summary>
        /// Any key that is neither a digit nor a control character such as Backspace is marked
        /// handled and never reaches the box. Ctrl+V is a control character, so pasted text is not
        /// filtered here; weight() and height() turn such text into 0.
        /// </summary>
        private void txtWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Example: height 180 and weight 75 give 75 / (1.8 * 1.8) = 75 / 3.24 ≈ 23.15, shown as
        /// "23". The division by 100 stays fractional because height() returns a double.
        /// </summary>
        private void CalculateBMI()
        {
            if (isValidHeight() && isValidWeight())
            {
                var bmiValue = this.weight() / Math.Pow(this.height() / 100, 2);

                this.lblBMIValue.Text = bmiValue.ToString("F0");
            }
            else
            {
                this.lblBMIValue.Text = "";
            }
        }

        public int weight()
        {
            short parsedWeight;
            return (string.IsNullOrEmpty(this.txtWeight.Text) || !short.TryParse(this.txtWeight.Text, out parsedWeight) ? 0 : parsedWeight);
        }

        public double height()
        {
            double parsedHeight;
            return (string.IsNullOrEmpty(this.txtHeight.Text) || !double.TryParse(this.txtHeight.Text, out parsedHeight) ? 0 : parsedHeight);
        }

        /// <summary>
        /// Returns the result text: a whole number such as "23" after a valid update, otherwise an
        /// empty string.
        /// </summary>
        public string bmi()
        {
            return this.lblBMIValue.Text;
        }
    }
}
