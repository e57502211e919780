namespace PDFSnSBizRules
{
    partial class PDFSnSReleaseCopyProtectionFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFSnSReleaseCopyProtectionFrm));
            this.prgBarUsage = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.BTN_X = new DevComponents.DotNetBar.ButtonX();
            this.imgContinue = new System.Windows.Forms.PictureBox();
            this.imgPurchase = new System.Windows.Forms.PictureBox();
            this.imgActivate = new System.Windows.Forms.PictureBox();
            this.lblTrialLicense = new System.Windows.Forms.Label();
            this.lblUsageLeft = new System.Windows.Forms.Label();
            this.lblTooltip = new System.Windows.Forms.Label();
            this.lblActivate = new System.Windows.Forms.Label();
            this.lblPurchase = new System.Windows.Forms.Label();
            this.lblContinue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgContinue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPurchase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgActivate)).BeginInit();
            this.SuspendLayout();
            // 
            // prgBarUsage
            // 
            this.prgBarUsage.BackgroundStyle.Class = "";
            this.prgBarUsage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.prgBarUsage.ChunkColor = System.Drawing.Color.White;
            this.prgBarUsage.ChunkColor2 = System.Drawing.Color.White;
            this.prgBarUsage.ForeColor = System.Drawing.Color.Black;
            this.prgBarUsage.Location = new System.Drawing.Point(15, 43);
            this.prgBarUsage.Name = "prgBarUsage";
            this.prgBarUsage.Size = new System.Drawing.Size(446, 18);
            this.prgBarUsage.TabIndex = 9;
            this.prgBarUsage.Value = 50;
            this.prgBarUsage.Visible = false;
            // 
            // BTN_X
            // 
            this.BTN_X.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_X.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTN_X.Location = new System.Drawing.Point(612, 12);
            this.BTN_X.Name = "BTN_X";
            this.BTN_X.Size = new System.Drawing.Size(26, 23);
            this.BTN_X.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.BTN_X.TabIndex = 16;
            this.BTN_X.Text = "X";
            this.BTN_X.Click += new System.EventHandler(this.BTN_X_Click);
            // 
            // imgContinue
            // 
            this.imgContinue.BackColor = System.Drawing.Color.Transparent;
            this.imgContinue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgContinue.Image = ((System.Drawing.Image)(resources.GetObject("imgContinue.Image")));
            this.imgContinue.Location = new System.Drawing.Point(12, 344);
            this.imgContinue.Name = "imgContinue";
            this.imgContinue.Size = new System.Drawing.Size(32, 32);
            this.imgContinue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgContinue.TabIndex = 17;
            this.imgContinue.TabStop = false;
            this.imgContinue.MouseLeave += new System.EventHandler(this.imgContinue_MouseLeave);
            this.imgContinue.Click += new System.EventHandler(this.imgContinue_Click);
            this.imgContinue.MouseEnter += new System.EventHandler(this.imgContinue_MouseEnter);
            // 
            // imgPurchase
            // 
            this.imgPurchase.BackColor = System.Drawing.Color.Transparent;
            this.imgPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgPurchase.Image = ((System.Drawing.Image)(resources.GetObject("imgPurchase.Image")));
            this.imgPurchase.Location = new System.Drawing.Point(12, 394);
            this.imgPurchase.Name = "imgPurchase";
            this.imgPurchase.Size = new System.Drawing.Size(32, 32);
            this.imgPurchase.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgPurchase.TabIndex = 18;
            this.imgPurchase.TabStop = false;
            this.imgPurchase.MouseLeave += new System.EventHandler(this.imgPurchase_MouseLeave);
            this.imgPurchase.Click += new System.EventHandler(this.imgPurchase_Click);
            this.imgPurchase.MouseEnter += new System.EventHandler(this.imgPurchase_MouseEnter);
            // 
            // imgActivate
            // 
            this.imgActivate.BackColor = System.Drawing.Color.Transparent;
            this.imgActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgActivate.Image = ((System.Drawing.Image)(resources.GetObject("imgActivate.Image")));
            this.imgActivate.Location = new System.Drawing.Point(12, 444);
            this.imgActivate.Name = "imgActivate";
            this.imgActivate.Size = new System.Drawing.Size(32, 32);
            this.imgActivate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.imgActivate.TabIndex = 19;
            this.imgActivate.TabStop = false;
            this.imgActivate.MouseLeave += new System.EventHandler(this.imgActivate_MouseLeave);
            this.imgActivate.Click += new System.EventHandler(this.imgActivate_Click);
            this.imgActivate.MouseEnter += new System.EventHandler(this.imgActivate_MouseEnter);
            // 
            // lblTrialLicense
            // 
            this.lblTrialLicense.AutoSize = true;
            this.lblTrialLicense.BackColor = System.Drawing.Color.Transparent;
            this.lblTrialLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrialLicense.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblTrialLicense.Location = new System.Drawing.Point(9, 235);
            this.lblTrialLicense.Name = "lblTrialLicense";
            this.lblTrialLicense.Size = new System.Drawing.Size(365, 13);
            this.lblTrialLicense.TabIndex = 20;
            this.lblTrialLicense.Text = "You are using a trial license of PDF Sign&&Seal. Do you wish to:";
            this.lblTrialLicense.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblTrialLicense.Visible = false;
            // 
            // lblUsageLeft
            // 
            this.lblUsageLeft.AutoSize = true;
            this.lblUsageLeft.BackColor = System.Drawing.Color.Transparent;
            this.lblUsageLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsageLeft.ForeColor = System.Drawing.Color.White;
            this.lblUsageLeft.Location = new System.Drawing.Point(9, 317);
            this.lblUsageLeft.Name = "lblUsageLeft";
            this.lblUsageLeft.Size = new System.Drawing.Size(102, 13);
            this.lblUsageLeft.TabIndex = 21;
            this.lblUsageLeft.Text = "Trial Usage Left:";
            this.lblUsageLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTooltip
            // 
            this.lblTooltip.BackColor = System.Drawing.Color.Transparent;
            this.lblTooltip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTooltip.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblTooltip.Location = new System.Drawing.Point(43, 148);
            this.lblTooltip.Name = "lblTooltip";
            this.lblTooltip.Size = new System.Drawing.Size(566, 13);
            this.lblTooltip.TabIndex = 22;
            this.lblTooltip.Text = "Tooltip";
            this.lblTooltip.Visible = false;
            // 
            // lblActivate
            // 
            this.lblActivate.AutoSize = true;
            this.lblActivate.BackColor = System.Drawing.Color.Transparent;
            this.lblActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblActivate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActivate.ForeColor = System.Drawing.Color.White;
            this.lblActivate.Location = new System.Drawing.Point(50, 454);
            this.lblActivate.Name = "lblActivate";
            this.lblActivate.Size = new System.Drawing.Size(64, 16);
            this.lblActivate.TabIndex = 23;
            this.lblActivate.Text = "Activate";
            this.lblActivate.Click += new System.EventHandler(this.imgActivate_Click);
            // 
            // lblPurchase
            // 
            this.lblPurchase.AutoSize = true;
            this.lblPurchase.BackColor = System.Drawing.Color.Transparent;
            this.lblPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPurchase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPurchase.ForeColor = System.Drawing.Color.White;
            this.lblPurchase.Location = new System.Drawing.Point(50, 404);
            this.lblPurchase.Name = "lblPurchase";
            this.lblPurchase.Size = new System.Drawing.Size(151, 13);
            this.lblPurchase.TabIndex = 24;
            this.lblPurchase.Text = "Buy Now & Get Your Serial";
            this.lblPurchase.Click += new System.EventHandler(this.imgPurchase_Click);
            // 
            // lblContinue
            // 
            this.lblContinue.AutoSize = true;
            this.lblContinue.BackColor = System.Drawing.Color.Transparent;
            this.lblContinue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContinue.ForeColor = System.Drawing.Color.White;
            this.lblContinue.Location = new System.Drawing.Point(50, 354);
            this.lblContinue.Name = "lblContinue";
            this.lblContinue.Size = new System.Drawing.Size(93, 13);
            this.lblContinue.TabIndex = 25;
            this.lblContinue.Text = "Continue Trial…";
            this.lblContinue.Click += new System.EventHandler(this.imgContinue_Click);
            // 
            // PDFSnSReleaseCopyProtectionFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.BTN_X;
            this.ClientSize = new System.Drawing.Size(650, 500);
            this.Controls.Add(this.lblContinue);
            this.Controls.Add(this.lblPurchase);
            this.Controls.Add(this.lblActivate);
            this.Controls.Add(this.lblTooltip);
            this.Controls.Add(this.lblUsageLeft);
            this.Controls.Add(this.lblTrialLicense);
            this.Controls.Add(this.imgActivate);
            this.Controls.Add(this.imgPurchase);
            this.Controls.Add(this.imgContinue);
            this.Controls.Add(this.BTN_X);
            this.Controls.Add(this.prgBarUsage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFSnSReleaseCopyProtectionFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Sign&Seal – Trial license";
            this.Load += new System.EventHandler(this.PDFSnSReleaseCopyProtectionFrm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PDFSnSReleaseCopyProtectionFrm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.imgContinue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgPurchase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgActivate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ProgressBarX prgBarUsage;
        private DevComponents.DotNetBar.ButtonX BTN_X;
        private System.Windows.Forms.PictureBox imgContinue;
        private System.Windows.Forms.PictureBox imgPurchase;
        private System.Windows.Forms.PictureBox imgActivate;
        private System.Windows.Forms.Label lblTrialLicense;
        private System.Windows.Forms.Label lblUsageLeft;
        private System.Windows.Forms.Label lblTooltip;
        private System.Windows.Forms.Label lblActivate;
        private System.Windows.Forms.Label lblPurchase;
        private System.Windows.Forms.Label lblContinue;
    }
}
