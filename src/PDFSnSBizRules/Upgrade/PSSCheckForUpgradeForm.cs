using System;
using System.Threading;
using System.Windows.Forms;
using PDFSnS;

namespace PDFSnSBizRules.Upgrade
{
    /// <summary>
    /// Shows the checking state while PSSUpgradeManagerWorkerThread asks the upgrade server with
    /// the details of UpgradeManager; the worker stores the answer here and closes the form with
    /// OK. Closing it earlier tells the worker to stop.
    /// </summary>
    public partial class PSSCheckForUpgradeForm : Form
    {
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        private ManualResetEvent _StopThread = new ManualResetEvent(false);
        private ManualResetEvent _ThreadStopped = new ManualResetEvent(false);

        public PSSUpgradeManager UpgradeManager { get; set; }
        public bool HasUpgrade { get; internal set; }
        public string WebServiceUpgradeMessage { get; internal set; }
        public string DownloadURL { get; internal set; }
        public long UpgradeID { get; internal set; }
        public long ReturnCode { get; internal set; }

        public PSSCheckForUpgradeForm()
        {
            InitializeComponent();
            this.Text = PLM["DLG_PU_CHECK_TITLE"];
            this.lblChecking.Text = PLM["LBL_DLG_PU_CHECKING"];
        }

        private void PSSCheckForUpgradeForm_Shown(object sender, EventArgs e)
        {
            PSSUpgradeManagerWorkerThread worker = new PSSUpgradeManagerWorkerThread(_StopThread, _ThreadStopped, this);
            Thread thread = new Thread(new ThreadStart(worker.Run));
            thread.IsBackground = true;
            thread.Start();
        }

        private void PSSCheckForUpgradeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _StopThread.Set();
        }
    }
}
