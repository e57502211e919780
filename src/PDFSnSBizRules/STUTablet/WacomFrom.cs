using System;
using System.Drawing;
using System.Windows.Forms;
using wgssSTU;

namespace PDFSnSBizRules.STUTablet
{
    /// <summary>
    /// Captures a handwritten signature on the Wacom STU tablet: the pen's strokes are drawn into
    /// an image of the size SetWacomBG gives.
    /// </summary>
    public partial class WacomFrom : Form
    {
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        private readonly Tablet _tablet = new Tablet();
        private ICapability _capability;
        private Bitmap _signature;
        private Point? _lastPoint;

        public WacomFrom()
        {
            InitializeComponent();
            Text = PLM["DLG_WACOM_TITLE"];
            btnOk.Text = PLM["CSA_BTN_OK"];
            btnClear.Text = PLM["BTN_CLEAR"];
            btnCancel.Text = PLM["BTN_CANCEL"];
            _tablet.onPenData += tablet_PenData;
        }

        /// <summary>
        /// Connects to the first tablet attached; false when there is none.
        /// </summary>
        public bool IsDeviceConnected()
        {
            var usbDevices = new UsbDevices();
            if (usbDevices.Count == 0)
            {
                return false;
            }

            _tablet.usbConnect(usbDevices[0], true);
            _capability = _tablet.getCapability();
            return true;
        }

        public void SetWacomBG(Size size)
        {
            _signature = new Bitmap(size.Width, size.Height);
            picSignature.Size = size;
            ClientSize = new Size(Math.Max(size.Width + 24, ClientSize.Width), size.Height + 61);
            picSignature.Image = _signature;
            ClearSignature();
        }

        public Image GetSignatureImage()
        {
            return _signature;
        }

        private void ClearSignature()
        {
            using (Graphics g = Graphics.FromImage(_signature))
            {
                g.Clear(Color.White);
            }

            _lastPoint = null;
            picSignature.Invalidate();
        }

        /// <summary>
        /// Tablet units are scaled to the image; a stroke runs while the pen touches (sw 1).
        /// </summary>
        private void tablet_PenData(IPenData penData)
        {
            var point = new Point(
                penData.x * _signature.Width / _capability.tabletMaxX,
                penData.y * _signature.Height / _capability.tabletMaxY);
            if (penData.sw != 0 && _lastPoint != null)
            {
                using (Graphics g = Graphics.FromImage(_signature))
                {
                    g.DrawLine(Pens.Black, _lastPoint.Value, point);
                }

                picSignature.Invalidate();
            }

            _lastPoint = penData.sw != 0 ? point : (Point?)null;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearSignature();
        }

        private void WacomFrom_FormClosed(object sender, FormClosedEventArgs e)
        {
            _tablet.disconnect();
        }
    }
}
