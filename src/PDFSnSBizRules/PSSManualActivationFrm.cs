/*
 * Shows two read-only authorization codes and takes the matching activation codes, passing each in
 * turn to the license manager's ActivateLicenseUsingAuthorizationID. The caller must set
 * LicenseManager, RCPAuthorizationCode and FVAuthorizationCode before the form loads, because Load
 * copies the two codes into their boxes and replaces every caption with localized text. On
 * Activate Product, the release-copy-protection code is tried first, and the product-activation
 * code is tried only if HandleReturnCode accepts the first result. The form closes with
 * DialogResult.OK only when both results are accepted. HandleReturnCode turns each protection
 * return code into true, false or an exception, whose localized message the click handler shows
 * before refocusing the box that failed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PDFSnS;

namespace PDFSnSBizRules
{
    public partial class PSSManualActivationFrm : Form
    {
        /// <summary>
        /// Language manager singleton; its indexer returns the localized string for a resource key
        /// and supplies every caption and message on this form.
        /// </summary>
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        #region MODEL
        /// <summary>
        /// Write-only through the property below. If it is never set, the first activation call
        /// throws NullReferenceException, which the click handler catches and shows as an error
        /// box.
        /// </summary>
        private PDFSnSLicenseManager _LicenseManager;
        /// <summary>
        /// Read only in Load, so a value set after the form has loaded never reaches the text box.
        /// </summary>
        private string _RCPAuthorizationCode;
        private string _FVAuthorizationCode;

        /// <summary>
        /// Write-only property, so the form cannot hand its inputs back to the caller.
        /// </summary>
        public PDFSnSLicenseManager LicenseManager
        {
            set { _LicenseManager = value; }
        }

        public string RCPAuthorizationCode
        {
            set { _RCPAuthorizationCode = value; }
        }

        public string FVAuthorizationCode
        {
            set { _FVAuthorizationCode = value; }
        }

        #endregion

        #region CTOR
        public PSSManualActivationFrm()
        {
            // Also hooks up the Load, KeyPress and Activate Product Click handlers.
            InitializeComponent();
        }

        #endregion
   
        /// <summary>
        /// Called when Activate Product is clicked.
        /// </summary>      
        private void btnActivateProduct_Click(object sender, EventArgs e)
        {
            // Records whether the first code was accepted, so the catch block knows which box to
            // return focus to.
            bool bRCP = false;
            try
            {
                // The release-copy-protection activation code is always submitted first.
                int return_code = _LicenseManager.ActivateLicenseUsingAuthorizationID(txtRCPActivationCode.Text);
                // A false result, such as a connection failure or a deactivated license, ends the
                // click with no error box and no focus change, and the form stays open.
                if (HandleReturnCode(return_code))
                {
                    bRCP = true;
                    // Runs only after the first code succeeds. A failure here cannot undo the
                    // first activation.
                    return_code = _LicenseManager.ActivateLicenseUsingAuthorizationID(txtFVActivationCode.Text);
                    if (HandleReturnCode(return_code))
                    {
                        // DialogResult is set before Close so that a caller using ShowDialog
                        // receives OK.
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is the localized text built in HandleReturnCode, or the runtime's
                // own message for an unexpected exception.
                MessageBox.Show(ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                // If bRCP is true, the exception came from the second call, so the
                // product-activation box gets focus. Selecting its text lets the user overwrite
                // the code directly.
                if (bRCP)
                {
                    txtFVActivationCode.Focus();
                    txtFVActivationCode.SelectAll();
                }
                else
                {
                    txtRCPActivationCode.Focus();
                    txtRCPActivationCode.SelectAll();
                }
                return;
            }
        }

        /// <summary>
        /// Load runs once before the form is first shown, after the caller has set the model
        /// properties.
        /// </summary>
        private void PSSManualActivationFrm_Load(object sender, EventArgs e)
        {
            // A null or unset code leaves the box empty.
            txtRCPAuthorizationCode.Text = _RCPAuthorizationCode;
            txtFVAuthorizationCode.Text = _FVAuthorizationCode;

            // These localized strings replace the design-time texts set in InitializeComponent.
            this.Text = PLM["LBL_PSSLICENSEMA_MANUAL_ACTIVATION"];
            grpReleaseCopyProtection.Text = PLM["LBL_PSSLICENSEMA_AD_RCP"];
            lblRCPAuthorizationID.Text = PLM["LBL_PSSLICENSEMA_AUTHORIZATION_ID"];
            lblRCPActivationCode.Text = PLM["LBL_PSSLICENSEMA_ACTIVATION_CODE"];

            grpProductAvtivation.Text = PLM["LBL_PSSLICENSEMA_AD_APFV"];
            lblFVAuthorizationID.Text = PLM["LBL_PSSLICENSEMA_AUTHORIZATION_ID"];
            lblFVActivationCode.Text = PLM["LBL_PSSLICENSEMA_ACTIVATION_CODE"];            

            PDFSnS.BrandingInfo brandingInfo = BrandingInfo.Instance;
            // The note joins the localized instruction to the support address from the
            // BrandingInfo singleton, separated by a space.
            lblNoteAuthorizationID.Text = PLM["LBL_PSSLICENSEMA_NOTE_STEP1"] 
                + " " + brandingInfo.SupportAddress;

            btnActivateProduct.Text = PLM["BTN_PSSLICENSEMA_ACTIVATION_PRODUCT"];
        }



        /// <summary>
        /// Returns true to continue the activation sequence, or false to stop quietly after any
        /// message it has shown itself. For error codes it throws with a localized message. Several
        /// FALSE_ codes still return true here, so the caller treats them as success.
        /// </summary>
        private bool HandleReturnCode(int return_code)
        {
            // The cast does not check the value; a number matching no listed member falls to the
            // default branch.
            SSCProt.RETURNCODES status_code = (SSCProt.RETURNCODES)return_code;
            switch (status_code)
            {
                #region
                case SSCProt.RETURNCODES.TRUE_NON_EXPIRY:
                    {
                        // Only this success case shows a confirmation, so it can appear twice if
                        // both calls return it.
                        MessageBox.Show(PLM["MSG_PSSLICENSEMA_PRODUCT_ACTIVATED"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                // Accepted without any message.
                case SSCProt.RETURNCODES.TRUE_EXPIRY: 
                    {
                        return true;
                    }
                case SSCProt.RETURNCODES.TRUE_CODE_ACTIVATED:
                case SSCProt.RETURNCODES.TRUE_CODE_VALID:
                case SSCProt.RETURNCODES.TRUE_CHECKED_IN:
                case SSCProt.RETURNCODES.TRUE_CODE_GENERATED:
                case SSCProt.RETURNCODES.TRUE_LICENSE_DEACTIVATED:
                case SSCProt.RETURNCODES.TRUE_CONNECTED:
                    return true;
                case SSCProt.RETURNCODES.FALSE_INSTALL_DATE_INVALID:
                        throw new Exception(PLM["MSG_INSTALL_DATE_INVALID"]);
                case SSCProt.RETURNCODES.FALSE_NOT_VIRGIN_INSTALL:
                    // Codes without specific wording get the generic unknown-error text plus the
                    // vendor error-code label and the raw integer from ToString, so the exact code
                    // can be reported.
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                        
                case SSCProt.RETURNCODES.FALSE_LFS_NOT_CORROBORRATE:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                // An expired license is still treated as an accepted result and lets the sequence
                // continue.
                case SSCProt.RETURNCODES.FALSE_LICENSE_EXPIRED:
                    return true;
                case SSCProt.RETURNCODES.FALSE_MISSING_MAIN_LF:
                    throw new Exception(PLM["MSG_MISSING_MAIN_LF"]);
                case SSCProt.RETURNCODES.FALSE_MAIN_LF_CORRUPT:
                    throw new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]);                    
                case SSCProt.RETURNCODES.FALSE_CODE_NOT_ACTIVATED:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                    
                case SSCProt.RETURNCODES.FALSE_WAITING_FOR_CODE:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_CLOCK_TURNED_BACK:
                    throw new Exception(PLM["MSG_FALSE_CLOCK_TURNED_BACK"]);

                case SSCProt.RETURNCODES.FALSE_LICENSE_DEACTIVATED:
                    {
                        // The three message parts are joined with blank lines. Returning false
                        // stops the sequence without an exception, so focus is not moved.
                        MessageBox.Show(
                            PLM["LDA_MSG_LICENSE_DEACTIVATED_PART_I"] 
                            + "\r\n\r\n" + PLM["LDA_MSG_LICENSE_DEACTIVATED_PART_II"] 
                            + "\r\n\r\n" + PLM["LDA_MSG_LICENSE_DEACTIVATED_PART_III"], 
                            PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                case SSCProt.RETURNCODES.FALSE_REFUSE_TO_DEACTIVATE:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_NO_DEACTIVATE_ID:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_DEACTIVATION_ID_ONLY:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_SYSTEM_NOT_AUTHORIZED:
                    throw new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]);
                case SSCProt.RETURNCODES.FALSE_LICENSE_NEEDS_RECOVERY:
                    throw new Exception(PLM["MSG_LICENSE_NEEDS_RECOVERY"]);
                case SSCProt.RETURNCODES.FALSE_CODE_OUT_OF_RANGE:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_PRECONDITION_NOT_MET:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                
                // Both not-authorized cases, expired or not, are accepted here.
                case SSCProt.RETURNCODES.FALSE_NOT_AUTH_NOT_EXPIRED:
                    {
                        return true;
                    }
                case SSCProt.RETURNCODES.FALSE_NOT_AUTH_EXPIRED:
                    {
                        return true;
                    }
                case SSCProt.RETURNCODES.FALSE_NOT_AUTH_CLOCK_TURNED_BACK:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                    
                case SSCProt.RETURNCODES.FALSE_MLF_ACCESS_DENIED:
                    throw new Exception(PLM["MSG_MLF_ACCESS_DENIED"]);
                case SSCProt.RETURNCODES.FALSE_MLF_READONLY:
                    throw new Exception(PLM["MSG_MLF_READONLY"]);
                case SSCProt.RETURNCODES.FALSE_AF_VK_ACCESS_DENIED:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                    
                case SSCProt.RETURNCODES.FALSE_AF_READONLY:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                    
                case SSCProt.RETURNCODES.FALSE_CODE_INVALID_BAD_ID:
                    throw new Exception(PLM["MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE"]);
                case SSCProt.RETURNCODES.FALSE_CODE_INVALID_BAD_FP:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] + 
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_CODE_INVALID_EXPIRED_SL:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_CODE_INVALID_SINGLE_USE:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_CODE_INVALID_FORMAT:
                    throw new Exception(PLM["MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE"]);
                case SSCProt.RETURNCODES.FALSE_CODE_INVALID_PASSWORD:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_LICENSE_NOT_INITIALIZED:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case SSCProt.RETURNCODES.FALSE_NOT_VALID_HOST_APP:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                    
                case SSCProt.RETURNCODES.FALSE_NO_SN:
                    throw new Exception(PLM["MSG_NO_SERIAL_NUMBER_PROVIDED"]);
                case SSCProt.RETURNCODES.FALSE_INVALID_SN:
                    throw new Exception(PLM["MSG_INVALID_SERIAL_NO"]);
                case SSCProt.RETURNCODES.FALSE_NO_CHECKPOINT_URL:
                    throw new Exception(PLM["MSG_NO_CS_URL"]);
                case SSCProt.RETURNCODES.FALSE_CONNECTION_FAILURE:
                    // Connection failure stops the sequence with no message at all, leaving the
                    // form open.
                    return false;
                case SSCProt.RETURNCODES.FALSE_NO_ACTIVATIONS:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());                    
                case SSCProt.RETURNCODES.FALSE_INTERNAL_FAILURE:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                                PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                // Catches any value not listed above, including integers that match no enum
                // member.
                default:
                    throw new Exception(PLM["MSG_UNKNOWN_ERROR"] +
                                            PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                #endregion                
            }
        }

        private void PSSManualActivationFrm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is on, so the form gets the Esc key even while a text box has focus.
            if(e.KeyChar == (char)Keys.Escape)
            {
                // Closing by Esc never sets DialogResult to OK, so a ShowDialog caller does not
                // see a successful activation.
                this.Close();
            }
        }

    }
}
