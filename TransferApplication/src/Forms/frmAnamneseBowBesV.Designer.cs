using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TransferApplication.Forms.Controls;
using TransferApplication.Properties;

namespace TransferApplication.Forms
{
    partial class frmAnamneseBowBesV
    {
        private PictureBox pxSepTBottom;
        private Button btnQuit;
        private Button btnAccept;
        private Button btnToNo;
        private Label lblInsuranceNumber;
        private TextBox txtInsuranceNumber;
        private Label lblTitle;
        private PictureBox pbClose;
        private Panel mainPanel;
        private Label lblErrorMessage;
        private PictureBox pictureBox1;
        private ComboPanel rauchen;
        private ComboPanel alkohol;
        private ComboPanel suchterkrankung;
        private ComboPanel pflegegrad;
        private ComboPanel kognitiveEinschraenkung;
        private ComboPanel maligneGrunderkrankung;
        private ComboPanel kontraindikation;
        private MultiComboPanel herzinsuffizienz;
        private MultiComboPanel herzklappenerkrankung;
        private ComboPanel herzrythmusstoerung;
        private MultiComboPanel khk;
        private ComboPanel hertinfarkt;
        private ComboPanel kardiomyopathie;
        private ComboPanel schrittmacher;
        private ComboPanel icd;
        private ComboPanel loopEventRecorder;
        private MultiComboPanel pavk;
        private MultiComboPanel arterielleHypertonie;
        private MultiComboPanel hyperlipoproteinaemie;
        private MultiComboPanel diabetesMellitus;
        private MultiComboPanel niereninsuffizienz;
        private MultiComboPanel copd;
        private MultiComboPanel osas;
        private ComboPanel manifesteHypertonie;
        private ComboPanel schilddruesenHormonsub;
        private ComboPanel leistungssport;
        private ComboPanel tiaSchlaganfall;
        private ComboPanel lungenembolie;
        private BmiWidget bmiWidget;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmAnamneseBowBesV));
            btnQuit = new Button();
            btnAccept = new Button();
            btnToNo = new Button();
            lblInsuranceNumber = new Label();
            txtInsuranceNumber = new TextBox();
            lblTitle = new Label();
            mainPanel = new Panel();
            pictureBox1 = new PictureBox();
            lblErrorMessage = new Label();
            pbClose = new PictureBox();
            pxSepTBottom = new PictureBox();
            mainPanel.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)pbClose).BeginInit();
            ((ISupportInitialize)pxSepTBottom).BeginInit();
            SuspendLayout();

            rauchen = new ComboPanel("regelmäßig Rauchen", new Point(0, 106));
            alkohol = new ComboPanel("regelmäßig Alkohol", new Point(0, 136));
            suchterkrankung = new ComboPanel("Suchterkrankung", new Point(0, 166));
            pflegegrad = new ComboPanel("Pflegegrad 3 oder höher", new Point(0, 196));
            kognitiveEinschraenkung = new ComboPanel("kognitiver Einschränkung", new Point(0, 226));
            maligneGrunderkrankung = new ComboPanel("Maligne Grunderkrankung", new Point(0, 256));
            kontraindikation = new ComboPanel("Kontraindikation f. Vollanti.", new Point(0, 286));
            herzinsuffizienz = new MultiComboPanel("Herzinsuffizienz", "Pumpfunktion/EF", new string[] { "normal", "leichtgradig eingeschränkt", "mittelgradig eingeschränkt", "hochgradig eingeschränkt", "NYHA-Stadium I-IV" }, new Point(0, 316));
            herzklappenerkrankung = new MultiComboPanel("Herzklappenerkrankung", "Klassifizierung", new string[] { "Mitralstenose", "Mitralinsuffizienz/-clip", "sonstige" }, new Point(0, 346));
            herzrythmusstoerung = new ComboPanel("Herzrythmussörungen", new Point(0, 376));
            khk = new MultiComboPanel("KHK", "Therapie", new string[] { "keine", "Plättchenhemmung", "Vollantikoagulation", "sonstige" }, new Point(0, 406));
            hertinfarkt = new ComboPanel("z.N Herzinfarkt", new Point(0, 436));
            kardiomyopathie = new ComboPanel("Kardiomyopathie", new Point(0, 466));
            schrittmacher = new ComboPanel("Schrittmacher", new Point(0, 496));
            icd = new ComboPanel("ICD mit hohem Stim. anteil", new Point(578, 106));
            loopEventRecorder = new ComboPanel("Loop-Event-Recorder", new Point(578, 136));
            pavk = new MultiComboPanel("pAVK", "Stadium", new string[] { "I-IIa", "IIb-III", "IV" }, new Point(578, 166));
            arterielleHypertonie = new MultiComboPanel("arterielle Hypertonie", "RR-Einstellung", new string[] { "keine", "Ja" }, new Point(578, 196));
            hyperlipoproteinaemie = new MultiComboPanel("Hyperlipoproteinämie", "Therapie", new string[] { "keine", "Ja" }, new Point(578, 226));
            diabetesMellitus = new MultiComboPanel("Diabetes mellitus", "BZ-Einstellung", new string[] { "Orale Antidiabetika", "Insulintherapie", "Sonstige" }, new Point(578, 256));
            niereninsuffizienz = new MultiComboPanel("Niereninsuffizienz", "GFR in ml/min", new string[] { "Stadium I >89", "Stadium II 89-60", "Stadium III 59-30", "Stadium IV 29-15", "Stadium V <15" }, new Point(578, 286));
            copd = new MultiComboPanel("COPD", "Schweregrad", new string[] { "GOLD I", "GOLD II", "GOLD III", "GOLD IV", "FEV1-Wert" }, new Point(578, 316));
            osas = new MultiComboPanel("OSAS", "nächtl. Beatm.", new string[] { "keine", "Ja" }, new Point(578, 346));
            manifesteHypertonie = new ComboPanel("manifeste Hyperthyreose", new Point(578, 376));
            schilddruesenHormonsub = new ComboPanel("Schilddrüsenhormonsub.", new Point(578, 406));
            leistungssport = new ComboPanel("Leistungsport", new Point(578, 436));
            tiaSchlaganfall = new ComboPanel("Z.n. TIA/Schlaganfall", new Point(578, 466));
            lungenembolie = new ComboPanel("akute oder Z.n. Lunenemb.", new Point(578, 496));
            bmiWidget = new BmiWidget();

            mainPanel.Controls.Add(bmiWidget);
            mainPanel.Controls.Add(rauchen);
            mainPanel.Controls.Add(alkohol);
            mainPanel.Controls.Add(suchterkrankung);
            mainPanel.Controls.Add(pflegegrad);
            mainPanel.Controls.Add(kognitiveEinschraenkung);
            mainPanel.Controls.Add(maligneGrunderkrankung);
            mainPanel.Controls.Add(kontraindikation);
            mainPanel.Controls.Add(herzinsuffizienz);
            mainPanel.Controls.Add(herzklappenerkrankung);
            mainPanel.Controls.Add(herzrythmusstoerung);
            mainPanel.Controls.Add(khk);
            mainPanel.Controls.Add(hertinfarkt);
            mainPanel.Controls.Add(kardiomyopathie);
            mainPanel.Controls.Add(schrittmacher);
            mainPanel.Controls.Add(icd);
            mainPanel.Controls.Add(loopEventRecorder);
            mainPanel.Controls.Add(pavk);
            mainPanel.Controls.Add(arterielleHypertonie);
            mainPanel.Controls.Add(hyperlipoproteinaemie);
            mainPanel.Controls.Add(diabetesMellitus);
            mainPanel.Controls.Add(niereninsuffizienz);
            mainPanel.Controls.Add(copd);
            mainPanel.Controls.Add(osas);
            mainPanel.Controls.Add(manifesteHypertonie);
            mainPanel.Controls.Add(schilddruesenHormonsub);
            mainPanel.Controls.Add(leistungssport);
            mainPanel.Controls.Add(tiaSchlaganfall);
            mainPanel.Controls.Add(lungenembolie);

            // btnQuit
            btnQuit.BackColor = Color.SteelBlue;
            btnQuit.Cursor = Cursors.Hand;
            btnQuit.FlatStyle = FlatStyle.Flat;
            btnQuit.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnQuit.ForeColor = Color.Azure;
            btnQuit.Location = new Point(1047, 536);
            btnQuit.Size = new Size(95, 25);
            btnQuit.TabIndex = 19;
            btnQuit.Text = "Abbrechen";
            btnQuit.UseVisualStyleBackColor = false;
            btnQuit.Click += btnQuit_Click;

            // btnAccept
            btnAccept.BackColor = Color.SteelBlue;
            btnAccept.Cursor = Cursors.Hand;
            btnAccept.FlatStyle = FlatStyle.Flat;
            btnAccept.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnAccept.ForeColor = Color.Azure;
            btnAccept.Location = new Point(950, 536);
            btnAccept.Size = new Size(95, 25);
            btnAccept.TabIndex = 18;
            btnAccept.Text = "Akzeptieren";
            btnAccept.UseVisualStyleBackColor = false;
            btnAccept.Click += btnAccept_Click;

            // btnToNo
            btnToNo.BackColor = Color.SteelBlue;
            btnToNo.Cursor = Cursors.Hand;
            btnToNo.FlatStyle = FlatStyle.Flat;
            btnToNo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnToNo.ForeColor = Color.Azure;
            btnToNo.Location = new Point(773, 536);
            btnToNo.Size = new Size(175, 25);
            btnToNo.TabIndex = 17;
            btnToNo.Text = "alle --- auf 'nein' setzen";
            btnToNo.UseVisualStyleBackColor = false;
            btnToNo.Click += btnToNo_Click;

            // lblInsuranceNumber
            lblInsuranceNumber.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            lblInsuranceNumber.ForeColor = Color.SteelBlue;
            lblInsuranceNumber.Location = new Point(-2, 65);
            lblInsuranceNumber.Size = new Size(194, 22);
            lblInsuranceNumber.TabIndex = 38;
            lblInsuranceNumber.Text = "Versichertennummer";
            lblInsuranceNumber.TextAlign = ContentAlignment.MiddleRight;

            // txtInsuranceNumber
            txtInsuranceNumber.Font = new Font("Microsoft Sans Serif", 9F);
            txtInsuranceNumber.Location = new Point(205, 65);
            txtInsuranceNumber.MaxLength = 32;
            txtInsuranceNumber.Name = "txtInsuranceNumber";
            txtInsuranceNumber.Size = new Size(183, 21);
            txtInsuranceNumber.TabIndex = 1;

            // lblTitle
            lblTitle.AutoSize = true;
            lblTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTitle.ForeColor = Color.SteelBlue;
            lblTitle.Location = new Point(52, 15);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new Size(49, 20);
            lblTitle.TabIndex = 34;
            lblTitle.Text = "TEST";

            // mainPanel
            mainPanel.BorderStyle = BorderStyle.Fixed3D;
            mainPanel.Controls.Add(pictureBox1);
            mainPanel.Controls.Add(lblErrorMessage);
            mainPanel.Controls.Add(pbClose);
            mainPanel.Controls.Add(lblTitle);
            mainPanel.Controls.Add(txtInsuranceNumber);
            mainPanel.Controls.Add(lblInsuranceNumber);
            mainPanel.Controls.Add(btnToNo);
            mainPanel.Controls.Add(btnAccept);
            mainPanel.Controls.Add(btnQuit);
            mainPanel.Controls.Add(pxSepTBottom);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(0, 0);
            mainPanel.Name = "panel1";
            mainPanel.Size = new Size(1150, 570);
            mainPanel.TabIndex = 36;
            mainPanel.MouseDown += panel1_MouseDown;

            // pictureBox1
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(5, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(40, 40);
            pictureBox1.TabIndex = 66;
            pictureBox1.TabStop = false;

            // lblErrorMessage
            lblErrorMessage.AutoSize = true;
            lblErrorMessage.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblErrorMessage.ForeColor = Color.Red;
            lblErrorMessage.Location = new Point(4, 541);
            lblErrorMessage.Name = "lblErrorMessage";
            lblErrorMessage.Size = new Size(179, 15);
            lblErrorMessage.TabIndex = 63;
            lblErrorMessage.Text = "Please fill the highlighted fields ";
            lblErrorMessage.Visible = false;

            // pbClose
            pbClose.Cursor = Cursors.Hand;
            pbClose.Image = Resources.blueClose;
            pbClose.Location = new Point(1111, 3);
            pbClose.Name = "pbClose";
            pbClose.Size = new Size(32, 32);
            pbClose.TabIndex = 39;
            pbClose.TabStop = false;
            pbClose.Click += pbClose_Click;

            // pxSepTBottom
            pxSepTBottom.BackgroundImage = (Image)resources.GetObject("pxSepTBottom.BackgroundImage");
            pxSepTBottom.Location = new Point(0, 45);
            pxSepTBottom.Margin = new Padding(2);
            pxSepTBottom.Name = "pxSepTBottom";
            pxSepTBottom.Size = new Size(1150, 13);
            pxSepTBottom.TabIndex = 62;
            pxSepTBottom.TabStop = false;

            // frmAnamneseBowBesV
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(1150, 570);
            Controls.Add(mainPanel);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "frmAnamneseBowBesV";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CASE HISTORY";
            Load += frmCaseHistory_Load;
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)pbClose).EndInit();
            ((ISupportInitialize)pxSepTBottom).EndInit();
            ResumeLayout(false);
        }
    }
}
