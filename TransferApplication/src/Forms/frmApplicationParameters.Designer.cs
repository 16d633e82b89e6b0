namespace TransferApplication.Forms
{
    partial class frmApplicationParameters
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmApplicationParameters));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbDriveLetter = new System.Windows.Forms.ComboBox();
            this.pbActivityLog = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbtnAutoYes = new System.Windows.Forms.RadioButton();
            this.rbtnAutoNo = new System.Windows.Forms.RadioButton();
            this.lblAutoUpdate = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pbEcgDir = new System.Windows.Forms.PictureBox();
            this.pbProxy = new System.Windows.Forms.PictureBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.txtTransferServer = new System.Windows.Forms.TextBox();
            this.lblTransferServer = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtnCleanupYes = new System.Windows.Forms.RadioButton();
            this.rbtnCleanupNo = new System.Windows.Forms.RadioButton();
            this.txtImportDirectory = new System.Windows.Forms.TextBox();
            this.lblImportDirectory = new System.Windows.Forms.Label();
            this.lblErrorMessage = new System.Windows.Forms.Label();
            this.lblDriveLetter = new System.Windows.Forms.Label();
            this.txtEcgDirectory = new System.Windows.Forms.TextBox();
            this.lblECGDirectory = new System.Windows.Forms.Label();
            this.txtCleanUpInterval = new System.Windows.Forms.TextBox();
            this.lblCleanupInterval = new System.Windows.Forms.Label();
            this.lblCleanUp = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtUploadServer = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblUploadServer = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnQuit = new System.Windows.Forms.Button();
            this.pxSepTBottom = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbActivityLog)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEcgDir)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProxy)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxSepTBottom)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cmbDriveLetter);
            this.panel1.Controls.Add(this.pbActivityLog);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.lblAutoUpdate);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pbEcgDir);
            this.panel1.Controls.Add(this.pbProxy);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.txtTransferServer);
            this.panel1.Controls.Add(this.lblTransferServer);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.txtImportDirectory);
            this.panel1.Controls.Add(this.lblImportDirectory);
            this.panel1.Controls.Add(this.lblErrorMessage);
            this.panel1.Controls.Add(this.lblDriveLetter);
            this.panel1.Controls.Add(this.txtEcgDirectory);
            this.panel1.Controls.Add(this.lblECGDirectory);
            this.panel1.Controls.Add(this.txtCleanUpInterval);
            this.panel1.Controls.Add(this.lblCleanupInterval);
            this.panel1.Controls.Add(this.lblCleanUp);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.txtUploadServer);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblUploadServer);
            this.panel1.Controls.Add(this.btnAccept);
            this.panel1.Controls.Add(this.btnQuit);
            this.panel1.Controls.Add(this.pxSepTBottom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(912, 264);
            this.panel1.TabIndex = 41;
            // 
            // cmbDriveLetter
            // 
            this.cmbDriveLetter.FormattingEnabled = true;
            this.cmbDriveLetter.Location = new System.Drawing.Point(208, 192);
            this.cmbDriveLetter.Name = "cmbDriveLetter";
            this.cmbDriveLetter.Size = new System.Drawing.Size(208, 21);
            this.cmbDriveLetter.TabIndex = 120;
            this.cmbDriveLetter.Click += new System.EventHandler(this.cmbDriveLetter_Click);
            // 
            // pbActivityLog
            // 
            this.pbActivityLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbActivityLog.Image = global::TransferApplication.Properties.Resources.Log;
            this.pbActivityLog.Location = new System.Drawing.Point(836, 1);
            this.pbActivityLog.Name = "pbActivityLog";
            this.pbActivityLog.Size = new System.Drawing.Size(32, 32);
            this.pbActivityLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbActivityLog.TabIndex = 119;
            this.pbActivityLog.TabStop = false;
            this.pbActivityLog.Click += new System.EventHandler(this.pbActivityLog_Click);
            this.pbActivityLog.MouseHover += new System.EventHandler(this.pbActivityLog_MouseHover);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbtnAutoYes);
            this.panel2.Controls.Add(this.rbtnAutoNo);
            this.panel2.Location = new System.Drawing.Point(672, 192);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(124, 32);
            this.panel2.TabIndex = 100;
            // 
            // rbtnAutoYes
            // 
            this.rbtnAutoYes.AutoSize = true;
            this.rbtnAutoYes.Location = new System.Drawing.Point(3, 3);
            this.rbtnAutoYes.Name = "rbtnAutoYes";
            this.rbtnAutoYes.Size = new System.Drawing.Size(43, 17);
            this.rbtnAutoYes.TabIndex = 96;
            this.rbtnAutoYes.TabStop = true;
            this.rbtnAutoYes.Text = "Yes";
            this.rbtnAutoYes.UseVisualStyleBackColor = true;
            // 
            // rbtnAutoNo
            // 
            this.rbtnAutoNo.AutoSize = true;
            this.rbtnAutoNo.Location = new System.Drawing.Point(53, 3);
            this.rbtnAutoNo.Name = "rbtnAutoNo";
            this.rbtnAutoNo.Size = new System.Drawing.Size(39, 17);
            this.rbtnAutoNo.TabIndex = 97;
            this.rbtnAutoNo.TabStop = true;
            this.rbtnAutoNo.Text = "No";
            this.rbtnAutoNo.UseVisualStyleBackColor = true;
            // 
            // lblAutoUpdate
            // 
            this.lblAutoUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblAutoUpdate.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblAutoUpdate.Location = new System.Drawing.Point(469, 192);
            this.lblAutoUpdate.Name = "lblAutoUpdate";
            this.lblAutoUpdate.Size = new System.Drawing.Size(197, 22);
            this.lblAutoUpdate.TabIndex = 117;
            this.lblAutoUpdate.Text = "Auto Update";
            this.lblAutoUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(888, 157);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 115;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pbEcgDir
            // 
            this.pbEcgDir.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbEcgDir.Image = ((System.Drawing.Image)(resources.GetObject("pbEcgDir.Image")));
            this.pbEcgDir.Location = new System.Drawing.Point(888, 114);
            this.pbEcgDir.Name = "pbEcgDir";
            this.pbEcgDir.Size = new System.Drawing.Size(16, 16);
            this.pbEcgDir.TabIndex = 114;
            this.pbEcgDir.TabStop = false;
            this.pbEcgDir.Visible = false;
            this.pbEcgDir.Click += new System.EventHandler(this.pbEcgDir_Click);
            // 
            // pbProxy
            // 
            this.pbProxy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbProxy.Image = ((System.Drawing.Image)(resources.GetObject("pbProxy.Image")));
            this.pbProxy.Location = new System.Drawing.Point(872, 1);
            this.pbProxy.Name = "pbProxy";
            this.pbProxy.Size = new System.Drawing.Size(32, 32);
            this.pbProxy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbProxy.TabIndex = 113;
            this.pbProxy.TabStop = false;
            this.pbProxy.Click += new System.EventHandler(this.pbProxy_Click);
            this.pbProxy.MouseHover += new System.EventHandler(this.pbProxy_MouseHover);
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.SteelBlue;
            this.btnReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.ForeColor = System.Drawing.Color.Azure;
            this.btnReset.Location = new System.Drawing.Point(546, 231);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(165, 25);
            this.btnReset.TabIndex = 110;
            this.btnReset.Text = "Reset Database";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // txtTransferServer
            // 
            this.txtTransferServer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtTransferServer.Cursor = System.Windows.Forms.Cursors.No;
            this.txtTransferServer.Enabled = false;
            this.txtTransferServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtTransferServer.Location = new System.Drawing.Point(208, 112);
            this.txtTransferServer.MaxLength = 32;
            this.txtTransferServer.Name = "txtTransferServer";
            this.txtTransferServer.ReadOnly = true;
            this.txtTransferServer.Size = new System.Drawing.Size(210, 21);
            this.txtTransferServer.TabIndex = 107;
            // 
            // lblTransferServer
            // 
            this.lblTransferServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblTransferServer.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblTransferServer.Location = new System.Drawing.Point(14, 111);
            this.lblTransferServer.Name = "lblTransferServer";
            this.lblTransferServer.Size = new System.Drawing.Size(189, 22);
            this.lblTransferServer.TabIndex = 108;
            this.lblTransferServer.Text = "Transfer Server";
            this.lblTransferServer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtnCleanupYes);
            this.panel3.Controls.Add(this.rbtnCleanupNo);
            this.panel3.Location = new System.Drawing.Point(208, 149);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(124, 32);
            this.panel3.TabIndex = 99;
            // 
            // rbtnCleanupYes
            // 
            this.rbtnCleanupYes.AutoSize = true;
            this.rbtnCleanupYes.Location = new System.Drawing.Point(3, 3);
            this.rbtnCleanupYes.Name = "rbtnCleanupYes";
            this.rbtnCleanupYes.Size = new System.Drawing.Size(43, 17);
            this.rbtnCleanupYes.TabIndex = 96;
            this.rbtnCleanupYes.TabStop = true;
            this.rbtnCleanupYes.Text = "Yes";
            this.rbtnCleanupYes.UseVisualStyleBackColor = true;
            // 
            // rbtnCleanupNo
            // 
            this.rbtnCleanupNo.AutoSize = true;
            this.rbtnCleanupNo.Location = new System.Drawing.Point(53, 4);
            this.rbtnCleanupNo.Name = "rbtnCleanupNo";
            this.rbtnCleanupNo.Size = new System.Drawing.Size(39, 17);
            this.rbtnCleanupNo.TabIndex = 97;
            this.rbtnCleanupNo.TabStop = true;
            this.rbtnCleanupNo.Text = "No";
            this.rbtnCleanupNo.UseVisualStyleBackColor = true;
            // 
            // txtImportDirectory
            // 
            this.txtImportDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtImportDirectory.Location = new System.Drawing.Point(672, 152);
            this.txtImportDirectory.MaxLength = 256;
            this.txtImportDirectory.Name = "txtImportDirectory";
            this.txtImportDirectory.Size = new System.Drawing.Size(210, 21);
            this.txtImportDirectory.TabIndex = 102;
            // 
            // lblImportDirectory
            // 
            this.lblImportDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblImportDirectory.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblImportDirectory.Location = new System.Drawing.Point(451, 149);
            this.lblImportDirectory.Name = "lblImportDirectory";
            this.lblImportDirectory.Size = new System.Drawing.Size(215, 22);
            this.lblImportDirectory.TabIndex = 103;
            this.lblImportDirectory.Text = "Import Directory";
            this.lblImportDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblErrorMessage
            // 
            this.lblErrorMessage.AutoSize = true;
            this.lblErrorMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMessage.Location = new System.Drawing.Point(10, 236);
            this.lblErrorMessage.Name = "lblErrorMessage";
            this.lblErrorMessage.Size = new System.Drawing.Size(179, 15);
            this.lblErrorMessage.TabIndex = 92;
            this.lblErrorMessage.Text = "Please fill the highlighted fields ";
            this.lblErrorMessage.Visible = false;
            // 
            // lblDriveLetter
            // 
            this.lblDriveLetter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblDriveLetter.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblDriveLetter.Location = new System.Drawing.Point(8, 192);
            this.lblDriveLetter.Name = "lblDriveLetter";
            this.lblDriveLetter.Size = new System.Drawing.Size(195, 22);
            this.lblDriveLetter.TabIndex = 101;
            this.lblDriveLetter.Text = "Drive Letter";
            this.lblDriveLetter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtEcgDirectory
            // 
            this.txtEcgDirectory.Enabled = false;
            this.txtEcgDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtEcgDirectory.Location = new System.Drawing.Point(672, 109);
            this.txtEcgDirectory.MaxLength = 256;
            this.txtEcgDirectory.Name = "txtEcgDirectory";
            this.txtEcgDirectory.Size = new System.Drawing.Size(210, 21);
            this.txtEcgDirectory.TabIndex = 98;
            // 
            // lblECGDirectory
            // 
            this.lblECGDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblECGDirectory.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblECGDirectory.Location = new System.Drawing.Point(448, 108);
            this.lblECGDirectory.Name = "lblECGDirectory";
            this.lblECGDirectory.Size = new System.Drawing.Size(222, 22);
            this.lblECGDirectory.TabIndex = 99;
            this.lblECGDirectory.Text = "ECG Directory";
            this.lblECGDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCleanUpInterval
            // 
            this.txtCleanUpInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtCleanUpInterval.Location = new System.Drawing.Point(672, 65);
            this.txtCleanUpInterval.MaxLength = 3;
            this.txtCleanUpInterval.Name = "txtCleanUpInterval";
            this.txtCleanUpInterval.Size = new System.Drawing.Size(210, 21);
            this.txtCleanUpInterval.TabIndex = 77;
            this.txtCleanUpInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCleanUpInterval_KeyPress);
            // 
            // lblCleanupInterval
            // 
            this.lblCleanupInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblCleanupInterval.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblCleanupInterval.Location = new System.Drawing.Point(445, 64);
            this.lblCleanupInterval.Name = "lblCleanupInterval";
            this.lblCleanupInterval.Size = new System.Drawing.Size(221, 22);
            this.lblCleanupInterval.TabIndex = 78;
            this.lblCleanupInterval.Text = "Cleanup Interval (day(s))";
            this.lblCleanupInterval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCleanUp
            // 
            this.lblCleanUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblCleanUp.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblCleanUp.Location = new System.Drawing.Point(6, 149);
            this.lblCleanUp.Name = "lblCleanUp";
            this.lblCleanUp.Size = new System.Drawing.Size(197, 22);
            this.lblCleanUp.TabIndex = 70;
            this.lblCleanUp.Text = "Reset CF card";
            this.lblCleanUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblTitle.Location = new System.Drawing.Point(51, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(173, 20);
            this.lblTitle.TabIndex = 34;
            this.lblTitle.Text = "Application Parameters";
            // 
            // txtUploadServer
            // 
            this.txtUploadServer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUploadServer.Cursor = System.Windows.Forms.Cursors.No;
            this.txtUploadServer.Enabled = false;
            this.txtUploadServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.txtUploadServer.Location = new System.Drawing.Point(208, 66);
            this.txtUploadServer.MaxLength = 32;
            this.txtUploadServer.Name = "txtUploadServer";
            this.txtUploadServer.Size = new System.Drawing.Size(210, 21);
            this.txtUploadServer.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(5, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 35;
            this.pictureBox1.TabStop = false;
            // 
            // lblUploadServer
            // 
            this.lblUploadServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lblUploadServer.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblUploadServer.Location = new System.Drawing.Point(13, 65);
            this.lblUploadServer.Name = "lblUploadServer";
            this.lblUploadServer.Size = new System.Drawing.Size(189, 22);
            this.lblUploadServer.TabIndex = 38;
            this.lblUploadServer.Text = "Upload Server";
            this.lblUploadServer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnAccept
            // 
            this.btnAccept.BackColor = System.Drawing.Color.SteelBlue;
            this.btnAccept.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.ForeColor = System.Drawing.Color.Azure;
            this.btnAccept.Location = new System.Drawing.Point(719, 231);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(91, 25);
            this.btnAccept.TabIndex = 18;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnQuit
            // 
            this.btnQuit.BackColor = System.Drawing.Color.SteelBlue;
            this.btnQuit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQuit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQuit.ForeColor = System.Drawing.Color.Azure;
            this.btnQuit.Location = new System.Drawing.Point(817, 231);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(88, 25);
            this.btnQuit.TabIndex = 19;
            this.btnQuit.Text = "Quit";
            this.btnQuit.UseVisualStyleBackColor = false;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // pxSepTBottom
            // 
            this.pxSepTBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pxSepTBottom.BackgroundImage")));
            this.pxSepTBottom.Location = new System.Drawing.Point(0, 45);
            this.pxSepTBottom.Margin = new System.Windows.Forms.Padding(2);
            this.pxSepTBottom.Name = "pxSepTBottom";
            this.pxSepTBottom.Size = new System.Drawing.Size(906, 13);
            this.pxSepTBottom.TabIndex = 62;
            this.pxSepTBottom.TabStop = false;
            // 
            // frmApplicationParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(912, 264);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmApplicationParameters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmApplicationParameters";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmApplicationParameters_FormClosed);
            this.Load += new System.EventHandler(this.frmApplicationParameters_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbActivityLog)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEcgDir)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProxy)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxSepTBottom)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtUploadServer;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblUploadServer;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.PictureBox pxSepTBottom;
        private System.Windows.Forms.Label lblCleanUp;
        private System.Windows.Forms.TextBox txtCleanUpInterval;
        private System.Windows.Forms.Label lblCleanupInterval;
        private System.Windows.Forms.RadioButton rbtnCleanupNo;
        private System.Windows.Forms.RadioButton rbtnCleanupYes;
        private System.Windows.Forms.Label lblErrorMessage;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtImportDirectory;
        private System.Windows.Forms.Label lblImportDirectory;
        private System.Windows.Forms.Label lblDriveLetter;
        private System.Windows.Forms.TextBox txtEcgDirectory;
        private System.Windows.Forms.Label lblECGDirectory;
        private System.Windows.Forms.TextBox txtTransferServer;
        private System.Windows.Forms.Label lblTransferServer;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.PictureBox pbProxy;
        private System.Windows.Forms.PictureBox pbEcgDir;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblAutoUpdate;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbtnAutoYes;
        private System.Windows.Forms.RadioButton rbtnAutoNo;
        private System.Windows.Forms.PictureBox pbActivityLog;
        private System.Windows.Forms.ComboBox cmbDriveLetter;
    }
}
