/*
 * Signing settings of a policy: the signer, the signature fields, how signatures are verified, and
 * long-term options such as timestamping and embedded revocation data. They also hold the
 * revocation servers, the internal provider and the certificate policy rules. All are settable
 * holders with no defaults beyond the language's.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib.Policy
{
    public class SigningInfo
    {
        public Signer Signer { get; set; }

        public List<SignatureField> Signatures { get; set; }

        public VerificationInfo Verification { get; set; }

        public LongTermSigningInfo LongTerm { get; set; }

        public List<ARPServerInfo> ARPServers { get; set; }

        public PSSRevProviderInfo PSSRevProviderInfo { get; set; }

        /// <summary>
        /// The same PolicyCheckingInfo type that CertificatePolicyChecker.DoPolicyChecking takes.
        /// </summary>
        public PolicyCheckingInfo PolicyCheckingInfo { get; set; }
    }

    public enum RevocationProvider
    {
        ARP,
        CAPI,
        InternalRevocationProvider
    }

    public enum SignatureVerificationTime
    {
        CurrentTime,
        EmbeddedTimestamp
    }

    public class VerificationInfo
    {
        /// <summary>
        /// An unset RevocationProvider is ARP and an unset VerifySignatureAt is CurrentTime, each
        /// enum's zero value.
        /// </summary>
        public bool ToCheckRevocation { get; set; }

        public RevocationProvider RevocationProvider { get; set; }

        public SignatureVerificationTime VerifySignatureAt { get; set; }
    }

    public class LongTermSigningInfo
    {
        /// <summary>
        /// An unset list is null, not empty; the flags default to false and MaxCRLEmbedSizeKBs to
        /// 0.
        /// </summary>
        public List<TimestampingAuthorityInfo> TimestampingAuthorities { get; set; }

        public bool EmbedSignerRevInfo { get; set; }

        public bool EmbedTimestamp { get; set; }

        public bool AbortSigningOnTSAFailure { get; set; }

        public int MaxCRLEmbedSizeKBs { get; set; }

        public bool PAdESPart4 { get; set; }
    }

    public class TimestampingAuthorityInfo
    {
        public bool HttpAuthenticationRequired { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public bool SslAuthenticationRequired { get; set; }

        public X509Certificate2 SslClientAuthCert { get; set; }

        public bool AddNonce { get; set; }

        public string Address { get; set; }

        public string HashAlgorithm { get; set; }

        public bool AskForTSACert { get; set; }

        public string Policy { get; set; }
    }
}
