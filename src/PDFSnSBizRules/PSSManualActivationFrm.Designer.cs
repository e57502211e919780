namespace PDFSnSBizRules
{
    partial class PSSManualActivationFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSSManualActivationFrm));
            this.grpReleaseCopyProtection = new System.Windows.Forms.GroupBox();
            this.txtRCPAuthorizationCode = new System.Windows.Forms.TextBox();
            this.txtRCPActivationCode = new System.Windows.Forms.TextBox();
            this.lblRCPActivationCode = new System.Windows.Forms.Label();
            this.lblRCPAuthorizationID = new System.Windows.Forms.Label();
            this.btnActivateProduct = new System.Windows.Forms.Button();
            this.lblNoteAuthorizationID = new System.Windows.Forms.Label();
            this.grpProductAvtivation = new System.Windows.Forms.GroupBox();
            this.lblFVActivationCode = new System.Windows.Forms.Label();
            this.lblFVAuthorizationID = new System.Windows.Forms.Label();
            this.txtFVAuthorizationCode = new System.Windows.Forms.TextBox();
            this.txtFVActivationCode = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.grpReleaseCopyProtection.SuspendLayout();
            this.grpProductAvtivation.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpReleaseCopyProtection
            // 
            this.grpReleaseCopyProtection.AutoSize = true;
            this.grpReleaseCopyProtection.Controls.Add(this.tableLayoutPanel3);
            this.grpReleaseCopyProtection.Location = new System.Drawing.Point(6, 3);
            this.grpReleaseCopyProtection.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.grpReleaseCopyProtection.Name = "grpReleaseCopyProtection";
            this.grpReleaseCopyProtection.Size = new System.Drawing.Size(354, 80);
            this.grpReleaseCopyProtection.TabIndex = 0;
            this.grpReleaseCopyProtection.TabStop = false;
            this.grpReleaseCopyProtection.Text = "Release Copy Protection";
            // 
            // txtRCPAuthorizationCode
            // 
            this.txtRCPAuthorizationCode.Location = new System.Drawing.Point(128, 8);
            this.txtRCPAuthorizationCode.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.txtRCPAuthorizationCode.Name = "txtRCPAuthorizationCode";
            this.txtRCPAuthorizationCode.ReadOnly = true;
            this.txtRCPAuthorizationCode.Size = new System.Drawing.Size(216, 20);
            this.txtRCPAuthorizationCode.TabIndex = 2;
            // 
            // txtRCPActivationCode
            // 
            this.txtRCPActivationCode.Location = new System.Drawing.Point(128, 38);
            this.txtRCPActivationCode.Name = "txtRCPActivationCode";
            this.txtRCPActivationCode.Size = new System.Drawing.Size(216, 20);
            this.txtRCPActivationCode.TabIndex = 2;
            // 
            // lblRCPActivationCode
            // 
            this.lblRCPActivationCode.AutoSize = true;
            this.lblRCPActivationCode.Location = new System.Drawing.Point(3, 40);
            this.lblRCPActivationCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblRCPActivationCode.Name = "lblRCPActivationCode";
            this.lblRCPActivationCode.Size = new System.Drawing.Size(85, 13);
            this.lblRCPActivationCode.TabIndex = 1;
            this.lblRCPActivationCode.Text = "Activation Code:";
            // 
            // lblRCPAuthorizationID
            // 
            this.lblRCPAuthorizationID.AutoSize = true;
            this.lblRCPAuthorizationID.Location = new System.Drawing.Point(3, 5);
            this.lblRCPAuthorizationID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblRCPAuthorizationID.Name = "lblRCPAuthorizationID";
            this.lblRCPAuthorizationID.Size = new System.Drawing.Size(99, 13);
            this.lblRCPAuthorizationID.TabIndex = 0;
            this.lblRCPAuthorizationID.Text = "Authorization Code:";
            // 
            // btnActivateProduct
            // 
            this.btnActivateProduct.AutoSize = true;
            this.btnActivateProduct.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnActivateProduct.Location = new System.Drawing.Point(248, 199);
            this.btnActivateProduct.Name = "btnActivateProduct";
            this.btnActivateProduct.Size = new System.Drawing.Size(120, 22);
            this.btnActivateProduct.TabIndex = 5;
            this.btnActivateProduct.Text = "Activate Product";
            this.btnActivateProduct.UseVisualStyleBackColor = true;
            this.btnActivateProduct.Click += new System.EventHandler(this.btnActivateProduct_Click);
            // 
            // lblNoteAuthorizationID
            // 
            this.lblNoteAuthorizationID.AutoSize = true;
            this.lblNoteAuthorizationID.Location = new System.Drawing.Point(3, 179);
            this.lblNoteAuthorizationID.Margin = new System.Windows.Forms.Padding(3);
            this.lblNoteAuthorizationID.Name = "lblNoteAuthorizationID";
            this.lblNoteAuthorizationID.Size = new System.Drawing.Size(362, 13);
            this.lblNoteAuthorizationID.TabIndex = 4;
            this.lblNoteAuthorizationID.Text = "Note: Please provide the above Authorization Codes to the product vendor.";
            // 
            // grpProductAvtivation
            // 
            this.grpProductAvtivation.AutoSize = true;
            this.grpProductAvtivation.Controls.Add(this.tableLayoutPanel2);
            this.grpProductAvtivation.Location = new System.Drawing.Point(6, 101);
            this.grpProductAvtivation.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.grpProductAvtivation.Name = "grpProductAvtivation";
            this.grpProductAvtivation.Size = new System.Drawing.Size(354, 72);
            this.grpProductAvtivation.TabIndex = 6;
            this.grpProductAvtivation.TabStop = false;
            this.grpProductAvtivation.Text = "Product Activation";
            // 
            // lblFVActivationCode
            // 
            this.lblFVActivationCode.AutoSize = true;
            this.lblFVActivationCode.Location = new System.Drawing.Point(3, 32);
            this.lblFVActivationCode.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblFVActivationCode.Name = "lblFVActivationCode";
            this.lblFVActivationCode.Size = new System.Drawing.Size(85, 13);
            this.lblFVActivationCode.TabIndex = 1;
            this.lblFVActivationCode.Text = "Activation Code:";
            // 
            // lblFVAuthorizationID
            // 
            this.lblFVAuthorizationID.AutoSize = true;
            this.lblFVAuthorizationID.Location = new System.Drawing.Point(3, 5);
            this.lblFVAuthorizationID.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblFVAuthorizationID.Name = "lblFVAuthorizationID";
            this.lblFVAuthorizationID.Size = new System.Drawing.Size(99, 13);
            this.lblFVAuthorizationID.TabIndex = 0;
            this.lblFVAuthorizationID.Text = "Authorization Code:";
            // 
            // txtFVAuthorizationCode
            // 
            this.txtFVAuthorizationCode.Location = new System.Drawing.Point(128, 3);
            this.txtFVAuthorizationCode.Name = "txtFVAuthorizationCode";
            this.txtFVAuthorizationCode.ReadOnly = true;
            this.txtFVAuthorizationCode.Size = new System.Drawing.Size(216, 20);
            this.txtFVAuthorizationCode.TabIndex = 2;
            // 
            // txtFVActivationCode
            // 
            this.txtFVActivationCode.Location = new System.Drawing.Point(128, 30);
            this.txtFVActivationCode.Name = "txtFVActivationCode";
            this.txtFVActivationCode.Size = new System.Drawing.Size(216, 20);
            this.txtFVActivationCode.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.grpReleaseCopyProtection, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblNoteAuthorizationID, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.grpProductAvtivation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnActivateProduct, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.76923F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.23077F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(371, 224);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.18421F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.81579F));
            this.tableLayoutPanel2.Controls.Add(this.txtFVAuthorizationCode, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFVAuthorizationID, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblFVActivationCode, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtFVActivationCode, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.98039F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.01961F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(348, 53);
            this.tableLayoutPanel2.TabIndex = 8;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.18421F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.81579F));
            this.tableLayoutPanel3.Controls.Add(this.lblRCPActivationCode, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.txtRCPActivationCode, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblRCPAuthorizationID, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.txtRCPAuthorizationCode, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57.40741F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.59259F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(348, 61);
            this.tableLayoutPanel3.TabIndex = 9;
            // 
            // PSSManualActivationFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 224);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PSSManualActivationFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDFSign&Seal Manual Activation";
            this.Load += new System.EventHandler(this.PSSManualActivationFrm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PSSManualActivationFrm_KeyPress);
            this.grpReleaseCopyProtection.ResumeLayout(false);
            this.grpReleaseCopyProtection.PerformLayout();
            this.grpProductAvtivation.ResumeLayout(false);
            this.grpProductAvtivation.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpReleaseCopyProtection;
        private System.Windows.Forms.Label lblRCPAuthorizationID;
        private System.Windows.Forms.TextBox txtRCPAuthorizationCode;
        private System.Windows.Forms.Label lblRCPActivationCode;
        private System.Windows.Forms.Button btnActivateProduct;
        private System.Windows.Forms.TextBox txtRCPActivationCode;
        private System.Windows.Forms.Label lblNoteAuthorizationID;
        private System.Windows.Forms.GroupBox grpProductAvtivation;
        private System.Windows.Forms.TextBox txtFVAuthorizationCode;
        private System.Windows.Forms.TextBox txtFVActivationCode;
        private System.Windows.Forms.Label lblFVActivationCode;
        private System.Windows.Forms.Label lblFVAuthorizationID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
