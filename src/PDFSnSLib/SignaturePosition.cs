using System.Drawing;

namespace PDFSnSLib
{
    /// <summary>
    /// Where a signature goes: a named place (or a free Rect, measured from the page's top-left
    /// corner) on the pages Page names; Pages lists the page numbers of a page list.
    /// </summary>
    public class SignaturePosition
    {
        /// <summary>
        /// The callers spell these three ways; the aliases keep one value for each meaning.
        /// </summary>
        public enum PageType
        {
            FIRST,
            LAST,
            ALL,
            ANY,
            First = FIRST,
            Last = LAST,
            All = ALL,
            Specify = ANY,
            LastPage = LAST,
            Custom = ANY
        }

        /// <summary>
        /// CUSTOM (alias Preffered) is a free rectangle; the others are 200x100 fixed places.
        /// </summary>
        public enum DefaultSignaturePosition
        {
            TOP_LEFT,
            TOP_RIGHT,
            CENTER,
            BOTTOM_LEFT,
            BOTTOM_RIGHT,
            CUSTOM,
            TopLeft = TOP_LEFT,
            TopRight = TOP_RIGHT,
            Center = CENTER,
            BottomLeft = BOTTOM_LEFT,
            BottomRight = BOTTOM_RIGHT,
            Preffered = CUSTOM
        }

        public SignaturePosition()
        {
        }

        public SignaturePosition(PageType page, int[] pages)
        {
            Page = page;
            Pages = pages;
        }

        public DefaultSignaturePosition Position { get; set; }

        public RectangleF Rect { get; set; }

        public PageType Page { get; set; }

        public int[] Pages { get; set; }
    }
}
