/*
 * Describes how a document is encrypted. PasswordBasedSealer uses an open password, a permissions
 * password and one set of permissions; CertificateBasedSealer seals for certificate recipients,
 * each with their own permissions. Both derive from the memberless abstract Sealer, so one Sealer
 * reference can hold either.
 */
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    public enum EncryptionAlgorithm
    {
        Rc4_128,
        Aes128,
        Aes192,
        Aes256,
        Triple_Des
    }

    public enum Resolution
    {
        High,
        Low
    }

    /// <summary>
    /// What a reader of the sealed document may do.
    /// </summary>
    public class Permissions
    {
        /// <summary>
        /// Every flag defaults to false, so a new Permissions allows nothing, and an unset
        /// PrintingResolution is High, the enum's zero value.
        /// </summary>
        public bool AllowCommenting { get; set; }

        public bool AllowContentModification { get; set; }

        public bool AllowCopyAndExtraction { get; set; }

        public bool AllowDocumentAssembly { get; set; }

        public bool AllowFormFilling { get; set; }

        public bool EnableTextAccess { get; set; }

        public bool AllowPrinting { get; set; }

        public Resolution PrintingResolution { get; set; }
    }

    /// <summary>
    /// Someone a document is sealed for, by their certificate.
    /// </summary>
    public class Recipient
    {
        public Recipient(X509Certificate2 certificate, Permissions permissions)
        {
            Certificate = certificate;
            Permissions = permissions;
        }

        public X509Certificate2 Certificate { get; private set; }

        public Permissions Permissions { get; private set; }
    }

    /// <summary>
    /// Encrypts (seals) a document.
    /// </summary>
    public abstract class Sealer
    {
    }

    public class PasswordBasedSealer : Sealer
    {
        /// <summary>
        /// An unset algorithm is Rc4_128, the enum's zero value.
        /// </summary>
        public EncryptionAlgorithm EncryptionAlgorithm { get; set; }

        public string OpenPassword { get; set; }

        public string PermissionsPassword { get; set; }

        public Permissions Permissions { get; set; }
    }

    public class CertificateBasedSealer : Sealer
    {
        public CertificateBasedSealer(EncryptionAlgorithm encryptionAlgorithm, Recipient[] recipients)
        {
            EncryptionAlgorithm = encryptionAlgorithm;
            // The array is kept as given, not copied, so later changes to its elements show
            // through Recipients.
            Recipients = recipients;
        }

        public EncryptionAlgorithm EncryptionAlgorithm { get; private set; }

        public Recipient[] Recipients { get; private set; }
    }
}
