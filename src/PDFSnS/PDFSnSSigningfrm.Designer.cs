namespace PDFSnS
{
    partial class PDFSnSSigningfrm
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
            components = new System.ComponentModel.Container();
            this.lblSignas = new System.Windows.Forms.Label();
            this.chkvisibleSig = new System.Windows.Forms.CheckBox();
            this.btnViewCert = new System.Windows.Forms.Button();
            this.rbBlankSigField = new System.Windows.Forms.RadioButton();
            this.rbNewSigField = new System.Windows.Forms.RadioButton();
            this.lblPageSelection = new System.Windows.Forms.Label();
            this.lblSigningReason = new System.Windows.Forms.Label();
            this.lblSigningLocation = new System.Windows.Forms.Label();
            this.lblContactInfo = new System.Windows.Forms.Label();
            this.cmbSigningReason = new System.Windows.Forms.ComboBox();
            this.txtSigningLocation = new System.Windows.Forms.TextBox();
            this.txtContactInfo = new System.Windows.Forms.TextBox();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lstPageSelection = new System.Windows.Forms.ListBox();
            this.cmbSigAppearance = new System.Windows.Forms.ComboBox();
            this.lblSigAppearance = new System.Windows.Forms.Label();
            this.chkCertifySig = new System.Windows.Forms.CheckBox();
            this.cmbSignerCert = new System.Windows.Forms.ComboBox();
            this.cmbCertifySig = new System.Windows.Forms.ComboBox();
            this.tablepnlMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSigner = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSigVisible = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lstNewSigField = new System.Windows.Forms.ListBox();
            this.treeviewBlanckSignature = new System.Windows.Forms.TreeView();
            this.pnlDefaultProperties = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lblSigningPolicy = new System.Windows.Forms.Label();
            this.txtSigningPolicy = new System.Windows.Forms.TextBox();
            this.lblLegalNotice = new System.Windows.Forms.Label();
            this.txtLegalNotice = new System.Windows.Forms.TextBox();
            this.pnlCreateSig = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSave = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOpenPdf = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSignSave = new System.Windows.Forms.Button();
            this.btnSignSaveAs = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.tablepnlMain.SuspendLayout();
            this.pnlSigner.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlSigVisible.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pnlDefaultProperties.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.pnlCreateSig.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pnlSave.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSignas
            // 
            this.lblSignas.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSignas.AutoSize = true;
            this.lblSignas.Location = new System.Drawing.Point(3, 8);
            this.lblSignas.Name = "lblSignas";
            this.lblSignas.Size = new System.Drawing.Size(43, 13);
            this.lblSignas.TabIndex = 10;
            this.lblSignas.Text = "Signer: ";
            // 
            // chkvisibleSig
            // 
            this.chkvisibleSig.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkvisibleSig.AutoSize = true;
            this.chkvisibleSig.Checked = true;
            this.chkvisibleSig.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel2.SetColumnSpan(this.chkvisibleSig, 2);
            this.chkvisibleSig.Location = new System.Drawing.Point(3, 30);
            this.chkvisibleSig.Name = "chkvisibleSig";
            this.chkvisibleSig.Size = new System.Drawing.Size(138, 17);
            this.chkvisibleSig.TabIndex = 2;
            this.chkvisibleSig.Text = "Create Visible Signature";
            this.chkvisibleSig.UseVisualStyleBackColor = true;
            this.chkvisibleSig.CheckedChanged += new System.EventHandler(this.chkvisibleSig_CheckedChanged);
            // 
            // btnViewCert
            // 
            this.btnViewCert.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnViewCert.AutoSize = true;
            this.btnViewCert.Location = new System.Drawing.Point(260, 3);
            this.btnViewCert.Name = "btnViewCert";
            this.btnViewCert.Size = new System.Drawing.Size(109, 23);
            this.btnViewCert.TabIndex = 2;
            this.btnViewCert.Text = "View Certificate";
            this.btnViewCert.UseVisualStyleBackColor = true;
            this.btnViewCert.Click += new System.EventHandler(this.btnSelectCert_Click);
            // 
            // rbBlankSigField
            // 
            this.rbBlankSigField.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbBlankSigField.AutoSize = true;
            this.rbBlankSigField.Location = new System.Drawing.Point(3, 3);
            this.rbBlankSigField.Name = "rbBlankSigField";
            this.rbBlankSigField.Size = new System.Drawing.Size(201, 17);
            this.rbBlankSigField.TabIndex = 0;
            this.rbBlankSigField.Text = "Sign an exsisting blank signature field";
            this.rbBlankSigField.UseVisualStyleBackColor = true;
            this.rbBlankSigField.Click += new System.EventHandler(this.rbBlankSigField_Click);
            this.rbBlankSigField.Validating += new System.ComponentModel.CancelEventHandler(this.rbBlankSigField_Validating);
            this.rbBlankSigField.CheckedChanged += new System.EventHandler(this.rbBlankSigField_CheckedChanged);
            this.rbBlankSigField.EnabledChanged += new System.EventHandler(this.rbBlankSigField_EnabledChanged);
            // 
            // rbNewSigField
            // 
            this.rbNewSigField.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbNewSigField.AutoSize = true;
            this.rbNewSigField.Checked = true;
            this.rbNewSigField.Location = new System.Drawing.Point(211, 3);
            this.rbNewSigField.Name = "rbNewSigField";
            this.rbNewSigField.Size = new System.Drawing.Size(203, 17);
            this.rbNewSigField.TabIndex = 2;
            this.rbNewSigField.TabStop = true;
            this.rbNewSigField.Text = "Sign in a newly cretaed signature field";
            this.rbNewSigField.UseVisualStyleBackColor = true;
            this.rbNewSigField.Click += new System.EventHandler(this.rbNewSigField_Click);
            this.rbNewSigField.Validating += new System.ComponentModel.CancelEventHandler(this.rbNewSigField_Validating);
            this.rbNewSigField.CheckedChanged += new System.EventHandler(this.rbNewSigField_CheckedChanged);
            this.rbNewSigField.EnabledChanged += new System.EventHandler(this.rbNewSigField_EnabledChanged);
            // 
            // lblPageSelection
            // 
            this.lblPageSelection.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPageSelection.AutoSize = true;
            this.lblPageSelection.Location = new System.Drawing.Point(421, 5);
            this.lblPageSelection.Name = "lblPageSelection";
            this.lblPageSelection.Size = new System.Drawing.Size(85, 13);
            this.lblPageSelection.TabIndex = 14;
            this.lblPageSelection.Text = "Page Selection: ";
            // 
            // lblSigningReason
            // 
            this.lblSigningReason.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSigningReason.AutoSize = true;
            this.lblSigningReason.Location = new System.Drawing.Point(72, 7);
            this.lblSigningReason.Name = "lblSigningReason";
            this.lblSigningReason.Size = new System.Drawing.Size(47, 13);
            this.lblSigningReason.TabIndex = 16;
            this.lblSigningReason.Text = "Reason:";
            // 
            // lblSigningLocation
            // 
            this.lblSigningLocation.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSigningLocation.AutoSize = true;
            this.lblSigningLocation.Location = new System.Drawing.Point(73, 33);
            this.lblSigningLocation.Name = "lblSigningLocation";
            this.lblSigningLocation.Size = new System.Drawing.Size(46, 13);
            this.lblSigningLocation.TabIndex = 17;
            this.lblSigningLocation.Text = "Bounds:";
            // 
            // lblContactInfo
            // 
            this.lblContactInfo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblContactInfo.AutoSize = true;
            this.lblContactInfo.Location = new System.Drawing.Point(51, 59);
            this.lblContactInfo.Name = "lblContactInfo";
            this.lblContactInfo.Size = new System.Drawing.Size(68, 13);
            this.lblContactInfo.TabIndex = 18;
            this.lblContactInfo.Text = "Contact Info:";
            // 
            // cmbSigningReason
            // 
            this.cmbSigningReason.FormattingEnabled = true;
            this.cmbSigningReason.Location = new System.Drawing.Point(125, 3);
            this.cmbSigningReason.Name = "cmbSigningReason";
            this.cmbSigningReason.Size = new System.Drawing.Size(303, 21);
            this.cmbSigningReason.TabIndex = 0;
            // 
            // txtSigningLocation
            // 
            this.txtSigningLocation.Location = new System.Drawing.Point(125, 30);
            this.txtSigningLocation.Name = "txtSigningLocation";
            this.txtSigningLocation.Size = new System.Drawing.Size(303, 20);
            this.txtSigningLocation.TabIndex = 1;
            // 
            // txtContactInfo
            // 
            this.txtContactInfo.Location = new System.Drawing.Point(125, 56);
            this.txtContactInfo.Name = "txtContactInfo";
            this.txtContactInfo.Size = new System.Drawing.Size(303, 20);
            this.txtContactInfo.TabIndex = 2;
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            // 
            // lstPageSelection
            // 
            this.lstPageSelection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstPageSelection.FormattingEnabled = true;
            this.lstPageSelection.HorizontalScrollbar = true;
            this.lstPageSelection.Location = new System.Drawing.Point(421, 26);
            this.lstPageSelection.Name = "lstPageSelection";
            this.lstPageSelection.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstPageSelection.Size = new System.Drawing.Size(143, 160);
            this.lstPageSelection.TabIndex = 4;
            this.lstPageSelection.SelectedIndexChanged += new System.EventHandler(this.lstPageSelection_SelectedIndexChanged);
            // 
            // cmbSigAppearance
            // 
            this.cmbSigAppearance.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbSigAppearance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSigAppearance.FormattingEnabled = true;
            this.cmbSigAppearance.Location = new System.Drawing.Point(125, 83);
            this.cmbSigAppearance.Name = "cmbSigAppearance";
            this.cmbSigAppearance.Size = new System.Drawing.Size(303, 21);
            this.cmbSigAppearance.TabIndex = 3;
            this.cmbSigAppearance.Validating += new System.ComponentModel.CancelEventHandler(this.cmbSigAppearance_Validating);
            this.cmbSigAppearance.SelectedIndexChanged += new System.EventHandler(this.cmbSigAppearance_SelectedIndexChanged);
            // 
            // lblSigAppearance
            // 
            this.lblSigAppearance.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSigAppearance.AutoSize = true;
            this.lblSigAppearance.Location = new System.Drawing.Point(3, 87);
            this.lblSigAppearance.Name = "lblSigAppearance";
            this.lblSigAppearance.Size = new System.Drawing.Size(116, 13);
            this.lblSigAppearance.TabIndex = 24;
            this.lblSigAppearance.Text = "Signature Appearance:";
            // 
            // chkCertifySig
            // 
            this.chkCertifySig.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.chkCertifySig.AutoSize = true;
            this.chkCertifySig.Checked = true;
            this.chkCertifySig.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCertifySig.Location = new System.Drawing.Point(3, 5);
            this.chkCertifySig.Name = "chkCertifySig";
            this.chkCertifySig.Size = new System.Drawing.Size(146, 17);
            this.chkCertifySig.TabIndex = 0;
            this.chkCertifySig.Text = "Create Certified Signature";
            this.chkCertifySig.UseVisualStyleBackColor = true;
            this.chkCertifySig.CheckedChanged += new System.EventHandler(this.chkCertifySig_CheckedChanged);
            // 
            // cmbSignerCert
            // 
            this.cmbSignerCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSignerCert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSignerCert.FormattingEnabled = true;
            this.cmbSignerCert.Location = new System.Drawing.Point(52, 4);
            this.cmbSignerCert.Name = "cmbSignerCert";
            this.cmbSignerCert.Size = new System.Drawing.Size(202, 21);
            this.cmbSignerCert.Sorted = true;
            this.cmbSignerCert.TabIndex = 1;
            this.cmbSignerCert.Validating += new System.ComponentModel.CancelEventHandler(this.cmbSignerCert_Validating);
            this.cmbSignerCert.SelectedIndexChanged += new System.EventHandler(this.cmbSignerCert_SelectedIndexChanged);
            // 
            // cmbCertifySig
            // 
            this.cmbCertifySig.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbCertifySig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertifySig.FormattingEnabled = true;
            this.cmbCertifySig.Location = new System.Drawing.Point(155, 3);
            this.cmbCertifySig.Name = "cmbCertifySig";
            this.cmbCertifySig.Size = new System.Drawing.Size(258, 21);
            this.cmbCertifySig.TabIndex = 1;
            this.cmbCertifySig.Validating += new System.ComponentModel.CancelEventHandler(this.cmbCertifySig_Validating);
            // 
            // tablepnlMain
            // 
            this.tablepnlMain.AutoSize = true;
            this.tablepnlMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablepnlMain.ColumnCount = 1;
            this.tablepnlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tablepnlMain.Controls.Add(this.pnlSigner, 0, 0);
            this.tablepnlMain.Controls.Add(this.pnlSigVisible, 0, 2);
            this.tablepnlMain.Controls.Add(this.pnlDefaultProperties, 0, 3);
            this.tablepnlMain.Controls.Add(this.pnlCreateSig, 0, 1);
            this.tablepnlMain.Controls.Add(this.pnlSave, 0, 4);
            this.tablepnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablepnlMain.Location = new System.Drawing.Point(0, 0);
            this.tablepnlMain.Name = "tablepnlMain";
            this.tablepnlMain.RowCount = 5;
            this.tablepnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablepnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablepnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablepnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablepnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablepnlMain.Size = new System.Drawing.Size(571, 488);
            this.tablepnlMain.TabIndex = 0;
            // 
            // pnlSigner
            // 
            this.pnlSigner.AutoSize = true;
            this.pnlSigner.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlSigner.Controls.Add(this.tableLayoutPanel1);
            this.pnlSigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSigner.Location = new System.Drawing.Point(3, 3);
            this.pnlSigner.Name = "pnlSigner";
            this.pnlSigner.Size = new System.Drawing.Size(570, 29);
            this.pnlSigner.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnViewCert, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSignas, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbSignerCert, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(570, 29);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // pnlSigVisible
            // 
            this.pnlSigVisible.AutoSize = true;
            this.pnlSigVisible.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlSigVisible.Controls.Add(this.tableLayoutPanel3);
            this.pnlSigVisible.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSigVisible.Location = new System.Drawing.Point(3, 94);
            this.pnlSigVisible.Name = "pnlSigVisible";
            this.pnlSigVisible.Size = new System.Drawing.Size(570, 191);
            this.pnlSigVisible.TabIndex = 3;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.rbBlankSigField, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lstPageSelection, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.lstNewSigField, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.rbNewSigField, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblPageSelection, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.treeviewBlanckSignature, 0, 1);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, -1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(567, 189);
            this.tableLayoutPanel3.TabIndex = 15;
            // 
            // lstNewSigField
            // 
            this.lstNewSigField.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstNewSigField.FormattingEnabled = true;
            this.lstNewSigField.HorizontalScrollbar = true;
            this.lstNewSigField.Location = new System.Drawing.Point(211, 26);
            this.lstNewSigField.Name = "lstNewSigField";
            this.lstNewSigField.Size = new System.Drawing.Size(204, 160);
            this.lstNewSigField.TabIndex = 3;
            this.lstNewSigField.Validating += new System.ComponentModel.CancelEventHandler(this.lstNewSigField_Validating);
            this.lstNewSigField.EnabledChanged += new System.EventHandler(this.lstNewSigField_EnabledChanged);
            this.lstNewSigField.SelectedIndexChanged += new System.EventHandler(this.lstNewSigField_SelectedIndexChanged);
            // 
            // treeviewBlanckSignature
            // 
            this.treeviewBlanckSignature.CheckBoxes = true;
            this.treeviewBlanckSignature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeviewBlanckSignature.Enabled = false;
            this.treeviewBlanckSignature.Location = new System.Drawing.Point(3, 26);
            this.treeviewBlanckSignature.Name = "treeviewBlanckSignature";
            this.treeviewBlanckSignature.ShowNodeToolTips = true;
            this.treeviewBlanckSignature.Size = new System.Drawing.Size(202, 160);
            this.treeviewBlanckSignature.TabIndex = 15;
            this.treeviewBlanckSignature.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeviewBlanckSignature_AfterCheck);
            // 
            // pnlDefaultProperties
            // 
            this.pnlDefaultProperties.AutoSize = true;
            this.pnlDefaultProperties.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlDefaultProperties.Controls.Add(this.tableLayoutPanel4);
            this.pnlDefaultProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDefaultProperties.Location = new System.Drawing.Point(3, 291);
            this.pnlDefaultProperties.Name = "pnlDefaultProperties";
            this.pnlDefaultProperties.Size = new System.Drawing.Size(570, 166);
            this.pnlDefaultProperties.TabIndex = 4;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.lblSigningReason, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblSigningLocation, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.cmbSigAppearance, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.txtSigningLocation, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.txtContactInfo, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.cmbSigningReason, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblContactInfo, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.lblSigAppearance, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.btnPreview, 3, 3);
            this.tableLayoutPanel4.Controls.Add(this.lblSigningPolicy, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.txtSigningPolicy, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.lblLegalNotice, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.txtLegalNotice, 1, 5);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 6;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(570, 166);
            this.tableLayoutPanel4.TabIndex = 26;
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnPreview.AutoSize = true;
            this.btnPreview.Location = new System.Drawing.Point(454, 82);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 23);
            this.btnPreview.TabIndex = 25;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // lblSigningPolicy
            // 
            this.lblSigningPolicy.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSigningPolicy.AutoSize = true;
            this.lblSigningPolicy.Location = new System.Drawing.Point(43, 114);
            this.lblSigningPolicy.Name = "lblSigningPolicy";
            this.lblSigningPolicy.Size = new System.Drawing.Size(76, 13);
            this.lblSigningPolicy.TabIndex = 26;
            this.lblSigningPolicy.Text = "Signing Policy:";
            this.lblSigningPolicy.Visible = false;
            // 
            // txtSigningPolicy
            // 
            this.txtSigningPolicy.Location = new System.Drawing.Point(125, 111);
            this.txtSigningPolicy.Name = "txtSigningPolicy";
            this.txtSigningPolicy.ReadOnly = true;
            this.txtSigningPolicy.Size = new System.Drawing.Size(95, 20);
            this.txtSigningPolicy.TabIndex = 27;
            this.txtSigningPolicy.Visible = false;
            // 
            // lblLegalNotice
            // 
            this.lblLegalNotice.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLegalNotice.AutoSize = true;
            this.lblLegalNotice.Location = new System.Drawing.Point(49, 143);
            this.lblLegalNotice.Name = "lblLegalNotice";
            this.lblLegalNotice.Size = new System.Drawing.Size(70, 13);
            this.lblLegalNotice.TabIndex = 28;
            this.lblLegalNotice.Text = "Legal Notice:";
            this.lblLegalNotice.Visible = false;
            // 
            // txtLegalNotice
            // 
            this.txtLegalNotice.Location = new System.Drawing.Point(125, 137);
            this.txtLegalNotice.Multiline = true;
            this.txtLegalNotice.Name = "txtLegalNotice";
            this.txtLegalNotice.ReadOnly = true;
            this.txtLegalNotice.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLegalNotice.Size = new System.Drawing.Size(303, 26);
            this.txtLegalNotice.TabIndex = 29;
            this.txtLegalNotice.Visible = false;
            // 
            // pnlCreateSig
            // 
            this.pnlCreateSig.AutoSize = true;
            this.pnlCreateSig.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlCreateSig.Controls.Add(this.tableLayoutPanel2);
            this.pnlCreateSig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCreateSig.Location = new System.Drawing.Point(3, 38);
            this.pnlCreateSig.Name = "pnlCreateSig";
            this.pnlCreateSig.Size = new System.Drawing.Size(570, 50);
            this.pnlCreateSig.TabIndex = 2;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.cmbCertifySig, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.chkvisibleSig, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkCertifySig, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(570, 50);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // pnlSave
            // 
            this.pnlSave.AutoSize = true;
            this.pnlSave.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlSave.Controls.Add(this.tableLayoutPanel5);
            this.pnlSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSave.Location = new System.Drawing.Point(3, 463);
            this.pnlSave.Name = "pnlSave";
            this.pnlSave.Size = new System.Drawing.Size(570, 29);
            this.pnlSave.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.btnOpenPdf, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnCancel, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnSignSave, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnSignSaveAs, 1, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(570, 29);
            this.tableLayoutPanel5.TabIndex = 3;
            // 
            // btnOpenPdf
            // 
            this.btnOpenPdf.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOpenPdf.AutoSize = true;
            this.btnOpenPdf.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOpenPdf.Location = new System.Drawing.Point(121, 3);
            this.btnOpenPdf.Name = "btnOpenPdf";
            this.btnOpenPdf.Size = new System.Drawing.Size(107, 23);
            this.btnOpenPdf.TabIndex = 3;
            this.btnOpenPdf.Text = "Open PDF";
            this.btnOpenPdf.UseVisualStyleBackColor = true;
            this.btnOpenPdf.Click += new System.EventHandler(this.btnOpenPdf_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(460, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(107, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSignSave
            // 
            this.btnSignSave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSignSave.AutoSize = true;
            this.btnSignSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSignSave.Location = new System.Drawing.Point(347, 3);
            this.btnSignSave.Name = "btnSignSave";
            this.btnSignSave.Size = new System.Drawing.Size(107, 23);
            this.btnSignSave.TabIndex = 0;
            this.btnSignSave.Text = "&Save";
            this.btnSignSave.UseVisualStyleBackColor = true;
            this.btnSignSave.Click += new System.EventHandler(this.btnSignSave_Click);
            // 
            // btnSignSaveAs
            // 
            this.btnSignSaveAs.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnSignSaveAs.AutoSize = true;
            this.btnSignSaveAs.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnSignSaveAs.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSignSaveAs.Location = new System.Drawing.Point(234, 3);
            this.btnSignSaveAs.Name = "btnSignSaveAs";
            this.btnSignSaveAs.Size = new System.Drawing.Size(107, 23);
            this.btnSignSaveAs.TabIndex = 2;
            this.btnSignSaveAs.Text = "Sign && Save &As";
            this.btnSignSaveAs.UseVisualStyleBackColor = true;
            this.btnSignSaveAs.Visible = false;
            this.btnSignSaveAs.Click += new System.EventHandler(this.btnSignSaveAs_Click);
            // 
            // PDFSnSSigningfrm
            // 
            this.AcceptButton = this.btnSignSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(571, 488);
            this.Controls.Add(this.tablepnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFSnSSigningfrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Sign&Seal - Signing";
            this.Load += new System.EventHandler(this.PDFSnSSigningfrm_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.PDFSnSSigningfrm_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.tablepnlMain.ResumeLayout(false);
            this.tablepnlMain.PerformLayout();
            this.pnlSigner.ResumeLayout(false);
            this.pnlSigner.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlSigVisible.ResumeLayout(false);
            this.pnlSigVisible.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.pnlDefaultProperties.ResumeLayout(false);
            this.pnlDefaultProperties.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.pnlCreateSig.ResumeLayout(false);
            this.pnlCreateSig.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.pnlSave.ResumeLayout(false);
            this.pnlSave.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSignas;
        private System.Windows.Forms.CheckBox chkvisibleSig;
        private System.Windows.Forms.Button btnViewCert;
        private System.Windows.Forms.RadioButton rbBlankSigField;
        private System.Windows.Forms.RadioButton rbNewSigField;
        private System.Windows.Forms.Label lblPageSelection;
        private System.Windows.Forms.Label lblSigningReason;
        private System.Windows.Forms.Label lblSigningLocation;
        private System.Windows.Forms.Label lblContactInfo;
        private System.Windows.Forms.ComboBox cmbSigningReason;
        private System.Windows.Forms.TextBox txtSigningLocation;
        private System.Windows.Forms.TextBox txtContactInfo;
        private System.Windows.Forms.ErrorProvider errProvider;
        private System.Windows.Forms.ListBox lstPageSelection;
        private System.Windows.Forms.ComboBox cmbSigAppearance;
        private System.Windows.Forms.Label lblSigAppearance;
        private System.Windows.Forms.CheckBox chkCertifySig;
        private System.Windows.Forms.ComboBox cmbSignerCert;
        private System.Windows.Forms.ComboBox cmbCertifySig;
        private System.Windows.Forms.Panel pnlSigner;
        private System.Windows.Forms.TableLayoutPanel tablepnlMain;
        private System.Windows.Forms.Panel pnlCreateSig;
        private System.Windows.Forms.Panel pnlSigVisible;
        private System.Windows.Forms.Panel pnlDefaultProperties;
        private System.Windows.Forms.ListBox lstNewSigField;
        private System.Windows.Forms.Panel pnlSave;
        private System.Windows.Forms.Button btnSignSave;
        private System.Windows.Forms.Button btnSignSaveAs;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label lblSigningPolicy;
        private System.Windows.Forms.TextBox txtSigningPolicy;
        private System.Windows.Forms.Label lblLegalNotice;
        private System.Windows.Forms.TextBox txtLegalNotice;
        private System.Windows.Forms.TreeView treeviewBlanckSignature;
        private System.Windows.Forms.Button btnOpenPdf;



    }
}
