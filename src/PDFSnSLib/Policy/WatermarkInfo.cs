using System.Drawing;

namespace PDFSnSLib.Policy
{
    /// <summary>
    /// A text or image watermark put on pages FromPage to ToPage.
    /// </summary>
    public class WatermarkInfo
    {
        public int Opacity { get; set; }

        public int FromPage { get; set; }

        public int ToPage { get; set; }

        public bool Under { get; set; }

        public RectangleF WatermarkBounds { get; set; }

        public RectangleF ContainerBounds { get; set; }

        public bool IsImage { get; set; }

        public Font Font { get; set; }

        public string Text { get; set; }

        public Color TextColor { get; set; }

        public string ImagePath { get; set; }
    }
}
