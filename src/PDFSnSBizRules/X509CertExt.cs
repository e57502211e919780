using System.Security.Cryptography.X509Certificates;

namespace PDFSnSBizRules
{
    /// <summary>
    /// A signer certificate as an item of the signer combo box, shown by its simple name.
    /// </summary>
    public class X509CertExt
    {
        private X509Certificate2 _x509Certificate2;

        public X509CertExt(X509Certificate2 cert)
        {
            _x509Certificate2 = cert;
        }

        public X509Certificate2 X509Certificate2
        {
            get { return _x509Certificate2; }
        }

        public override string ToString()
        {
            return _x509Certificate2.GetNameInfo(X509NameType.SimpleName, false);
        }
    }
}
