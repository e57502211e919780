/*
 * A dialog that asks for a PDF's password and takes its texts from the language table. Callers
 * read Password after it closes, since the text box keeps what was typed.
 */
using System;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Asks for the password of a protected PDF.
    /// </summary>
    public partial class PDFSnSPasswordfrm : Form
    {
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public PDFSnSPasswordfrm()
        {
            InitializeComponent();
            this.Text = PLM["DOCPASS_TITLE"];
            this.lblPassword.Text = PLM["DOCPASS_LBL_PASSWORD"];
            this.btnOK.Text = PLM["CSA_BTN_OK"];
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }

        private void PDFSnSPasswordfrm_Shown(object sender, EventArgs e)
        {
            // Selecting any text first means typing on open replaces it rather than adding to it.
            txtPassword.SelectAll();
            txtPassword.Focus();
        }
    }
}
