/*
 * Previews a signature appearance on a scaled outline of a page. The constructor turns the
 * signature location into a rectangle in page points with GetSignatureRect. DrawPage then scales
 * that rectangle and the page outline to fit the picture box and paints the appearance image into
 * the rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// Shows a signature appearance where it would go on a page: a fixed place (its FixedSize,
    /// 200x100 when none, flush with the named corner or centred) or a preferred signature's
    /// Position, measured in points from the page's top-left corner, on the outline of a Letter
    /// page.
    /// </summary>
    public partial class PDFSnSViewAppearance : Form
    {
        /// <summary>
        /// Both the corner offsets and the drawing scale are worked out from this size.
        /// </summary>
        static readonly SizeF _pageSize = new SizeF(612, 792);
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public PDFSnSViewAppearance(Image image, object sigLocation)
        {
            InitializeComponent();
            this.Text = PLM["VIEWAPP_TITLE"];
            this.btnClose.Text = PLM["BTN_CLOSE"];
            picPage.Image = DrawPage(image, GetSignatureRect(sigLocation));
        }

        static RectangleF GetSignatureRect(object sigLocation)
        {
            PreferredSignature prefSig = sigLocation as PreferredSignature;
            if (prefSig != null)
                return new RectangleF((float)prefSig.Position.X, (float)prefSig.Position.Y, (float)prefSig.Position.Width, (float)prefSig.Position.Height);

            // Any other object type fails this cast. A null location passes it and fails when
            // FixedSize is read.
            FixedSignature fixedSig = (FixedSignature)sigLocation;
            SizeF size = fixedSig.FixedSize == null ? new SizeF(200, 100) : new SizeF(fixedSig.FixedSize.Width, fixedSig.FixedSize.Height);
            // These offsets put the box flush with the right or bottom edge; with the 200x100
            // default, right = 612 - 200 = 412 and bottom = 792 - 100 = 692.
            float right = _pageSize.Width - size.Width;
            float bottom = _pageSize.Height - size.Height;
            switch (fixedSig.Name)
            {
                case FixedSignatureName.TopLeft:
                    return new RectangleF(new PointF(0, 0), size);
                case FixedSignatureName.TopRight:
                    return new RectangleF(new PointF(right, 0), size);
                case FixedSignatureName.BottomLeft:
                    return new RectangleF(new PointF(0, bottom), size);
                case FixedSignatureName.BottomRight:
                    return new RectangleF(new PointF(right, bottom), size);
                default:
                    // Any other name centres the box; with the default size it sits at (206, 346).
                    return new RectangleF(new PointF(right / 2, bottom / 2), size);
            }
        }

        Bitmap DrawPage(Image image, RectangleF sigRect)
        {
            // One pixel comes off each side so the outline's right and bottom edges stay inside
            // the bitmap, and the smaller ratio keeps the whole page in view; at 307x397 the scale
            // is min(306/612, 396/792) = 0.5.
            float scale = Math.Min((picPage.Width - 1) / _pageSize.Width, (picPage.Height - 1) / _pageSize.Height);
            Bitmap page = new Bitmap(picPage.Width, picPage.Height);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 0, 0, _pageSize.Width * scale, _pageSize.Height * scale);
                RectangleF rect = new RectangleF(sigRect.X * scale, sigRect.Y * scale, sigRect.Width * scale, sigRect.Height * scale);
                g.DrawImage(image, rect);
                // The gray border is drawn after the image so it shows over the image's edges.
                g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
            }
            return page;
        }
    }
}
