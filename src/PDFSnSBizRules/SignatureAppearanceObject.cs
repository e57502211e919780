namespace PDFSnSBizRules
{
    /// <summary>
    /// The appearance and the position of a new signature field, as ConvertUtils builds them.
    /// </summary>
    public class SignatureAppearanceObject
    {
        public PDFSnSLib.SignatureAppearance signatureAppearance;

        public PDFSnSLib.SignaturePosition signaturePosition;
    }
}
