namespace PDFSnSLib.Policy
{
    /// <summary>
    /// Everything a signing and/or sealing run is to do, made from the preferences.
    /// </summary>
    public class PDFSnSPolicy
    {
        public ConnectionInfo Connection { get; set; }

        public PDFConformanceCheckInfo ConformanceCheckInfo { get; set; }

        public SealingInfo Sealing { get; set; }

        public SigningInfo Signing { get; set; }

        public string OCSPRequestHashAlgo { get; set; }
    }

    /// <summary>
    /// The policy of a file (not PDF) signing and/or sealing run.
    /// </summary>
    public class FileSnSPolicy
    {
        public SealingInfo Sealing { get; set; }

        public SigningInfo Signing { get; set; }
    }

    public class SealingInfo
    {
        public Sealer Sealer { get; set; }
    }

    public enum PDFConformanceLeave
    {
        PDFA1A,
        PDFA1B
    }

    public class PDFConformanceCheckInfo
    {
        public bool EnablePDFA { get; set; }

        public bool ReportError { get; set; }

        public PDFConformanceLeave ConformanceLevel { get; set; }
    }
}
