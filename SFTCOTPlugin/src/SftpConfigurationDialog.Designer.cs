namespace SFTCOTPlugin
{
    partial class SftpConfigurationDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tbServerUrl = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dlMethod = new System.Windows.Forms.ComboBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPassphrase = new System.Windows.Forms.Label();
            this.llKeyFile = new System.Windows.Forms.LinkLabel();
            this.lblKeyFile = new System.Windows.Forms.Label();
            this.openKeyFile = new System.Windows.Forms.OpenFileDialog();
            this.tbServerFingerprint = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnVerifyFingerprint = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flpnlServerAuthSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlUsername = new System.Windows.Forms.Panel();
            this.pnlKeyFile = new System.Windows.Forms.Panel();
            this.pnlPassword = new System.Windows.Forms.Panel();
            this.lblPassword = new System.Windows.Forms.Label();
            this.pnlServerFingerprint = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.flpnlOutputSettings = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSelectDirectory = new System.Windows.Forms.Button();
            this.tbOutputDirectory = new System.Windows.Forms.TextBox();
            this.pnlOutputCreate = new System.Windows.Forms.Panel();
            this.cbCreateIfDoesntExist = new System.Windows.Forms.CheckBox();
            this.pnlCustomFileFormat = new System.Windows.Forms.Panel();
            this.tbCustomFileNameFormat = new System.Windows.Forms.TextBox();
            this.pnlFileNameExample = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.tbExampleFileName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.flpnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnHelp1 = new System.Windows.Forms.Button();
            this.flpnlServerAuthGroup = new System.Windows.Forms.FlowLayoutPanel();
            this.flpnlMainWindow = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.flpnlServerAuthSettings.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlUsername.SuspendLayout();
            this.pnlKeyFile.SuspendLayout();
            this.pnlPassword.SuspendLayout();
            this.pnlServerFingerprint.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.flpnlOutputSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlOutputCreate.SuspendLayout();
            this.pnlCustomFileFormat.SuspendLayout();
            this.pnlFileNameExample.SuspendLayout();
            this.flpnlButtons.SuspendLayout();
            this.flpnlServerAuthGroup.SuspendLayout();
            this.flpnlMainWindow.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbServerUrl
            // 
            this.tbServerUrl.Location = new System.Drawing.Point(149, 5);
            this.tbServerUrl.Name = "tbServerUrl";
            this.tbServerUrl.Size = new System.Drawing.Size(360, 23);
            this.tbServerUrl.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Server Hostname / IP:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dlMethod
            // 
            this.dlMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dlMethod.FormattingEnabled = true;
            this.dlMethod.Location = new System.Drawing.Point(149, 3);
            this.dlMethod.Name = "dlMethod";
            this.dlMethod.Size = new System.Drawing.Size(360, 24);
            this.dlMethod.TabIndex = 1;
            this.dlMethod.SelectedIndexChanged += new System.EventHandler(this.dlMethod_SelectedIndexChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(149, 4);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(360, 23);
            this.tbPassword.TabIndex = 6;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(149, 3);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(360, 23);
            this.tbUsername.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(72, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Username:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPassphrase
            // 
            this.lblPassphrase.AutoSize = true;
            this.lblPassphrase.Location = new System.Drawing.Point(41, 7);
            this.lblPassphrase.Name = "lblPassphrase";
            this.lblPassphrase.Size = new System.Drawing.Size(102, 16);
            this.lblPassphrase.TabIndex = 5;
            this.lblPassphrase.Text = "Key Passphrase:";
            this.lblPassphrase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // llKeyFile
            // 
            this.llKeyFile.AutoEllipsis = true;
            this.llKeyFile.Enabled = false;
            this.llKeyFile.Location = new System.Drawing.Point(149, 7);
            this.llKeyFile.MaximumSize = new System.Drawing.Size(355, 16);
            this.llKeyFile.Name = "llKeyFile";
            this.llKeyFile.Size = new System.Drawing.Size(355, 16);
            this.llKeyFile.TabIndex = 8;
            this.llKeyFile.TabStop = true;
            this.llKeyFile.Text = "<Select a key file>";
            this.llKeyFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.keyFile_LinkClicked);
            // 
            // lblKeyFile
            // 
            this.lblKeyFile.AutoSize = true;
            this.lblKeyFile.Location = new System.Drawing.Point(86, 7);
            this.lblKeyFile.Name = "lblKeyFile";
            this.lblKeyFile.Size = new System.Drawing.Size(57, 16);
            this.lblKeyFile.TabIndex = 7;
            this.lblKeyFile.Text = "Key File:";
            this.lblKeyFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // openKeyFile
            // 
            this.openKeyFile.Filter = "PEM Files|*.pem|PFX Files|*.pfx|P12 Files|*.p12|PVK Files|*.pvk";
            // 
            // tbServerFingerprint
            // 
            this.tbServerFingerprint.Location = new System.Drawing.Point(149, 4);
            this.tbServerFingerprint.Name = "tbServerFingerprint";
            this.tbServerFingerprint.Size = new System.Drawing.Size(302, 23);
            this.tbServerFingerprint.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(117, 16);
            this.label5.TabIndex = 11;
            this.label5.Text = "Server Fingerprint:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(140, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "Authentication Method:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(341, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 20;
            this.btnSave.Text = "OK";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnVerifyFingerprint
            // 
            this.btnVerifyFingerprint.Location = new System.Drawing.Point(458, 1);
            this.btnVerifyFingerprint.Name = "btnVerifyFingerprint";
            this.btnVerifyFingerprint.Size = new System.Drawing.Size(51, 29);
            this.btnVerifyFingerprint.TabIndex = 13;
            this.btnVerifyFingerprint.Text = "Verify";
            this.btnVerifyFingerprint.UseVisualStyleBackColor = true;
            this.btnVerifyFingerprint.Click += new System.EventHandler(this.btnVerifyFingerprint_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.flpnlServerAuthSettings);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(518, 214);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server / Authentication Settings";
            // 
            // flpnlServerAuthSettings
            // 
            this.flpnlServerAuthSettings.AutoSize = true;
            this.flpnlServerAuthSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpnlServerAuthSettings.Controls.Add(this.panel3);
            this.flpnlServerAuthSettings.Controls.Add(this.panel2);
            this.flpnlServerAuthSettings.Controls.Add(this.pnlUsername);
            this.flpnlServerAuthSettings.Controls.Add(this.pnlKeyFile);
            this.flpnlServerAuthSettings.Controls.Add(this.pnlPassword);
            this.flpnlServerAuthSettings.Controls.Add(this.pnlServerFingerprint);
            this.flpnlServerAuthSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpnlServerAuthSettings.Location = new System.Drawing.Point(3, 19);
            this.flpnlServerAuthSettings.Name = "flpnlServerAuthSettings";
            this.flpnlServerAuthSettings.Padding = new System.Windows.Forms.Padding(0, 6, 0, 6);
            this.flpnlServerAuthSettings.Size = new System.Drawing.Size(512, 192);
            this.flpnlServerAuthSettings.TabIndex = 23;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.tbServerUrl);
            this.panel3.Location = new System.Drawing.Point(0, 6);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(512, 30);
            this.panel3.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.dlMethod);
            this.panel2.Location = new System.Drawing.Point(0, 36);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(512, 30);
            this.panel2.TabIndex = 0;
            // 
            // pnlUsername
            // 
            this.pnlUsername.Controls.Add(this.label2);
            this.pnlUsername.Controls.Add(this.tbUsername);
            this.pnlUsername.Location = new System.Drawing.Point(0, 66);
            this.pnlUsername.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUsername.Name = "pnlUsername";
            this.pnlUsername.Size = new System.Drawing.Size(512, 30);
            this.pnlUsername.TabIndex = 4;
            // 
            // pnlKeyFile
            // 
            this.pnlKeyFile.Controls.Add(this.lblKeyFile);
            this.pnlKeyFile.Controls.Add(this.llKeyFile);
            this.pnlKeyFile.Location = new System.Drawing.Point(0, 96);
            this.pnlKeyFile.Margin = new System.Windows.Forms.Padding(0);
            this.pnlKeyFile.Name = "pnlKeyFile";
            this.pnlKeyFile.Size = new System.Drawing.Size(512, 30);
            this.pnlKeyFile.TabIndex = 6;
            // 
            // pnlPassword
            // 
            this.pnlPassword.Controls.Add(this.lblPassword);
            this.pnlPassword.Controls.Add(this.lblPassphrase);
            this.pnlPassword.Controls.Add(this.tbPassword);
            this.pnlPassword.Location = new System.Drawing.Point(0, 126);
            this.pnlPassword.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPassword.Name = "pnlPassword";
            this.pnlPassword.Size = new System.Drawing.Size(512, 30);
            this.pnlPassword.TabIndex = 8;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(75, 7);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(68, 16);
            this.lblPassword.TabIndex = 7;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlServerFingerprint
            // 
            this.pnlServerFingerprint.Controls.Add(this.label5);
            this.pnlServerFingerprint.Controls.Add(this.tbServerFingerprint);
            this.pnlServerFingerprint.Controls.Add(this.btnVerifyFingerprint);
            this.pnlServerFingerprint.Location = new System.Drawing.Point(0, 156);
            this.pnlServerFingerprint.Margin = new System.Windows.Forms.Padding(0);
            this.pnlServerFingerprint.Name = "pnlServerFingerprint";
            this.pnlServerFingerprint.Size = new System.Drawing.Size(512, 30);
            this.pnlServerFingerprint.TabIndex = 12;
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox2.Controls.Add(this.flpnlOutputSettings);
            this.groupBox2.Location = new System.Drawing.Point(3, 226);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(518, 156);
            this.groupBox2.TabIndex = 100;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Output Settings";
            // 
            // flpnlOutputSettings
            // 
            this.flpnlOutputSettings.AutoSize = true;
            this.flpnlOutputSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpnlOutputSettings.Controls.Add(this.panel1);
            this.flpnlOutputSettings.Controls.Add(this.pnlOutputCreate);
            this.flpnlOutputSettings.Controls.Add(this.pnlCustomFileFormat);
            this.flpnlOutputSettings.Controls.Add(this.pnlFileNameExample);
            this.flpnlOutputSettings.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpnlOutputSettings.Location = new System.Drawing.Point(3, 19);
            this.flpnlOutputSettings.Name = "flpnlOutputSettings";
            this.flpnlOutputSettings.Padding = new System.Windows.Forms.Padding(0, 6, 0, 6);
            this.flpnlOutputSettings.Size = new System.Drawing.Size(512, 134);
            this.flpnlOutputSettings.TabIndex = 22;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.btnSelectDirectory);
            this.panel1.Controls.Add(this.tbOutputDirectory);
            this.panel1.Location = new System.Drawing.Point(0, 6);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(512, 30);
            this.panel1.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 16);
            this.label3.TabIndex = 14;
            this.label3.Text = "Output Directory:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSelectDirectory
            // 
            this.btnSelectDirectory.Location = new System.Drawing.Point(474, 1);
            this.btnSelectDirectory.Name = "btnSelectDirectory";
            this.btnSelectDirectory.Size = new System.Drawing.Size(35, 29);
            this.btnSelectDirectory.TabIndex = 16;
            this.btnSelectDirectory.Text = "...";
            this.btnSelectDirectory.UseVisualStyleBackColor = true;
            this.btnSelectDirectory.Click += new System.EventHandler(this.btnSelectDirectory_Click);
            // 
            // tbOutputDirectory
            // 
            this.tbOutputDirectory.Location = new System.Drawing.Point(149, 4);
            this.tbOutputDirectory.Name = "tbOutputDirectory";
            this.tbOutputDirectory.Size = new System.Drawing.Size(318, 23);
            this.tbOutputDirectory.TabIndex = 15;
            // 
            // pnlOutputCreate
            // 
            this.pnlOutputCreate.Controls.Add(this.cbCreateIfDoesntExist);
            this.pnlOutputCreate.Location = new System.Drawing.Point(0, 36);
            this.pnlOutputCreate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOutputCreate.Name = "pnlOutputCreate";
            this.pnlOutputCreate.Size = new System.Drawing.Size(512, 30);
            this.pnlOutputCreate.TabIndex = 22;
            // 
            // cbCreateIfDoesntExist
            // 
            this.cbCreateIfDoesntExist.AutoSize = true;
            this.cbCreateIfDoesntExist.Location = new System.Drawing.Point(149, 5);
            this.cbCreateIfDoesntExist.Name = "cbCreateIfDoesntExist";
            this.cbCreateIfDoesntExist.Size = new System.Drawing.Size(283, 20);
            this.cbCreateIfDoesntExist.TabIndex = 22;
            this.cbCreateIfDoesntExist.Text = "If output path doesn't exist, create on upload";
            this.cbCreateIfDoesntExist.UseVisualStyleBackColor = true;
            // 
            // pnlCustomFileFormat
            // 
            this.pnlCustomFileFormat.Controls.Add(this.tbCustomFileNameFormat);
            this.pnlCustomFileFormat.Location = new System.Drawing.Point(0, 66);
            this.pnlCustomFileFormat.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCustomFileFormat.Name = "pnlCustomFileFormat";
            this.pnlCustomFileFormat.Size = new System.Drawing.Size(512, 30);
            this.pnlCustomFileFormat.TabIndex = 23;
            this.pnlCustomFileFormat.Visible = false;
            // 
            // tbCustomFileNameFormat
            // 
            this.tbCustomFileNameFormat.AcceptsReturn = true;
            this.tbCustomFileNameFormat.Location = new System.Drawing.Point(79, 4);
            this.tbCustomFileNameFormat.Name = "tbCustomFileNameFormat";
            this.tbCustomFileNameFormat.Size = new System.Drawing.Size(430, 23);
            this.tbCustomFileNameFormat.TabIndex = 24;
            this.tbCustomFileNameFormat.TextChanged += new System.EventHandler(this.tbCustomFileNameFormat_TextChanged);
            // 
            // pnlFileNameExample
            // 
            this.pnlFileNameExample.Controls.Add(this.label8);
            this.pnlFileNameExample.Controls.Add(this.tbExampleFileName);
            this.pnlFileNameExample.Location = new System.Drawing.Point(0, 96);
            this.pnlFileNameExample.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFileNameExample.Name = "pnlFileNameExample";
            this.pnlFileNameExample.Size = new System.Drawing.Size(512, 32);
            this.pnlFileNameExample.TabIndex = 24;
            this.pnlFileNameExample.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(70, 16);
            this.label8.TabIndex = 19;
            this.label8.Text = "File Name:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbExampleFileName
            // 
            this.tbExampleFileName.Enabled = false;
            this.tbExampleFileName.Location = new System.Drawing.Point(79, 4);
            this.tbExampleFileName.Name = "tbExampleFileName";
            this.tbExampleFileName.ReadOnly = true;
            this.tbExampleFileName.Size = new System.Drawing.Size(430, 23);
            this.tbExampleFileName.TabIndex = 16;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(434, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 29);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            // 
            // flpnlButtons
            // 
            this.flpnlButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpnlButtons.Controls.Add(this.btnCancel);
            this.flpnlButtons.Controls.Add(this.btnSave);
            this.flpnlButtons.Controls.Add(this.btnHelp1);
            this.flpnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpnlButtons.Location = new System.Drawing.Point(0, 388);
            this.flpnlButtons.Margin = new System.Windows.Forms.Padding(0);
            this.flpnlButtons.Name = "flpnlButtons";
            this.flpnlButtons.Size = new System.Drawing.Size(524, 36);
            this.flpnlButtons.TabIndex = 19;
            // 
            // btnHelp1
            // 
            this.btnHelp1.Location = new System.Drawing.Point(260, 3);
            this.btnHelp1.Name = "btnHelp1";
            this.btnHelp1.Size = new System.Drawing.Size(75, 29);
            this.btnHelp1.TabIndex = 23;
            this.btnHelp1.Text = "Help";
            this.btnHelp1.UseVisualStyleBackColor = true;
            this.btnHelp1.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // flpnlServerAuthGroup
            // 
            this.flpnlServerAuthGroup.AutoSize = true;
            this.flpnlServerAuthGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpnlServerAuthGroup.Controls.Add(this.groupBox1);
            this.flpnlServerAuthGroup.Controls.Add(this.groupBox2);
            this.flpnlServerAuthGroup.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpnlServerAuthGroup.Location = new System.Drawing.Point(0, 0);
            this.flpnlServerAuthGroup.Margin = new System.Windows.Forms.Padding(0);
            this.flpnlServerAuthGroup.Name = "flpnlServerAuthGroup";
            this.flpnlServerAuthGroup.Size = new System.Drawing.Size(524, 388);
            this.flpnlServerAuthGroup.TabIndex = 20;
            // 
            // flpnlMainWindow
            // 
            this.flpnlMainWindow.AutoSize = true;
            this.flpnlMainWindow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpnlMainWindow.Controls.Add(this.flpnlServerAuthGroup);
            this.flpnlMainWindow.Controls.Add(this.flpnlButtons);
            this.flpnlMainWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpnlMainWindow.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpnlMainWindow.Location = new System.Drawing.Point(5, 5);
            this.flpnlMainWindow.Margin = new System.Windows.Forms.Padding(6, 6, 0, 0);
            this.flpnlMainWindow.Name = "flpnlMainWindow";
            this.flpnlMainWindow.Size = new System.Drawing.Size(524, 424);
            this.flpnlMainWindow.TabIndex = 21;
            // 
            // SftpConfigurationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(534, 434);
            this.Controls.Add(this.flpnlMainWindow);
            this.Font = new System.Drawing.Font("Tahoma", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SftpConfigurationDialog";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Detail Settings";
            this.Load += new System.EventHandler(this.SftpConfigurationDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flpnlServerAuthSettings.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlUsername.ResumeLayout(false);
            this.pnlUsername.PerformLayout();
            this.pnlKeyFile.ResumeLayout(false);
            this.pnlKeyFile.PerformLayout();
            this.pnlPassword.ResumeLayout(false);
            this.pnlPassword.PerformLayout();
            this.pnlServerFingerprint.ResumeLayout(false);
            this.pnlServerFingerprint.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flpnlOutputSettings.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlOutputCreate.ResumeLayout(false);
            this.pnlOutputCreate.PerformLayout();
            this.pnlCustomFileFormat.ResumeLayout(false);
            this.pnlCustomFileFormat.PerformLayout();
            this.pnlFileNameExample.ResumeLayout(false);
            this.pnlFileNameExample.PerformLayout();
            this.flpnlButtons.ResumeLayout(false);
            this.flpnlServerAuthGroup.ResumeLayout(false);
            this.flpnlServerAuthGroup.PerformLayout();
            this.flpnlMainWindow.ResumeLayout(false);
            this.flpnlMainWindow.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tbServerUrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox dlMethod;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblPassphrase;
        private System.Windows.Forms.LinkLabel llKeyFile;
        private System.Windows.Forms.Label lblKeyFile;
        private System.Windows.Forms.OpenFileDialog openKeyFile;
        private System.Windows.Forms.TextBox tbServerFingerprint;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnVerifyFingerprint;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnSelectDirectory;
        private System.Windows.Forms.TextBox tbOutputDirectory;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FlowLayoutPanel flpnlButtons;
        private System.Windows.Forms.Panel pnlServerFingerprint;
        private System.Windows.Forms.Panel pnlPassword;
        private System.Windows.Forms.Panel pnlKeyFile;
        private System.Windows.Forms.FlowLayoutPanel flpnlServerAuthSettings;
        private System.Windows.Forms.FlowLayoutPanel flpnlServerAuthGroup;
        private System.Windows.Forms.Panel pnlUsername;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flpnlOutputSettings;
        private System.Windows.Forms.FlowLayoutPanel flpnlMainWindow;
        private System.Windows.Forms.Panel pnlOutputCreate;
        private System.Windows.Forms.CheckBox cbCreateIfDoesntExist;
        private System.Windows.Forms.Panel pnlCustomFileFormat;
        private System.Windows.Forms.TextBox tbCustomFileNameFormat;
        private System.Windows.Forms.Panel pnlFileNameExample;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbExampleFileName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Button btnHelp1;
    }
}
