/*
 * Draws the tablet's pen strokes into a white bitmap shown in the picture box. SetWacomBG creates
 * that bitmap and sizes the form around it, so it has to be called before the first stroke, Clear
 * or GetSignatureImage, which otherwise find _signature null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SignatureTabletDevice;

namespace PDFSnSBizRules.STUTablet
{
    /// <summary>
    /// Captures a handwritten signature on the signature tablet: the pen's strokes are drawn into
    /// an image of the size SetWacomBG gives.
    /// </summary>
    public partial class WacomFrom : Form
    {
        PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        private readonly SignatureTablet _tablet = new SignatureTablet();
        private Bitmap _signature;

        public WacomFrom()
        {
            InitializeComponent();
            Text = PLM["DLG_WACOM_TITLE"];
            btnOk.Text = PLM["CSA_BTN_OK"];
            btnClear.Text = PLM["BTN_CLEAR"];
            btnCancel.Text = PLM["BTN_CANCEL"];
            _tablet.Stroke += tablet_Stroke;
        }

        public bool IsDeviceConnected()
        {
            return _tablet.IsAttached();
        }

        public void SetWacomBG(Size size)
        {
            _signature = new Bitmap(size.Width, size.Height);
            picSignature.Size = size;
            // The picture sits 12 pixels in with the buttons below it; a 400x150 size gives a
            // client area at least 424 wide and exactly 211 high.
            ClientSize = new Size(Math.Max(size.Width + 24, ClientSize.Width), size.Height + 61);
            picSignature.Image = _signature;
            ClearSignature();
        }

        public Image GetSignatureImage()
        {
            // Returns the bitmap shown in the picture box itself, not a copy, so strokes drawn
            // later also change it.
            return _signature;
        }

        private void ClearSignature()
        {
            using (Graphics g = Graphics.FromImage(_signature))
            {
                g.Clear(Color.White);
            }

            picSignature.Invalidate();
        }

        private void tablet_Stroke(PointF from, PointF to)
        {
            using (Graphics g = Graphics.FromImage(_signature))
            {
                // Stroke points are multiplied by the bitmap size, so they are taken as fractions
                // of it: (0.5, 0.25) on a 200x100 bitmap lands at (100, 25).
                g.DrawLine(Pens.Black, from.X * _signature.Width, from.Y * _signature.Height, to.X * _signature.Width, to.Y * _signature.Height);
            }

            // Invalidate makes the picture box repaint the changed bitmap.
            picSignature.Invalidate();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearSignature();
        }
    }
}
