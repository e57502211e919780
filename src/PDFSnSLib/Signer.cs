using System;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    public abstract class Signer
    {
        public X509Certificate2 SignerCert { get; protected set; }
    }

    /// <summary>
    /// Signs with a certificate of the user's personal store, found by thumbprint, else by
    /// subject name; SignerCert is null when none matches or the alias is empty.
    /// </summary>
    public class WindowsSigner : Signer
    {
        public WindowsSigner(string alias)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, alias, false);
                if (found.Count == 0 && alias.Length > 0)
                {
                    found = store.Certificates.Find(X509FindType.FindBySubjectName, alias, false);
                }

                if (found.Count > 0)
                {
                    SignerCert = found[0];
                }
            }
            finally
            {
                store.Close();
            }

            if (SignerCert != null && SignerCert.NotAfter < DateTime.Now)
            {
                throw new CertificateExpireException();
            }
        }
    }

    public class CertificateExpireException : Exception
    {
        public CertificateExpireException()
            : base("The signing certificate has expired.")
        {
        }
    }
}
