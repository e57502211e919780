namespace PDFSnSBizRules
{
    /// <summary>
    /// What is done to a PDF: signing, sealing, or signing and then sealing.
    /// </summary>
    public enum Operation
    {
        SIGN,
        SEAL,
        SIGN_SEAL
    }

    /// <summary>
    /// Licence state recorded in PDFSnSLicenseDetails; Notset until validation has run.
    /// </summary>
    public enum PDFSnSLicenseStatus
    {
        Notset,
        Activated,
        Trial,
        TrialExpire
    }
}
