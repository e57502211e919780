using System.Windows.Forms;
using PDFSnS;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks for the serial number of a manually activated license that is being deactivated.
    /// </summary>
    public partial class PDFSnSLicenseDeActivationFrm : Form
    {
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public string License
        {
            get { return txtLicense.Text; }
        }

        public PDFSnSLicenseDeActivationFrm()
        {
            InitializeComponent();
            this.Text = PLM["PSS_LDP_MAIN_TITLE"];
            this.lblLicense.Text = PLM["PSS_LDP_LBL_SERIAL_NUMBER"];
            this.btnOK.Text = PLM["CSA_BTN_OK"];
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }
    }
}
