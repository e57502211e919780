/*
 * Shows an upgrade message and, on Download, fetches DownloadURL into the temporary folder through
 * DownloadManager, then reports success with the saved path or failure. Success sets DialogResult
 * to OK; failure leaves the form open so the user can try again or cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PDFSnS;

namespace PDFSnSBizRules.Upgrade
{
    /// <summary>
    /// Shows the upgrade server's message; Download fetches DownloadURL into the temporary folder
    /// with the default progress form and reports whether it succeeded.
    /// </summary>
    public partial class PSSUpgradeForm : Form
    {
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public string UpgradeMessage
        {
            get { return txtUpgradeMessage.Text; }
            set { txtUpgradeMessage.Text = value; }
        }

        public string DownloadURL { get; set; }
        public long UpgradeID { get; set; }

        public PSSUpgradeForm()
        {
            InitializeComponent();
            this.Text = PLM["DLG_PU_UPGRADE_TITLE"];
            this.btnDownload.Text = PLM["BTN_PU_DOWNLOAD"];
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            DownloadManager downloadManager = new DownloadManager();
            downloadManager.LoadPSSProxySettings();
            downloadManager.DownloadUri = DownloadURL;
            // The file name is the last segment of the URL's path without its query, so a path
            // ending in /files/setup.exe gives setup.exe in the temp folder; a null or relative
            // DownloadURL makes the Uri constructor throw.
            downloadManager.DestinationPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(DownloadURL).LocalPath));
            downloadManager.DownloadFileShowProgressDef();

            if (downloadManager.DownloadedSuccessful)
            {
                MessageBox.Show(PLM["MSG_PU_DOWNLOAD_SUCCESSFUL"] + "\r\n" + downloadManager.DestinationPath, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(PLM["MSG_PU_DOWNLOAD_FAILED"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
