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

    /// <summary>
    /// Settings of a printer PDF profile (PrinterProfileManager), kept in the registry as ints.
    /// </summary>
    public enum PageLayout
    {
        SinglePage
    }

    public enum PageMode
    {
        Normal
    }

    public enum DocumentCompression
    {
        Flat
    }

    public enum ImageCompression
    {
        Flat
    }

    public enum JPEGQuality
    {
        _50
    }

    public enum PDFVersion
    {
        v1_4
    }
}
