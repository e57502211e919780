using System;
using System.Windows.Forms;

using SSCProt;

namespace PDFSnSBizRules
{
    public partial class PDFSnSLicenseManager
    {
        /// <summary>
        /// Mask of every field of the floating-point control word the component may change.
        /// </summary>
        private const int ControlWordMask = 0xfffff;

        /// <summary>
        /// Validates the main license file and handles the result. An expired trial whose key file
        /// activation failed offers the license expired dialog.
        /// </summary>
        private bool ValidateLicense()
        {
            _logger.Info("Validating the license file.");
            _validating = true;
            // An earlier registration attempt must not let an expired trial pass this check.
            RegisteringProduct = false;
            int returnCode = -1;
            bool result = false;

            try
            {
                s_MTXLicenseManager.WaitOne();
                try
                {
                    this.SSCP = new SSCProtector();
                    this.SSCP.OnAttemptReleaseCP += new AttemptReleaseCPEventHandler(SSCP_OnAttemptReleaseCP);
                    this.SSCP.ValidateLicenseFile(MainLicenseFileName, MainLicenseFilePassword, FingerPrintOptionsCode, out returnCode);
                    _controlfp(DefaultCW, ControlWordMask);
                }
                finally
                {
                    s_MTXLicenseManager.ReleaseMutex();
                }

                result = HandleReturnCode(returnCode);
            }
            catch (System.Exception e)
            {
                _logger.Error(e, "Error occurred while validating the license", null);
                _licenseDetails.ErrorMessage = e.Message;
                if (_showGUI)
                {
                    MessageBox.Show(e.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                _validating = false;
            }

            if (!result && _showGUI && IsSerialNumberFileExists() &&
                (returnCode == (int)RETURNCODES.FALSE_LICENSE_EXPIRED || returnCode == (int)RETURNCODES.FALSE_NOT_AUTH_EXPIRED))
            {
                return ActivateExpiredLicense();
            }

            return result;
        }
    }
}
