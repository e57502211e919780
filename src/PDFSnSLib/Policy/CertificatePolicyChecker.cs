/*
 * Checks a signing certificate against a PolicyCheckingInfo and reports the first rule it breaks.
 * DoPolicyChecking tries the policy OIDs, then the end entity's key usage, then the intermediate
 * CAs' basic constraints and key usage. It returns at the first failure, so a certificate that
 * breaks several rules reports only the earliest. Policy OIDs are parsed from the extension's raw
 * DER by ReadHeader and DecodeOid. The intermediate CAs come from an X509Chain built with
 * revocation checking off.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib.Policy
{
    /// <summary>
    /// Rules a signing certificate must meet; a rule with no value set is not checked.
    /// </summary>
    public class PolicyCheckingInfo
    {
        public string[] AcceptablePolicyOids { get; set; }

        public bool CheckEEKeyUsageSetforSigning { get; set; }

        public bool CheckSubCABasicConstraintSet { get; set; }

        public bool CheckSubCAKeyUsageSetforCertandCRL { get; set; }
    }

    /// <summary>
    /// NONE when the certificate meets the policy, else the first rule it breaks.
    /// </summary>
    public enum PolicyCheckingResult
    {
        NONE,
        POLICY_OID_NOT_ACCEPTABLE,
        EE_KEY_USAGE_NOT_SET_FOR_SIGNING,
        SUBCA_BASIC_CONSTRAINT_NOT_SET,
        SUBCA_KEY_USAGE_NOT_SET_FOR_CERT_AND_CRL
    }

    public static class CertificatePolicyChecker
    {
        private const string CertificatePoliciesOid = "2.5.29.32";

        private const string KeyUsageOid = "2.5.29.15";

        private const string BasicConstraintsOid = "2.5.29.19";

        public static PolicyCheckingResult DoPolicyChecking(X509Certificate2 cert, PolicyCheckingInfo policyCheckingInfo)
        {
            // Null skips this rule. OIDs are compared as exact dotted strings, so an empty list
            // fails every certificate. A certificate without the certificatePolicies extension
            // yields no OIDs, so it fails whenever the list is not null.
            if (policyCheckingInfo.AcceptablePolicyOids != null
                && !GetPolicyOids(cert).Intersect(policyCheckingInfo.AcceptablePolicyOids).Any())
            {
                return PolicyCheckingResult.POLICY_OID_NOT_ACCEPTABLE;
            }

            // Either DigitalSignature or NonRepudiation is enough; a certificate with no key usage
            // extension reads as None and fails.
            if (policyCheckingInfo.CheckEEKeyUsageSetforSigning
                && (GetKeyUsages(cert) & (X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation)) == 0)
            {
                return PolicyCheckingResult.EE_KEY_USAGE_NOT_SET_FOR_SIGNING;
            }

            if (policyCheckingInfo.CheckSubCABasicConstraintSet || policyCheckingInfo.CheckSubCAKeyUsageSetforCertandCRL)
            {
                // The chain is built only when one of the CA rules is on. With no intermediate
                // CAs, All is true on the empty list and both rules pass; a CA with KeyCertSign
                // but not CrlSign fails the second.
                List<X509Certificate2> subCAs = GetSubCAs(cert);
                if (policyCheckingInfo.CheckSubCABasicConstraintSet && !subCAs.All(IsCA))
                {
                    return PolicyCheckingResult.SUBCA_BASIC_CONSTRAINT_NOT_SET;
                }

                const X509KeyUsageFlags certAndCrlSign = X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign;
                if (policyCheckingInfo.CheckSubCAKeyUsageSetforCertandCRL
                    && !subCAs.All(ca => (GetKeyUsages(ca) & certAndCrlSign) == certAndCrlSign))
                {
                    return PolicyCheckingResult.SUBCA_KEY_USAGE_NOT_SET_FOR_CERT_AND_CRL;
                }
            }

            return PolicyCheckingResult.NONE;
        }

        private static X509KeyUsageFlags GetKeyUsages(X509Certificate2 cert)
        {
            X509Extension extension = cert.Extensions[KeyUsageOid];
            return extension == null
                       ? X509KeyUsageFlags.None
                       : new X509KeyUsageExtension(extension, extension.Critical).KeyUsages;
        }

        private static bool IsCA(X509Certificate2 cert)
        {
            X509Extension extension = cert.Extensions[BasicConstraintsOid];
            return extension != null
                   && new X509BasicConstraintsExtension(extension, extension.Critical).CertificateAuthority;
        }

        /// <summary>
        /// The CA certificates between the certificate and its (self-signed) root, from the chain
        /// the stores give.
        /// </summary>
        private static List<X509Certificate2> GetSubCAs(X509Certificate2 cert)
        {
            var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(cert);
            var subCAs = new List<X509Certificate2>();
            // Index 0 is the certificate itself, so the loop starts at 1; an element whose Subject
            // equals its Issuer is taken as the root and left out.
            for (int i = 1; i < chain.ChainElements.Count; i++)
            {
                X509Certificate2 ca = chain.ChainElements[i].Certificate;
                if (ca.Subject != ca.Issuer)
                {
                    subCAs.Add(ca);
                }
            }

            return subCAs;
        }

        /// <summary>
        /// The policyIdentifier of each PolicyInformation in the certificatePolicies extension
        /// (a DER SEQUENCE OF SEQUENCE { OBJECT IDENTIFIER, qualifiers OPTIONAL }).
        /// </summary>
        private static List<string> GetPolicyOids(X509Certificate2 cert)
        {
            var oids = new List<string>();
            X509Extension extension = cert.Extensions[CertificatePoliciesOid];
            if (extension == null)
            {
                return oids;
            }

            byte[] der = extension.RawData;
            int policiesEnd;
            // RawData is the whole extension value, the outer SEQUENCE, so this header gives where
            // the first PolicyInformation starts and where all of them end.
            int position = ReadHeader(der, 0, out policiesEnd);
            while (position < policiesEnd)
            {
                int policyEnd;
                int oidEnd;
                // The inner call reads the PolicyInformation SEQUENCE header and yields its end;
                // the outer call reads the OID header inside it. Jumping to policyEnd skips any
                // qualifiers.
                int oidStart = ReadHeader(der, ReadHeader(der, position, out policyEnd), out oidEnd);
                oids.Add(DecodeOid(der, oidStart, oidEnd));
                position = policyEnd;
            }

            return oids;
        }

        /// <summary>
        /// Reads the tag and length at position; returns where the contents start and gives
        /// where they end.
        /// </summary>
        private static int ReadHeader(byte[] der, int position, out int end)
        {
            // The tag byte is not read. A length byte below 0x80 is the length itself; otherwise
            // its low seven bits count the length bytes that follow. Example: 0x82 0x01 0x2C gives
            // length 300, with contents four bytes past the tag.
            int length = der[position + 1];
            position += 2;
            if (length > 0x7F)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | der[position++];
                }
            }

            end = position + length;
            return position;
        }

        private static string DecodeOid(byte[] der, int start, int end)
        {
            var arcs = new List<long>();
            long value = 0;
            for (int i = start; i < end; i++)
            {
                // Each value is base 128, seven bits per byte, with the high bit set on every byte
                // but its last. Example: 0x86 0x48 gives 6 * 128 + 72 = 840.
                value = value * 128 + (der[i] & 0x7F);
                if ((der[i] & 0x80) == 0)
                {
                    arcs.Add(value);
                    value = 0;
                }
            }

            // The first value packs two arcs as first * 40 + second, and 80 or more means first
            // arc 2. Example: 42 becomes 1 and 2; 85 becomes 2 and 5. Empty contents leave arcs
            // empty, and arcs[0] throws.
            long first = arcs[0] < 80 ? arcs[0] / 40 : 2;
            arcs.Insert(1, arcs[0] - first * 40);
            arcs[0] = first;
            return string.Join(".", arcs);
        }
    }
}
