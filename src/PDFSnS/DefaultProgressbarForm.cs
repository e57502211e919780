/*
 * A small fixed dialog that shows download progress and lets the user cancel; DownloadManager
 * drives it through its IProgressbar interface. The manager subscribes SetValue, Stop and
 * InterruptAndAbort to its progress, finished and aborted events and then waits on ShowDialog.
 * SetValue and Increment rewrite the title as the localized base title plus a percentage.
 * Cancelling, by button or Escape, asks for confirmation, sets the Cancel result and closes the
 * form, which is how the caller learns the user stopped the download.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDFSnS
{
    public class DefaultProgressbarForm : Form, DownloadManager.IProgressbar
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDescription;

        PSSLanguageManager PLM = PSSLanguageManager.Instance;
        public int ProgressValue
        {
            get { return this.progressBar1.Value; }
            set { this.progressBar1.Value = value; }
        }

        public int MaxValue
        {
            get { return this.progressBar1.Maximum; }
            set { this.progressBar1.Maximum = value; }
        }

        public int MinValue
        {
            get { return this.progressBar1.Minimum; }
            set { this.progressBar1.Minimum = value; }
        }
        /// <summary>
        /// The localized title saved by LoadStrings. Each progress update rebuilds the title from
        /// it, so the percentage suffix is replaced instead of appended again.
        /// </summary>
        private string _originalTitle = "";
        public String Description
        {
            get { return lblDescription.Text; }
            set { this.lblDescription.Text = value; this.lblDescription.Invalidate(); }
        }

        public DefaultProgressbarForm()
        {
            InitializeComponent();
            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = 100;
            LoadStrings();

        }

        /// <summary>
        /// Blocks the calling thread in a modal ShowDialog until the form closes.
        /// </summary>
        public void ThreadFunc()
        {
            ShowDialog();
        }

        public void LoadStrings()
        {
            this.Text = PLM["DLG_PROGRESS_BAR_TITLE"];
            this._originalTitle = this.Text;
            // DownloadManager appends a newline and the download URI to this text before showing
            // the form.
            this.lblDescription.Text = "Downloading the PDF from: ";
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }
        
        public void Start()
        {
            this.progressBar1.Value = this.progressBar1.Minimum;

            this.ShowDialog();
        }

        public void StartAsync()
        {
            this.progressBar1.Value = this.progressBar1.Minimum;

            this.Show();
        }

        public void Stop()
        {
            // Keeps a Cancel result already set by the cancel button or InterruptAndAbort, and
            // otherwise marks OK. A modal ShowDialog then returns this value to its caller.
            if (DialogResult != DialogResult.Cancel) DialogResult = DialogResult.OK;
            this.Close();
        }

        public void InterruptAndAbort(string errorString)
        {
            // The error text is not displayed. Setting Cancel before Stop makes ShowDialog report
            // the download as cancelled.
            DialogResult = DialogResult.Cancel;
            this.Stop();
        }

        public void Increment(int value)
        {
            // ProgressBar.Increment clamps the value to Minimum..Maximum, so steps that overshoot
            // stop at the ends.
            this.progressBar1.Increment(value);
            this.Text = this._originalTitle + " (" + GetProgressPercentage() + "%)";
            this.progressBar1.Invalidate();
        }

        private int GetProgressPercentage()
        {
            // The percentage is Value divided by the span, times 100, truncated: with Minimum 0,
            // Maximum 100 and Value 37 the title shows 37%; with Maximum 200 and Value 50 it shows
            // 25%. An empty or inverted range shows 0 instead of dividing by zero.
            if (progressBar1.Minimum < progressBar1.Maximum)
                return (int)(((float)progressBar1.Value / (float)(progressBar1.Maximum - progressBar1.Minimum)) * 100d);
            return 0;
        }

        public void SetValue(int value)
        {
            // Unlike Increment, assigning Value throws ArgumentOutOfRangeException when the value
            // is outside Minimum..Maximum. DownloadManager passes percentages, which fit the
            // 0..100 range set in the constructor.
            this.progressBar1.Value = value;
            this.Text = this._originalTitle + " (" + GetProgressPercentage() + "%)";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult confirmationResult = MessageBox.Show("Are you sure you want to cancel the download?", "PDF Sign&Seal downloader", MessageBoxButtons.YesNo);
            // Any answer but Yes leaves the dialog open and the download running.
            if (confirmationResult != DialogResult.Yes)
                return;

            DialogResult = DialogResult.Cancel;
            this.Stop();

        }

        private void DefaultProgressbarForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The Escape key goes through the same confirmation as the button.
            if (e.KeyChar == (char)Keys.Escape)
                btnCancel_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 40);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(503, 22);
            this.progressBar1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(440, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(503, 25);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Downloading...";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblDescription.UseCompatibleTextRendering = true;
            // 
            // DefaultProgressbarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(527, 109);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultProgressbarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DefaultProgressbarForm";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DefaultProgressbarForm_KeyPress);
            this.ResumeLayout(false);
        }
    }
}
