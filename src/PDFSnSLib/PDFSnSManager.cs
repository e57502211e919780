/*
 * Lists a PDF's signature fields with their placement. EnumerateSignatueFields opens the file
 * through PdfDocument.OpenReader, then adds the blank fields and after them the signed ones.
 * GetPosition places each field using the reader's page sizes. The reader is closed in a finally
 * block, so a failure while reading still releases the file.
 */
using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    public class PasswordCredentials
    {
        public PasswordCredentials(string password)
        {
            Password = password;
        }

        public string Password { get; private set; }
    }

    public static class PDFSnSManager
    {
        /// <summary>
        /// The document's signature fields: blank ones as EmptySignatureField, signed ones as
        /// FilledSignatureField.
        /// </summary>
        public static List<SignatureField> EnumerateSignatueFields(string pdfFileName, PasswordCredentials credentials)
        {
            // A null credentials object passes a null password, which OpenReader takes as no
            // password.
            PdfReader reader = PdfDocument.OpenReader(pdfFileName, credentials == null ? null : credentials.Password);
            var fields = new List<SignatureField>();
            try
            {
                AcroFields acroFields = reader.AcroFields;
                foreach (string name in acroFields.GetBlankSignatureNames())
                {
                    fields.Add(new EmptySignatureField { Name = name, Position = GetPosition(reader, acroFields.GetFieldPositions(name)) });
                }

                foreach (string name in acroFields.GetSignatureNames())
                {
                    fields.Add(new FilledSignatureField { Name = name, Position = GetPosition(reader, acroFields.GetFieldPositions(name)) });
                }
            }
            finally
            {
                reader.Close();
            }

            return fields;
        }

        /// <summary>
        /// fieldPositions holds page, llx, lly, urx, ury for each widget of the field. Rect is the
        /// first widget's rectangle measured from the page's top-left corner, as the preferred
        /// signature positions are.
        /// </summary>
        private static SignaturePosition GetPosition(PdfReader reader, float[] fieldPositions)
        {
            // Integer division counts whole five-float groups, one per widget: 10 floats give
            // pages from indices 0 and 5. A field with no widget gives an empty array, and
            // pages[0] below then throws.
            var pages = new int[fieldPositions.Length / 5];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = (int)fieldPositions[i * 5];
            }

            iTextSharp.text.Rectangle page = reader.GetPageSize(pages[0]);
            var position = new SignaturePosition(SignaturePosition.PageType.ANY, pages);
            position.Position = SignaturePosition.DefaultSignaturePosition.CUSTOM;
            // Only the first widget's corners are used, with y flipped against the page top.
            // Example: page top 792, left 0, widget llx 50, lly 700, urx 250, ury 750 gives Rect
            // (50, 42, 200, 50).
            position.Rect = new RectangleF(
                fieldPositions[1] - page.Left,
                page.Top - fieldPositions[4],
                fieldPositions[3] - fieldPositions[1],
                fieldPositions[4] - fieldPositions[2]);
            return position;
        }
    }
}
