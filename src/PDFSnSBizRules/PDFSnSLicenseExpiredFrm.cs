/*
 * Shows a borderless, centered form on trial-license expiry that offers to activate, to purchase
 * or to close. On load, the designer's default texts are replaced with localized strings from the
 * language manager. Activate hides the form while the license manager registers the product:
 * success returns OK and closes, failure shows the form again.
 */
using System;
using DevComponents.DotNetBar;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NLog;
using PDFSnS;
using PDFSnSBizRules.Properties;

namespace PDFSnSBizRules
{
    public class PDFSnSLicenseExpiredFrm : Form
    {
        private PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;
        private PDFSnSLicenseManager _licenseManager;

        private IContainer components;
        private LabelX lblTrialLicense;
        private LabelX lblPurchaseProduct;
        private LabelX lblActivateProduct;
        private ButtonX btnPurchase;
        private ButtonX btnActivate;
        private ButtonX btnCancel;

        public PDFSnSLicenseManager LicenseManager
        {
            // Write-only, so a caller must set it before Activate is clicked.
            set { _licenseManager = value; }
        }

        public PDFSnSLicenseExpiredFrm()
        {
            InitializeComponent();
        }

        private void PDFSnSLicenseExpiredFrm_Load(object sender, EventArgs e)
        {
            Text = PLM["LE_TITLE"];
            lblTrialLicense.Text = PLM["LE_LBL_TRIAL_LICENSE"];
            lblActivateProduct.Text = PLM["LE_LBL_ACTIVATE"];
            lblPurchaseProduct.Text = PLM["LE_LBL_PURCHASE"];
            btnCancel.Tooltip = PLM["BTN_CLOSE"];
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Hidden only while RegisterProduct runs.
            Visible = false;

            if (_licenseManager.RegisterProduct())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // Registration returned false, so the form comes back for another choice.
                Visible = true;
            }
        }

        private void btnPurchase_Click(object sender, EventArgs e)
        {
            // Starts the ordering information target through the shell; the form stays open.
            System.Diagnostics.Process.Start(BrandingInfo.Instance.OrderingInformnation);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Lets a ShowDialog caller tell closing apart from a successful activation.
            DialogResult = DialogResult.Cancel;
            Close();
        }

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
            lblTrialLicense = new LabelX();
            lblPurchaseProduct = new LabelX();
            lblActivateProduct = new LabelX();
            btnCancel = new ButtonX();
            btnPurchase = new ButtonX();
            btnActivate = new ButtonX();
            SuspendLayout();
            // 
            // lblTrialLicense
            // 
            lblTrialLicense.BackColor = Color.Transparent;
            lblTrialLicense.Location = new Point(12, 380);
            lblTrialLicense.Name = "lblTrialLicense";
            lblTrialLicense.Size = new Size(416, 24);
            lblTrialLicense.TabIndex = 13;
            lblTrialLicense.Text = "PDF Sign&Seal trial license has expired. Do you wish to:";
            // 
            // lblPurchaseProduct
            // 
            lblPurchaseProduct.BackColor = Color.Transparent;
            lblPurchaseProduct.BorderSide = eBorderSide.None;
            lblPurchaseProduct.ForeColor = Color.White;
            lblPurchaseProduct.Location = new Point(407, 432);
            lblPurchaseProduct.MaximumSize = new Size(400, 26);
            lblPurchaseProduct.Name = "lblPurchaseProduct";
            lblPurchaseProduct.Size = new Size(224, 26);
            lblPurchaseProduct.TabIndex = 18;
            lblPurchaseProduct.Text = "Purchase the product (This will launch the website)";
            lblPurchaseProduct.WordWrap = true;
            // 
            // lblActivateProduct
            // 
            lblActivateProduct.BackColor = Color.Transparent;
            lblActivateProduct.ForeColor = Color.White;
            lblActivateProduct.Location = new Point(91, 427);
            lblActivateProduct.Name = "lblActivateProduct";
            lblActivateProduct.Size = new Size(224, 36);
            lblActivateProduct.TabIndex = 17;
            lblActivateProduct.Text = "Activate the product for full usage, assuming you already hold a serial number";
            lblActivateProduct.WordWrap = true;
            // 
            // btnCancel
            // 
            btnCancel.AccessibleRole = AccessibleRole.PushButton;
            btnCancel.Location = new Point(612, 12);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(26, 23);
            btnCancel.TabIndex = 19;
            btnCancel.Text = "X";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnPurchase
            // 
            btnPurchase.AccessibleRole = AccessibleRole.PushButton;
            btnPurchase.Image = Resources.Purchase1;
            btnPurchase.ImageFixedSize = new Size(48, 48);
            btnPurchase.Location = new Point(347, 417);
            btnPurchase.Name = "btnPurchase";
            btnPurchase.Size = new Size(54, 57);
            btnPurchase.TabIndex = 16;
            btnPurchase.Click += new EventHandler(btnPurchase_Click);
            // 
            // btnActivate
            // 
            btnActivate.AccessibleRole = AccessibleRole.PushButton;
            btnActivate.Image = Resources.Activate1;
            btnActivate.ImageFixedSize = new Size(48, 48);
            btnActivate.Location = new Point(31, 417);
            btnActivate.Name = "btnActivate";
            btnActivate.Size = new Size(54, 57);
            btnActivate.TabIndex = 15;
            btnActivate.Click += new EventHandler(btnActivate_Click);
            // 
            // PDFSnSLicenseExpiredFrm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Resources.PDF_S_S_Splash1;
            ClientSize = new Size(650, 500);
            Controls.Add(btnCancel);
            Controls.Add(lblPurchaseProduct);
            Controls.Add(lblActivateProduct);
            Controls.Add(btnPurchase);
            Controls.Add(btnActivate);
            Controls.Add(lblTrialLicense);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PDFSnSLicenseExpiredFrm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PDF Sign&Seal - License expired";
            Load += new EventHandler(PDFSnSLicenseExpiredFrm_Load);
            ResumeLayout(false);
        }
    }
}
