/*
 * Serial number prompt whose texts come from the language manager; PDFSnSLicenseDeActivationFrm
 * reuses it with other texts.
 */
using System.Windows.Forms;
using PDFSnS;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks for the serial number the product is activated with.
    /// </summary>
    public partial class PDFSnSLicenseActivationFrm : Form
    {
        protected PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public string License
        {
            get { return txtLicense.Text; }
        }

        public PDFSnSLicenseActivationFrm()
        {
            // Must run first, because it creates the controls that the texts below are set on.
            InitializeComponent();
            this.Text = PLM["LA_TITLE"];
            this.lblLicense.Text = PLM["LA_LBL_SERIAL_NUMBER"];
            this.btnOK.Text = PLM["CSA_BTN_OK"];
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }
    }
}
