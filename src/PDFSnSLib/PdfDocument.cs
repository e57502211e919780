using System.Drawing;
using System.Text;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    /// <summary>
    /// An opened PDF file; a null or empty password opens it without one.
    /// </summary>
    public class PdfDocument
    {
        /// <summary>
        /// NotCertified is the default, so a document of unknown level counts as not certified.
        /// </summary>
        public enum CertifyLevel
        {
            NotCertified,
            Owner,
            MinimalChanges
        }

        private readonly PdfReader _reader;

        public PdfDocument(string fileName, string password)
        {
            _reader = OpenReader(fileName, password);
        }

        public bool HasBlankSignatureFields
        {
            get { return _reader.AcroFields.GetBlankSignatureNames().Count > 0; }
        }

        /// <summary>
        /// Size of the 1-based page, at 0,0.
        /// </summary>
        public RectangleF GetPageBounds(int page)
        {
            iTextSharp.text.Rectangle size = _reader.GetPageSize(page);
            return new RectangleF(0, 0, size.Width, size.Height);
        }

        internal static PdfReader OpenReader(string fileName, string password)
        {
            return string.IsNullOrEmpty(password)
                       ? new PdfReader(fileName)
                       : new PdfReader(fileName, Encoding.ASCII.GetBytes(password));
        }
    }
}
