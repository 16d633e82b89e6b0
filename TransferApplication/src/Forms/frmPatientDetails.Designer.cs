namespace TransferApplication.Forms
{
    partial class frmPatientDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this.pbCheckInternetConnection = new System.Windows.Forms.PictureBox();
            this.pbApplicationParameters = new System.Windows.Forms.PictureBox();
            this.pbLogout = new System.Windows.Forms.PictureBox();
            this.pbMinimize = new System.Windows.Forms.PictureBox();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblIdNumber = new System.Windows.Forms.Label();
            this.txtIdNumber = new System.Windows.Forms.TextBox();
            this.lblDob = new System.Windows.Forms.Label();
            this.mtxtDob = new System.Windows.Forms.MaskedTextBox();
            this.pbDobError = new System.Windows.Forms.PictureBox();
            this.lblSex = new System.Windows.Forms.Label();
            this.pnlSex = new System.Windows.Forms.Panel();
            this.rbtnMale = new System.Windows.Forms.RadioButton();
            this.rbtnFeMale = new System.Windows.Forms.RadioButton();
            this.lblRecordingFrom = new System.Windows.Forms.Label();
            this.dtRecordingFrom = new System.Windows.Forms.DateTimePicker();
            this.lblRecordingTime = new System.Windows.Forms.Label();
            this.cmbHour = new System.Windows.Forms.ComboBox();
            this.cmbMinutes = new System.Windows.Forms.ComboBox();
            this.lblProtocolName = new System.Windows.Forms.Label();
            this.cmbProtocolName = new System.Windows.Forms.ComboBox();
            this.lblSpecialInstructions = new System.Windows.Forms.Label();
            this.cmbSpecialInstructions = new System.Windows.Forms.ComboBox();
            this.lblInsuranceContract = new System.Windows.Forms.Label();
            this.btnMedicalHistory = new System.Windows.Forms.Button();
            this.pbAnamneseError = new System.Windows.Forms.PictureBox();
            this.lblComments = new System.Windows.Forms.Label();
            this.richtxtComments = new System.Windows.Forms.RichTextBox();
            this.lblErrorMessage = new System.Windows.Forms.Label();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveSend = new System.Windows.Forms.Button();
            this.pbResetHolter = new System.Windows.Forms.PictureBox();
            this.cmbGridViewFilter = new System.Windows.Forms.ComboBox();
            this.dgvFileList = new System.Windows.Forms.DataGridView();
            this.btnSendFiles = new System.Windows.Forms.Button();
            this.btnResend = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.m_oWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCheckInternetConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbApplicationParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMinimize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDobError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAnamneseError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbResetHolter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.SteelBlue;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(900, 40);
            this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseDown);
            // 
            // lblTitle
            // 
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(500, 20);
            // 
            // pbInfo
            // 
            this.pbInfo.Image = global::TransferApplication.Properties.Resources.info;
            this.pbInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbInfo.Location = new System.Drawing.Point(712, 8);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Size = new System.Drawing.Size(24, 24);
            this.pbInfo.MouseEnter += new System.EventHandler(this.pbInfo_MouseEnter);
            // 
            // pbCheckInternetConnection
            // 
            this.pbCheckInternetConnection.Image = global::TransferApplication.Properties.Resources.connection;
            this.pbCheckInternetConnection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCheckInternetConnection.Location = new System.Drawing.Point(742, 8);
            this.pbCheckInternetConnection.Name = "pbCheckInternetConnection";
            this.pbCheckInternetConnection.Size = new System.Drawing.Size(24, 24);
            this.pbCheckInternetConnection.Click += new System.EventHandler(this.pbCheckInternetConnection_Click);
            this.pbCheckInternetConnection.MouseEnter += new System.EventHandler(this.pbCheckInternetConnection_MouseEnter);
            // 
            // pbApplicationParameters
            // 
            this.pbApplicationParameters.Image = global::TransferApplication.Properties.Resources.settings;
            this.pbApplicationParameters.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbApplicationParameters.Location = new System.Drawing.Point(772, 8);
            this.pbApplicationParameters.Name = "pbApplicationParameters";
            this.pbApplicationParameters.Size = new System.Drawing.Size(24, 24);
            this.pbApplicationParameters.Click += new System.EventHandler(this.pbApplicationParameters_Click);
            this.pbApplicationParameters.MouseEnter += new System.EventHandler(this.pbApplicationParameters_MouseEnter);
            // 
            // pbLogout
            // 
            this.pbLogout.Image = global::TransferApplication.Properties.Resources.logout;
            this.pbLogout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbLogout.Location = new System.Drawing.Point(802, 8);
            this.pbLogout.Name = "pbLogout";
            this.pbLogout.Size = new System.Drawing.Size(24, 24);
            this.pbLogout.Click += new System.EventHandler(this.pbLogout_Click);
            this.pbLogout.MouseEnter += new System.EventHandler(this.pbLogout_MouseEnter);
            // 
            // pbMinimize
            // 
            this.pbMinimize.Image = global::TransferApplication.Properties.Resources.minimize;
            this.pbMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMinimize.Location = new System.Drawing.Point(832, 8);
            this.pbMinimize.Name = "pbMinimize";
            this.pbMinimize.Size = new System.Drawing.Size(24, 24);
            this.pbMinimize.Click += new System.EventHandler(this.pbMinimize_Click);
            this.pbMinimize.MouseEnter += new System.EventHandler(this.pbMinimize_MouseEnter);
            // 
            // pbClose
            // 
            this.pbClose.Image = global::TransferApplication.Properties.Resources.blueClose;
            this.pbClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbClose.Location = new System.Drawing.Point(862, 8);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(24, 24);
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            this.pbClose.MouseEnter += new System.EventHandler(this.pbClose_MouseEnter);
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(20, 58);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(150, 20);
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(180, 56);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(220, 24);
            // 
            // lblLastName
            // 
            this.lblLastName.Location = new System.Drawing.Point(20, 92);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(150, 20);
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(180, 90);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(220, 24);
            // 
            // lblIdNumber
            // 
            this.lblIdNumber.Location = new System.Drawing.Point(20, 126);
            this.lblIdNumber.Name = "lblIdNumber";
            this.lblIdNumber.Size = new System.Drawing.Size(150, 20);
            // 
            // txtIdNumber
            // 
            this.txtIdNumber.Location = new System.Drawing.Point(180, 124);
            this.txtIdNumber.Name = "txtIdNumber";
            this.txtIdNumber.Size = new System.Drawing.Size(220, 24);
            // 
            // lblDob
            // 
            this.lblDob.Location = new System.Drawing.Point(20, 160);
            this.lblDob.Name = "lblDob";
            this.lblDob.Size = new System.Drawing.Size(150, 20);
            // 
            // mtxtDob
            // 
            this.mtxtDob.Location = new System.Drawing.Point(180, 158);
            this.mtxtDob.Name = "mtxtDob";
            this.mtxtDob.Size = new System.Drawing.Size(120, 24);
            this.mtxtDob.Click += new System.EventHandler(this.mtxtDob_Click);
            this.mtxtDob.Validating += new System.ComponentModel.CancelEventHandler(this.mtxtDob_Validating);
            // 
            // pbDobError
            // 
            this.pbDobError.Image = global::TransferApplication.Properties.Resources.error;
            this.pbDobError.Visible = false;
            this.pbDobError.Location = new System.Drawing.Point(306, 158);
            this.pbDobError.Name = "pbDobError";
            this.pbDobError.Size = new System.Drawing.Size(24, 24);
            this.pbDobError.MouseEnter += new System.EventHandler(this.pbDobError_MouseEnter);
            // 
            // lblSex
            // 
            this.lblSex.Location = new System.Drawing.Point(20, 194);
            this.lblSex.Name = "lblSex";
            this.lblSex.Size = new System.Drawing.Size(150, 20);
            // 
            // pnlSex
            // 
            this.pnlSex.Location = new System.Drawing.Point(180, 192);
            this.pnlSex.Name = "pnlSex";
            this.pnlSex.Size = new System.Drawing.Size(220, 26);
            // 
            // rbtnMale
            // 
            this.rbtnMale.Location = new System.Drawing.Point(0, 0);
            this.rbtnMale.Name = "rbtnMale";
            this.rbtnMale.Size = new System.Drawing.Size(100, 24);
            // 
            // rbtnFeMale
            // 
            this.rbtnFeMale.Location = new System.Drawing.Point(110, 0);
            this.rbtnFeMale.Name = "rbtnFeMale";
            this.rbtnFeMale.Size = new System.Drawing.Size(100, 24);
            // 
            // lblRecordingFrom
            // 
            this.lblRecordingFrom.Location = new System.Drawing.Point(20, 228);
            this.lblRecordingFrom.Name = "lblRecordingFrom";
            this.lblRecordingFrom.Size = new System.Drawing.Size(150, 20);
            // 
            // dtRecordingFrom
            // 
            this.dtRecordingFrom.Location = new System.Drawing.Point(180, 226);
            this.dtRecordingFrom.Name = "dtRecordingFrom";
            this.dtRecordingFrom.Size = new System.Drawing.Size(220, 24);
            this.dtRecordingFrom.ValueChanged += new System.EventHandler(this.dtRecordingFrom_ValueChanged);
            // 
            // lblRecordingTime
            // 
            this.lblRecordingTime.Location = new System.Drawing.Point(20, 262);
            this.lblRecordingTime.Name = "lblRecordingTime";
            this.lblRecordingTime.Size = new System.Drawing.Size(150, 20);
            // 
            // cmbHour
            // 
            this.cmbHour.Location = new System.Drawing.Point(180, 260);
            this.cmbHour.Name = "cmbHour";
            this.cmbHour.Size = new System.Drawing.Size(60, 24);
            this.cmbHour.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbHour_KeyPress);
            // 
            // cmbMinutes
            // 
            this.cmbMinutes.Location = new System.Drawing.Point(250, 260);
            this.cmbMinutes.Name = "cmbMinutes";
            this.cmbMinutes.Size = new System.Drawing.Size(60, 24);
            this.cmbMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbMinutes_KeyPress);
            // 
            // lblProtocolName
            // 
            this.lblProtocolName.Location = new System.Drawing.Point(20, 296);
            this.lblProtocolName.Name = "lblProtocolName";
            this.lblProtocolName.Size = new System.Drawing.Size(150, 20);
            // 
            // cmbProtocolName
            // 
            this.cmbProtocolName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocolName.Location = new System.Drawing.Point(180, 294);
            this.cmbProtocolName.Name = "cmbProtocolName";
            this.cmbProtocolName.Size = new System.Drawing.Size(220, 24);
            this.cmbProtocolName.SelectedIndexChanged += new System.EventHandler(this.cmbProtocolName_SelectedIndexChanged);
            this.cmbProtocolName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbProtocolName_KeyPress);
            // 
            // lblSpecialInstructions
            // 
            this.lblSpecialInstructions.Location = new System.Drawing.Point(20, 330);
            this.lblSpecialInstructions.Name = "lblSpecialInstructions";
            this.lblSpecialInstructions.Size = new System.Drawing.Size(150, 20);
            // 
            // cmbSpecialInstructions
            // 
            this.cmbSpecialInstructions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpecialInstructions.Location = new System.Drawing.Point(180, 328);
            this.cmbSpecialInstructions.Name = "cmbSpecialInstructions";
            this.cmbSpecialInstructions.Size = new System.Drawing.Size(220, 24);
            this.cmbSpecialInstructions.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbSpecialInstructions_KeyPress);
            // 
            // lblInsuranceContract
            // 
            this.lblInsuranceContract.Visible = false;
            this.lblInsuranceContract.Location = new System.Drawing.Point(20, 364);
            this.lblInsuranceContract.Name = "lblInsuranceContract";
            this.lblInsuranceContract.Size = new System.Drawing.Size(150, 20);
            // 
            // btnMedicalHistory
            // 
            this.btnMedicalHistory.Visible = false;
            this.btnMedicalHistory.Location = new System.Drawing.Point(180, 362);
            this.btnMedicalHistory.Name = "btnMedicalHistory";
            this.btnMedicalHistory.Size = new System.Drawing.Size(180, 26);
            this.btnMedicalHistory.Click += new System.EventHandler(this.btnMedicalHistory_Click);
            // 
            // pbAnamneseError
            // 
            this.pbAnamneseError.Image = global::TransferApplication.Properties.Resources.error;
            this.pbAnamneseError.Visible = false;
            this.pbAnamneseError.Location = new System.Drawing.Point(366, 362);
            this.pbAnamneseError.Name = "pbAnamneseError";
            this.pbAnamneseError.Size = new System.Drawing.Size(24, 24);
            this.pbAnamneseError.MouseEnter += new System.EventHandler(this.pbAnamneseError_MouseEnter);
            // 
            // lblComments
            // 
            this.lblComments.Location = new System.Drawing.Point(20, 398);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(150, 20);
            // 
            // richtxtComments
            // 
            this.richtxtComments.MaxLength = 250;
            this.richtxtComments.Location = new System.Drawing.Point(180, 396);
            this.richtxtComments.Name = "richtxtComments";
            this.richtxtComments.Size = new System.Drawing.Size(220, 60);
            this.richtxtComments.Leave += new System.EventHandler(this.richtxtComments_Leave);
            this.richtxtComments.Enter += new System.EventHandler(this.richtxtComments_Enter);
            this.richtxtComments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richtxtComments_KeyDown);
            // 
            // lblErrorMessage
            // 
            this.lblErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMessage.Location = new System.Drawing.Point(20, 466);
            this.lblErrorMessage.Name = "lblErrorMessage";
            this.lblErrorMessage.Size = new System.Drawing.Size(380, 40);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(20, 510);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(120, 30);
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(150, 510);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(120, 30);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnSave.MouseEnter += new System.EventHandler(this.btnSave_MouseEnter);
            // 
            // btnSaveSend
            // 
            this.btnSaveSend.Location = new System.Drawing.Point(280, 510);
            this.btnSaveSend.Name = "btnSaveSend";
            this.btnSaveSend.Size = new System.Drawing.Size(120, 30);
            this.btnSaveSend.Click += new System.EventHandler(this.btnSaveSend_Click);
            this.btnSaveSend.MouseEnter += new System.EventHandler(this.btnSaveSend_MouseEnter);
            // 
            // pbResetHolter
            // 
            this.pbResetHolter.Image = global::TransferApplication.Properties.Resources.reset;
            this.pbResetHolter.Location = new System.Drawing.Point(410, 510);
            this.pbResetHolter.Name = "pbResetHolter";
            this.pbResetHolter.Size = new System.Drawing.Size(24, 24);
            this.pbResetHolter.Click += new System.EventHandler(this.pbResetHolter_Click);
            this.pbResetHolter.MouseEnter += new System.EventHandler(this.pbResetHolter_MouseEnter);
            // 
            // cmbGridViewFilter
            // 
            this.cmbGridViewFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGridViewFilter.Location = new System.Drawing.Point(450, 56);
            this.cmbGridViewFilter.Name = "cmbGridViewFilter";
            this.cmbGridViewFilter.Size = new System.Drawing.Size(430, 24);
            this.cmbGridViewFilter.SelectedIndexChanged += new System.EventHandler(this.cmbGridViewFilter_SelectedIndexChanged);
            // 
            // dgvFileList
            // 
            this.dgvFileList.AllowUserToAddRows = false;
            this.dgvFileList.AllowUserToDeleteRows = false;
            this.dgvFileList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFileList.MultiSelect = true;
            this.dgvFileList.ReadOnly = true;
            this.dgvFileList.RowHeadersVisible = true;
            this.dgvFileList.Location = new System.Drawing.Point(450, 90);
            this.dgvFileList.Name = "dgvFileList";
            this.dgvFileList.Size = new System.Drawing.Size(430, 420);
            this.dgvFileList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFileList_CellClick);
            // 
            // btnSendFiles
            // 
            this.btnSendFiles.Location = new System.Drawing.Point(450, 510);
            this.btnSendFiles.Name = "btnSendFiles";
            this.btnSendFiles.Size = new System.Drawing.Size(135, 30);
            this.btnSendFiles.Click += new System.EventHandler(this.btnSendFiles_Click);
            this.btnSendFiles.MouseEnter += new System.EventHandler(this.btnSendFiles_MouseEnter);
            // 
            // btnResend
            // 
            this.btnResend.Location = new System.Drawing.Point(595, 510);
            this.btnResend.Name = "btnResend";
            this.btnResend.Size = new System.Drawing.Size(135, 30);
            this.btnResend.Click += new System.EventHandler(this.btnResend_Click);
            this.btnResend.MouseEnter += new System.EventHandler(this.btnResend_MouseEnter);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(740, 510);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(135, 30);
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnRemove.MouseEnter += new System.EventHandler(this.btnRemove_MouseEnter);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.pbInfo);
            this.pnlHeader.Controls.Add(this.pbCheckInternetConnection);
            this.pnlHeader.Controls.Add(this.pbApplicationParameters);
            this.pnlHeader.Controls.Add(this.pbLogout);
            this.pnlHeader.Controls.Add(this.pbMinimize);
            this.pnlHeader.Controls.Add(this.pbClose);
            this.pnlSex.Controls.Add(this.rbtnMale);
            this.pnlSex.Controls.Add(this.rbtnFeMale);
            // 
            // m_oWorker
            // 
            this.m_oWorker.WorkerReportsProgress = true;
            this.m_oWorker.WorkerSupportsCancellation = true;
            this.m_oWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.m_oWorker_DoWork);
            this.m_oWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.m_oWorker_ProgressChanged);
            this.m_oWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.m_oWorker_RunWorkerCompleted);
            // 
            // frmPatientDetails
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.lblFirstName);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.lblIdNumber);
            this.Controls.Add(this.txtIdNumber);
            this.Controls.Add(this.lblDob);
            this.Controls.Add(this.mtxtDob);
            this.Controls.Add(this.pbDobError);
            this.Controls.Add(this.lblSex);
            this.Controls.Add(this.pnlSex);
            this.Controls.Add(this.lblRecordingFrom);
            this.Controls.Add(this.dtRecordingFrom);
            this.Controls.Add(this.lblRecordingTime);
            this.Controls.Add(this.cmbHour);
            this.Controls.Add(this.cmbMinutes);
            this.Controls.Add(this.lblProtocolName);
            this.Controls.Add(this.cmbProtocolName);
            this.Controls.Add(this.lblSpecialInstructions);
            this.Controls.Add(this.cmbSpecialInstructions);
            this.Controls.Add(this.lblInsuranceContract);
            this.Controls.Add(this.btnMedicalHistory);
            this.Controls.Add(this.pbAnamneseError);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.richtxtComments);
            this.Controls.Add(this.lblErrorMessage);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSaveSend);
            this.Controls.Add(this.pbResetHolter);
            this.Controls.Add(this.cmbGridViewFilter);
            this.Controls.Add(this.dgvFileList);
            this.Controls.Add(this.btnSendFiles);
            this.Controls.Add(this.btnResend);
            this.Controls.Add(this.btnRemove);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmPatientDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmPatientDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCheckInternetConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbApplicationParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMinimize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDobError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAnamneseError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbResetHolter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pbInfo;
        private System.Windows.Forms.PictureBox pbCheckInternetConnection;
        private System.Windows.Forms.PictureBox pbApplicationParameters;
        private System.Windows.Forms.PictureBox pbLogout;
        private System.Windows.Forms.PictureBox pbMinimize;
        private System.Windows.Forms.PictureBox pbClose;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblIdNumber;
        private System.Windows.Forms.TextBox txtIdNumber;
        private System.Windows.Forms.Label lblDob;
        private System.Windows.Forms.MaskedTextBox mtxtDob;
        private System.Windows.Forms.PictureBox pbDobError;
        private System.Windows.Forms.Label lblSex;
        private System.Windows.Forms.Panel pnlSex;
        private System.Windows.Forms.RadioButton rbtnMale;
        private System.Windows.Forms.RadioButton rbtnFeMale;
        private System.Windows.Forms.Label lblRecordingFrom;
        private System.Windows.Forms.DateTimePicker dtRecordingFrom;
        private System.Windows.Forms.Label lblRecordingTime;
        private System.Windows.Forms.ComboBox cmbHour;
        private System.Windows.Forms.ComboBox cmbMinutes;
        private System.Windows.Forms.Label lblProtocolName;
        private System.Windows.Forms.ComboBox cmbProtocolName;
        private System.Windows.Forms.Label lblSpecialInstructions;
        private System.Windows.Forms.ComboBox cmbSpecialInstructions;
        private System.Windows.Forms.Label lblInsuranceContract;
        private System.Windows.Forms.Button btnMedicalHistory;
        private System.Windows.Forms.PictureBox pbAnamneseError;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.RichTextBox richtxtComments;
        private System.Windows.Forms.Label lblErrorMessage;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveSend;
        private System.Windows.Forms.PictureBox pbResetHolter;
        private System.Windows.Forms.ComboBox cmbGridViewFilter;
        private System.Windows.Forms.DataGridView dgvFileList;
        private System.Windows.Forms.Button btnSendFiles;
        private System.Windows.Forms.Button btnResend;
        private System.Windows.Forms.Button btnRemove;
        private System.ComponentModel.BackgroundWorker m_oWorker;
    }
}
