using PDFSnS;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks for the serial number of a manually activated license that is being deactivated: the
    /// serial number dialog with the deactivation texts.
    /// </summary>
    public class PDFSnSLicenseDeActivationFrm : PDFSnSLicenseActivationFrm
    {
        public PDFSnSLicenseDeActivationFrm()
        {
            this.Text = PLM["PSS_LDP_MAIN_TITLE"];
            this.lblLicense.Text = PLM["PSS_LDP_LBL_SERIAL_NUMBER"];
        }
    }
}
