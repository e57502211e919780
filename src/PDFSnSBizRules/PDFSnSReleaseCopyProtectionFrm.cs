/*
 * Runs the trial-license dialog, which shows a usage bar and count and offers three choices:
 * continue the trial, activate, or purchase. Before showing it, the caller sets ExecutionLimit,
 * ExecutionPerformed, LicenseExpired and LicenseManager, because the Load handler and the activate
 * handler read them. The caller reads DialogResult and Operation after it closes. Screen text
 * comes from PSSLanguageManager keys. Each image shares its click handler with its label and puts
 * its hover text into lblTooltip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnS;


namespace PDFSnSBizRules
{
    public partial class PDFSnSReleaseCopyProtectionFrm : Form
    {
      public enum LicenseOperation
      {
         ContinueEvaluation,
         ActivateLicense,
         PurchaseProduct
      }

      /// <summary>
      /// Read only in the Load handler, so both must be set before the form is shown.
      /// </summary>
      public  int ExecutionLimit;
      public  int ExecutionPerformed;

      /// <summary>
      /// Used by the activate handlers and must be set before the user clicks Activate.
      /// </summary>
      private PDFSnSLicenseManager _licenseManager = null;
      /// <summary>
      /// In the shown handlers Operation is only ever set to ContinueEvaluation, so a caller must
      /// combine it with DialogResult.
      /// </summary>
      private LicenseOperation     _licenseOperation = LicenseOperation.ContinueEvaluation;
      private bool                 _bLicenseExpired = false;
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

      public bool LicenseExpired
      {
        set
        {
          _bLicenseExpired = value;
        } 

      }
      public PDFSnSLicenseManager LicenseManager
      {
         set
         { 
             _licenseManager = value; 
         }
      }

      public LicenseOperation Operation
      {
        get{ return _licenseOperation;}                  
      }

      public PDFSnSReleaseCopyProtectionFrm()
      {
         InitializeComponent();
         lblTooltip.Text = "";
      }

      private void PDFSnSReleaseCopyProtectionFrm_Load(object sender, EventArgs e)
      {
        prgBarUsage.Maximum = ExecutionLimit;
        prgBarUsage.Value   = ExecutionPerformed;

        int AvailableExecutions = ExecutionLimit - ExecutionPerformed;
        
        // Example: limit 30 and 29 performed leaves 1, so the bar uses the Error colour; 2 or more
        // left uses Paused.
        if(AvailableExecutions > 1)
        {
            prgBarUsage.ColorTable = eProgressBarItemColor.Paused;
        }
        else
        {
            prgBarUsage.ColorTable = eProgressBarItemColor.Error;
        }
             

        // Past the limit, the label shows how many were used instead of how many remain.
        if(ExecutionPerformed > ExecutionLimit)
        {
            lblUsageLeft.Text = PLM["RCP_LBL_TRIAL_USAGE_CONSUMED"] + " " +
                                           ExecutionPerformed.ToString() + " " +  PLM["RCP_LBL_TRIAL_USAGE_CONSUMED_DAYS"];
        }
        else
        {
          // Remaining is raised by one unless nothing has been used yet. Example with a limit of
          // 30: 10 used gives 20 and shows 21; 0 used shows 30; 30 used gives 0 and shows 1.
          if (AvailableExecutions != ExecutionLimit)
          {
              AvailableExecutions++;
          }

          lblUsageLeft.Text = AvailableExecutions + " " + PLM["RCP_LBL_TRIAL_DAYS_LEFT"];
        }

        // This overwrites lblTrialLicense.Text, so the expired message below must be set after
        // this call.
        PopulateMultilingualStrings( );

        if(_bLicenseExpired)
        {
          // This blocks only the continue path. X, Escape and activation can still close the
          // dialog.
          lblContinue.Enabled    = imgContinue.Enabled = false;
          imgContinue.Image      = Properties.Resources.Continue_Disabled;
          string message         =  PLM["RCP_LBL_TRIAL_LICENSE_EXPIRED_PART_I"] +
                                    "\n" + PLM["RCP_LBL_TRIAL_LICENSE_EXPIRED_PART_II"] + " " +
                                    PLM["RCP_LBL_TRIAL_LICENSE_EXPIRED_PART_III"];
          lblTrialLicense.Text   = message;
          lblTrialLicense.ForeColor = Color.Red;

        }


        // Set last so these texts win over the designer defaults.
        lblContinue.Text       = PLM["RCP_LBL_CONTINUE"];
        lblPurchase.Text       = PLM["RCP_LBL_PURCHASE"];
        lblActivate.Text       = PLM["RCP_LBL_ACTIVATE"];

    }

      private void PopulateMultilingualStrings()
      {
          this.Text           = PLM["RCP_TITLE"];
          lblTrialLicense.Text= PLM["RCP_LBL_TRIAL_LICENSE"];
          BTN_X.Tooltip       = PLM["BTN_CLOSE"];
      }

      private void btnContinue_Click(object sender, EventArgs e)
      {
          _licenseOperation =   LicenseOperation.ContinueEvaluation;
          DialogResult      =   DialogResult.OK;
          Close();
      }

      private void btnActivate_Click(object sender, EventArgs e)
      {
          // Hides the dialog while registration runs. If registration fails, the dialog is shown
          // again so the user can pick another option.
          Visible = false;
         if( _licenseManager.RegisterProduct() )
         {
             DialogResult = DialogResult.OK;
             Close();
         }
         else
         {
           Visible = true;
         }

      }

      private void btnPurchase_Click(object sender, EventArgs e)
      {  
          // Opens the ordering target through the shell and leaves the dialog open.
          Process.Start(BrandingInfo.Instance.OrderingInformnation);
      }

      private void btnCancel_Click(object sender, EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
         Close();
      }

      private void BTN_X_Click(object sender, EventArgs e)
      {
          // BTN_X is also the CancelButton, so pressing Escape runs this handler as well.
          DialogResult = DialogResult.Cancel;
          Close();
      }

      private void imgContinue_Click(object sender, EventArgs e)
      {
          _licenseOperation = LicenseOperation.ContinueEvaluation;
          DialogResult = DialogResult.OK;
          Close();
      }

      private void imgPurchase_Click(object sender, EventArgs e)
      {
          Process.Start(BrandingInfo.Instance.OrderingInformnation);
      }

      private void imgActivate_Click(object sender, EventArgs e)
      {
          Visible = false;
          if (_licenseManager.RegisterProduct())
          {
              DialogResult = DialogResult.OK;
              Close();
          }
          else
          {
              Visible = true;
          }
      }

      /// <summary>
      /// Hover text appears in lblTooltip, and the MouseLeave handlers clear it.
      /// </summary>
      private void imgContinue_MouseEnter(object sender, EventArgs e)
      {
          lblTooltip.Text = PLM["RCP_LBL_CONTINUE"];
      }

      private void imgPurchase_MouseEnter(object sender, EventArgs e)
      {
          lblTooltip.Text = PLM["RCP_LBL_PURCHASE"];
      }

      private void imgActivate_MouseEnter(object sender, EventArgs e)
      {
          lblTooltip.Text = PLM["RCP_LBL_ACTIVATE"];
      }

      private void imgContinue_MouseLeave(object sender, EventArgs e)
      {
          lblTooltip.Text = "";
      }

      private void imgPurchase_MouseLeave(object sender, EventArgs e)
      {
          lblTooltip.Text = "";
      }

      private void imgActivate_MouseLeave(object sender, EventArgs e)
      {
          lblTooltip.Text = "";
      }

       private void PDFSnSReleaseCopyProtectionFrm_KeyPress(object sender, KeyPressEventArgs e)
       {
           // KeyPreview is on, so the form sees this key first. DialogResult is not set here, so a
           // modal dialog closed this way reports Cancel.
           if (e.KeyChar == (char)Keys.Escape)
           {
               this.Close();
           }
       }
    }
}
