/*
 * Signature fields of a document: SignatureField gives a name and position, and
 * EmptySignatureField marks a blank field. FilledSignatureField adds the appearance and the
 * signature's details: reason, location, contact info, certification and algorithm.
 */
using PDFSnS.EnumeratedLists;

namespace PDFSnSLib
{
    /// <summary>
    /// A separate enum from PdfDocument.CertifyLevel, with its own values; an unset
    /// FilledSignatureField.CertifyLevel is CertifyLevelNoChange.
    /// </summary>
    public enum CertifyLevel
    {
        CertifyLevelNoChange,
        CertifyLevelFormFill,
        CertifyLevelFormFillAnnot
    }

    public abstract class SignatureField
    {
        public string Name { get; set; }

        public SignaturePosition Position { get; set; }
    }

    /// <summary>
    /// A signature field with no signature in it.
    /// </summary>
    public class EmptySignatureField : SignatureField
    {
    }

    /// <summary>
    /// A signed field, or one to sign; without an appearance the signature is invisible.
    /// </summary>
    public class FilledSignatureField : SignatureField
    {
        /// <summary>
        /// Appearance and Position stay null here; the one-argument constructor also leaves
        /// Position null.
        /// </summary>
        public FilledSignatureField()
        {
        }

        public FilledSignatureField(SignatureAppearance appearance)
        {
            Appearance = appearance;
        }

        public FilledSignatureField(SignatureAppearance appearance, SignaturePosition position)
        {
            Appearance = appearance;
            Position = position;
        }

        public SignatureAppearance Appearance { get; private set; }

        public string Reason { get; set; }

        public string Location { get; set; }

        public string ContactInfo { get; set; }

        public bool Certify { get; set; }

        public CertifyLevel CertifyLevel { get; set; }

        public string LegalNotice { get; set; }

        public SignatureAlgorithms SigningAlgorithm { get; set; }
    }
}
