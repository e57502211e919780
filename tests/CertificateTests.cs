/*
 * Checks how PDFUtils.GetKeyStoreCerts filters the current user's personal store with and without
 * policy checking, and checks that a certificate alias resolves by common name. Each test adds
 * certificates made by TestCertificates to the stores inside a using block. It then compares
 * sorted thumbprint lists, so the order in which the store returns certificates does not matter.
 * The first test covers end-entity rules: validity, private key, policy OID and signing key usage.
 * The second covers the rules for issuing sub-CAs, with one leaf under each sub-CA, and each of
 * these sub-CAs lacks one property.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using PDFSnS.XML;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class CertificateTests
    {
        /// <summary>
        /// Builds an enabled PolicyChecking that lists the test policy OID only when oid is true
        /// (otherwise the list is null) and switches on the three checks as asked.
        /// </summary>
        static PolicyChecking Checking(bool oid, bool eeKeyUsage, bool subCABasic, bool subCAUsage)
        {
            return new PolicyChecking
            {
                Enable = true,
                PolicyOids = oid ? new[] { new PolicyOids { OID = TestCertificates.PolicyOid, Enable = true } } : null,
                CheckEEKeyUsageSetforSigning = eeKeyUsage,
                CheckSubCABasicConstraintSet = subCABasic,
                CheckSubCAKeyUsageSetforCertandCRL = subCAUsage
            };
        }

        [Fact]
        public void KeyStoreListsValidSigningCertificatesWithKeysAndPolicy()
        {
            using (var certs = new TestCertificates())
            {
                var good = TestCertificates.Make("CN=Good Signer, O=Acme", KeyUsage.NonRepudiation, TestCertificates.PolicyOid);
                // Valid from 30 days ago until yesterday, so it has already expired.
                var expired = TestCertificates.Make("CN=Expired", policyOid: TestCertificates.PolicyOid, validFromDays: -30, validToDays: -1);
                var noOid = TestCertificates.Make("CN=No Oid");
                var noUsage = TestCertificates.Make("CN=No Usage", KeyUsage.KeyEncipherment, TestCertificates.PolicyOid);
                var keyless = TestCertificates.Make("CN=Keyless", policyOid: TestCertificates.PolicyOid);
                // Rebuilt from the raw certificate bytes alone, so this X509Certificate2 carries
                // no private key.
                keyless.Cert = new X509Certificate2(keyless.Cert.RawData);
                foreach (var made in new[] { good, expired, noOid, noUsage, keyless })
                    certs.Add(made);

                // Without policy checking, the test expects only the expired and keyless
                // certificates to be dropped; with the OID and end-entity key-usage checks, noOid
                // (no policy) and noUsage (key encipherment only) are dropped as well, leaving
                // only good.
                X509Certificate2Collection all = PDFUtils.GetKeyStoreCerts(null, StoreName.My, StoreLocation.CurrentUser);
                X509Certificate2Collection checkedCerts = PDFUtils.GetKeyStoreCerts(Checking(true, true, false, false), StoreName.My, StoreLocation.CurrentUser);

                Assert.Equal(Sorted(good.Cert.Thumbprint, noOid.Cert.Thumbprint, noUsage.Cert.Thumbprint), Thumbprints(all));
                Assert.Equal(new[] { good.Cert.Thumbprint }, Thumbprints(checkedCerts));
                // The CERTALIAS value "Good Signer" is the common name, not the whole subject.
                var alias = new DefaultSignerAlias { Type = DefaultSignerAliasType.CERTALIAS, Value = "Good Signer" };
                Assert.Equal(good.Cert.Thumbprint, PDFUtils.ToCert(alias).Thumbprint);
            }
        }

        [Fact]
        public void SubCAsWithoutCAConstraintOrCertAndCrlSigningAreRefused()
        {
            using (var certs = new TestCertificates())
            {
                // KeyUsage here is the Bouncy Castle class, whose flags are int constants, so they
                // combine into an int.
                const int caUsage = KeyUsage.KeyCertSign | KeyUsage.CrlSign;
                // A self-signed root goes in the Root store and three sub-CAs go in the
                // intermediate store: goodCA has both the CA constraint and certificate plus CRL
                // signing, notCA lacks the CA constraint, and noCrlSign lacks CRL signing.
                var root = TestCertificates.Make("CN=Test Root", caUsage, ca: true);
                var goodCA = TestCertificates.Make("CN=Good CA", caUsage, ca: true, issuer: root);
                var notCA = TestCertificates.Make("CN=Not A CA", caUsage, issuer: root);
                var noCrlSign = TestCertificates.Make("CN=No CRL Sign CA", KeyUsage.KeyCertSign, ca: true, issuer: root);
                certs.Add(root, StoreName.Root);
                foreach (var ca in new[] { goodCA, notCA, noCrlSign })
                    certs.Add(ca, StoreName.CertificateAuthority);
                var underGood = TestCertificates.Make("CN=Under Good", issuer: goodCA);
                var underNotCA = TestCertificates.Make("CN=Under Not CA", issuer: notCA);
                var underNoCrlSign = TestCertificates.Make("CN=Under No CRL Sign", issuer: noCrlSign);
                foreach (var leaf in new[] { underGood, underNotCA, underNoCrlSign })
                    certs.Add(leaf);

                // Each call turns on a single sub-CA rule with no OID; the basic-constraint check
                // is expected to drop only the leaf under notCA, and the key-usage check only the
                // leaf under noCrlSign.
                X509Certificate2Collection basicChecked = PDFUtils.GetKeyStoreCerts(Checking(false, false, true, false), StoreName.My, StoreLocation.CurrentUser);
                X509Certificate2Collection usageChecked = PDFUtils.GetKeyStoreCerts(Checking(false, false, false, true), StoreName.My, StoreLocation.CurrentUser);

                Assert.Equal(Sorted(underGood.Cert.Thumbprint, underNoCrlSign.Cert.Thumbprint), Thumbprints(basicChecked));
                Assert.Equal(Sorted(underGood.Cert.Thumbprint, underNotCA.Cert.Thumbprint), Thumbprints(usageChecked));
            }
        }

        /// <summary>
        /// Sorts in place and returns the same array, so the caller's array is reordered too.
        /// </summary>
        static string[] Sorted(params string[] thumbprints)
        {
            Array.Sort(thumbprints);
            return thumbprints;
        }

        /// <summary>
        /// Copies the thumbprints out of the collection and sorts them, so comparisons do not
        /// depend on order.
        /// </summary>
        static string[] Thumbprints(X509Certificate2Collection collection)
        {
            var list = new string[collection.Count];
            for (int i = 0; i < list.Length; i++)
                list[i] = collection[i].Thumbprint;
            return Sorted(list);
        }
    }
}
