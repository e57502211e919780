/*
 * Builds throwaway PDFs in the temp folder with iTextSharp, some of them encrypted, signed or
 * certified. It then checks what PDFUtils reports about them: page count, version, whether they
 * can be signed or sealed, their signature fields, and the password prompt for protected files.
 * Prompts are answered through ModalDialogs. The failure cases rely on ModalDialogs rethrowing
 * errors as a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class PdfChecksTests
    {
        /// <summary>
        /// Shared localized strings that the expected refusal reasons are compared against.
        /// </summary>
        static readonly PSSLanguageManager PLM = PSSLanguageManager.Instance;

        /// <summary>
        /// A PDF of the given pages with, if asked, a blank signature field "Blank" at 100,600-300,700
        /// on its last page; owner/user passwords encrypt it with 128-bit RC4.
        /// </summary>
        static string MakePdf(int pages, bool blankField, string userPassword = null, string ownerPassword = null)
        {
            // A GUID name keeps repeated runs from colliding.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                // Version 1.6, which GetPDFVersion reports as 6.
                writer.PdfVersion = PdfWriter.VERSION_1_6;
                // Encryption must be set before document.Open. The user password is optional; null
                // leaves only the owner password.
                if (ownerPassword != null)
                    writer.SetEncryption(PdfWriter.STANDARD_ENCRYPTION_128, userPassword, ownerPassword, PdfWriter.ALLOW_PRINTING);
                document.Open();
                for (int i = 1; i <= pages; i++)
                {
                    // NewPage is called only between pages, so exactly the requested number of
                    // pages is produced.
                    if (i > 1)
                        document.NewPage();
                    document.Add(new Paragraph("Page " + i));
                }
                // Added after the page loop, so the field lands on the last page. Its rectangle is
                // in PDF units measured from the bottom-left corner.
                if (blankField)
                {
                    PdfFormField field = PdfFormField.CreateSignature(writer);
                    field.FieldName = "Blank";
                    field.SetWidget(new iTextSharp.text.Rectangle(100, 600, 300, 700), PdfAnnotation.HighlightInvert);
                    field.Flags = PdfAnnotation.FLAGS_PRINT;
                    writer.AddAnnotation(field);
                }
                document.Close();
            }
            return path;
        }

        /// <summary>
        /// Signs (and with a level other than NOT_CERTIFIED certifies) the file into a new one.
        /// </summary>
        static string Sign(string source, TestCertificates.Made signer, int certificationLevel)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            var reader = new PdfReader(source);
            using (var stream = new FileStream(path, FileMode.Create))
            {
                // '\0' keeps the source PDF version for the signed copy.
                PdfStamper stamper = PdfStamper.CreateSignature(reader, stream, '\0');
                PdfSignatureAppearance appearance = stamper.SignatureAppearance;
                appearance.SetCrypto(signer.Key, new[] { signer.BcCert }, null, PdfSignatureAppearance.SelfSigned);
                // NOT_CERTIFIED gives a plain signature, and any other level makes it a
                // certification signature.
                appearance.CertificationLevel = certificationLevel;
                // Visible signature on page 1 in a field named Signed.
                appearance.SetVisibleSignature(new iTextSharp.text.Rectangle(50, 50, 250, 150), 1, "Signed");
                stamper.Close();
            }
            return path;
        }

        [Fact]
        public void MadePdfGivesPagesVersionAndItsBlankField()
        {
            string pdf = MakePdf(2, true);

            Assert.Equal(2, PDFUtils.GetPageCount(pdf));
            Assert.Equal(6, PDFUtils.GetPDFVersion(pdf));
            Assert.True(PDFUtils.CanBeSigned(pdf));
            Assert.True(PDFUtils.CanBeSealed(pdf));
            List<SignatureField> fields = PDFUtils.EnumerateSignatureFields(pdf);

            SignatureField field = Assert.Single(fields);
            Assert.IsType<EmptySignatureField>(field);
            Assert.Equal("Blank", field.Name);
            // Two pages are made, so the field added last sits on page 2.
            Assert.Equal(new[] { 2 }, field.Position.Pages);
            // Rect is top-left based: Y = A4 height − 700, width = 300 − 100 = 200, height = 700 −
            // 600 = 100.
            Assert.Equal(new System.Drawing.RectangleF(100, PageSize.A4.Height - 700, 200, 100), field.Position.Rect);
            File.Delete(pdf);
        }

        [Fact]
        public void EncryptedOrCertifiedNoChangesCannotBeSignedAndSignedCannotBeSealed()
        {
            string plain = MakePdf(1, false);
            string encrypted = MakePdf(1, false, null, "owner");
            TestCertificates.Made signer = TestCertificates.Make("CN=Certifier");
            string certified = Sign(plain, signer, PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED);
            string formFill = Sign(plain, signer, PdfSignatureAppearance.CERTIFIED_FORM_FILLING);
            string why = null;

            // The ref overloads report the refusal reason through why.
            Assert.False(PDFUtils.CanBeSigned(encrypted, ref why));
            Assert.Equal(PLM["CANNOT_SIGN_ENCRYPTED_DOCUMENT"], why);
            Assert.False(PDFUtils.CanBeSigned(certified));
            Assert.False(PDFUtils.CanBeSigned(certified, null, ref why));
            Assert.Equal(PLM["CANNOT_SIGN_DOCUMENT_INVALID_CERTIFIED_NO_CHANGES_ALLOWED"], why);
            // A form-filling certification still refuses signing here, because the file has no
            // blank signature field to fill.
            Assert.False(PDFUtils.CanBeSigned(formFill, ref why));
            Assert.Equal(PLM["CANNOT_SIGN_DOCUMENT_CERTIFIED_NO_BLANK_SIG_FIELDS"], why);
            Assert.False(PDFUtils.CanBeSealed(encrypted));
            // Sealing is refused for encrypted input and for a file that already carries a
            // signature.
            Assert.False(PDFUtils.CanBeSealed(formFill));
            // The certification signature is the only field, and it is reported as filled.
            Assert.IsType<FilledSignatureField>(Assert.Single(PDFUtils.EnumerateSignatureFields(formFill)));
            foreach (string file in new[] { plain, encrypted, certified, formFill })
                File.Delete(file);
        }

        [Fact]
        public void ProtectedPdfAsksForThePassword()
        {
            // With a user password set, opening the file needs a password, so PDFUtils shows its
            // prompt.
            string pdf = MakePdf(1, true, "user", "owner");
            string shown = null;

            List<SignatureField> fields = ModalDialogs.Answer(() => PDFUtils.EnumerateSignatureFields(pdf), form =>
            {
                shown = form.GetType().Name;
                // Typing the user password and pressing the form's accept button lets the
                // enumeration continue.
                form.Controls.Find("txtPassword", true)[0].Text = "user";
                form.AcceptButton.PerformClick();
            });

            Assert.Equal("PDFSnSPasswordfrm", shown);
            Assert.Equal("Blank", Assert.Single(fields).Name);
            File.Delete(pdf);
        }

        [Fact]
        public void CancelOnThePasswordPromptAndAFileThatIsNoPdfEndTheirChecks()
        {
            string pdf = MakePdf(1, true, "user", "owner");
            string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllText(text, "not a PDF");
            var prompts = new List<string>();
            Action<System.Windows.Forms.Form> cancel = form =>
            {
                prompts.Add(form.GetType().Name);
                form.CancelButton.PerformClick();
            };

            // Cancelling the prompt makes the call throw, and ModalDialogs rethrows it as a plain
            // Exception, the exact type Assert.Throws checks. Each wait is capped at 20 seconds.
            Assert.Throws<Exception>(() => ModalDialogs.Answer(() => PDFUtils.GetPageCount(pdf), cancel, 20));
            Assert.Throws<Exception>(() => ModalDialogs.Answer(() => PDFUtils.EnumerateSignatureFields(pdf), cancel, 20));
            // A text file also brings up the password prompt, and accepting it with no password
            // still fails.
            Assert.Throws<Exception>(() => ModalDialogs.Answer(() => PDFUtils.GetPageCount(text), form =>
            {
                prompts.Add(form.GetType().Name);
                form.AcceptButton.PerformClick();
            }, 20));
            // Three prompts, one for each call.
            Assert.Equal(new[] { "PDFSnSPasswordfrm", "PDFSnSPasswordfrm", "PDFSnSPasswordfrm" }, prompts);
            File.Delete(pdf);
            File.Delete(text);
        }
    }
}
