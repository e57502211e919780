using System.Windows.Forms;
using PDFSnS;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Asks the user to confirm the deactivation of the license on this computer.
    /// </summary>
    public partial class LicenseDeactivationConfirmationForm : Form
    {
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public LicenseDeactivationConfirmationForm()
        {
            InitializeComponent();
            this.Text = PLM["PSS_LDP_MAIN_TITLE"];
            this.lblConfirmation.Text = PLM["PSS_LDP_CONFIRMATION_MESSAGE_1"] + "\r\n\r\n" + PLM["PSS_LDP_CONFIRMATION_MESSAGE_2"];
            this.btnOK.Text = PLM["CSA_BTN_OK"];
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }
    }
}
