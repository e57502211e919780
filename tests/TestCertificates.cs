/*
 * Produces certificates with private keys for the tests and registers them where the signing code
 * looks for them. Make generates an RSA key, builds an X.509 v3 certificate that is self-signed or
 * signed by a given issuer, and turns it into an X509Certificate2 with its key through a PKCS#12
 * blob. Add puts the certificate into a current-user store and its key into the container that
 * KeyContainer names, recording each pair; Dispose undoes every recorded Add the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace PDFSnS.Tests
{
    /// <summary>
    /// Makes test certificates with BouncyCastle (Mono 6.8 has no CertificateRequest) and puts
    /// them into Mono's per-user stores; Dispose takes out what was put in. Mono's X509Store.Add
    /// keeps no private key: as certmgr -importKey does, the key goes into the key container Mono's
    /// store looks up for the certificate (named by the hash of its to-be-signed part).
    /// </summary>
    public sealed class TestCertificates : IDisposable
    {
        public const string PolicyOid = "1.3.6.1.4.1.55555.1.1";

        /// <summary>
        /// Cert carries the private key for the store and for signing; Key and BcCert let a later
        /// Make call sign a child certificate, which takes its issuer name from issuer.BcCert and
        /// signs with issuer.Key.
        /// </summary>
        public sealed class Made
        {
            public X509Certificate2 Cert;
            public AsymmetricKeyParameter Key;
            public BcCertificate BcCert;
        }

        /// <summary>
        /// One shared generator for keys, serial numbers, certificate signing and the PKCS#12 save.
        /// </summary>
        private static readonly SecureRandom Random = new SecureRandom();
        /// <summary>
        /// Each certificate is recorded with its store name, so Dispose removes it from the store
        /// it went into.
        /// </summary>
        private readonly List<KeyValuePair<StoreName, Made>> _added = new List<KeyValuePair<StoreName, Made>>();

        /// <summary>
        /// keyUsage: a KeyUsage bit mask or -1 for none; issuer null makes it self-signed.
        /// </summary>
        public static Made Make(string subject, int keyUsage = KeyUsage.DigitalSignature, string policyOid = null,
            bool ca = false, Made issuer = null, int validFromDays = -1, int validToDays = 365)
        {
            var keyGen = new RsaKeyPairGenerator();
            keyGen.Init(new KeyGenerationParameters(Random, 1024));
            AsymmetricCipherKeyPair pair;
            // Keys are drawn again until FullLength accepts them; e.g. with a 64-byte P, a DP
            // whose unsigned bytes come to 63 discards the pair.
            do
                pair = keyGen.GenerateKeyPair();
            while (!FullLength((RsaPrivateCrtKeyParameters)pair.Private));

            var gen = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            // A random 64-bit prime serial is positive and unlikely to repeat among the
            // certificates made in one run.
            gen.SetSerialNumber(BigInteger.ProbablePrime(64, Random));
            gen.SetSubjectDN(new X509Name(subject));
            // With an issuer, its subject becomes this certificate's issuer name and its key signs
            // below; without one, both names are the subject and the new key signs itself.
            gen.SetIssuerDN(issuer == null ? new X509Name(subject) : issuer.BcCert.SubjectDN);
            // The default of -1 starts validity a day back, so the certificate is already valid
            // the moment it is made.
            gen.SetNotBefore(DateTime.UtcNow.AddDays(validFromDays));
            gen.SetNotAfter(DateTime.UtcNow.AddDays(validToDays));
            gen.SetPublicKey(pair.Public);
            // Any negative value leaves the key usage extension out; 0 would still add it with no
            // bits set.
            if (keyUsage >= 0)
                gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(keyUsage));
            if (ca)
                gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            if (policyOid != null)
                gen.AddExtension(X509Extensions.CertificatePolicies, false,
                    new DerSequence(new PolicyInformation(new DerObjectIdentifier(policyOid))));
            BcCertificate bcCert = gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", issuer == null ? pair.Private : issuer.Key, Random));

            // The key and certificate go into a PKCS#12 blob because loading that blob gives an
            // X509Certificate2 holding the private key.
            Pkcs12Store p12 = new Pkcs12StoreBuilder().Build();
            p12.SetKeyEntry("key", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(bcCert) });
            using (var pfx = new MemoryStream())
            {
                p12.Save(pfx, "pw".ToCharArray(), Random);
                // Exportable is needed because Add calls ExportParameters(true) on this key.
                var cert = new X509Certificate2(pfx.ToArray(), "pw", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                return new Made { Cert = cert, Key = pair.Private, BcCert = bcCert };
            }
        }

        public void Add(Made made, StoreName storeName = StoreName.My)
        {
            var store = new X509Store(storeName, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(made.Cert);
            store.Close();
            if (made.Cert.HasPrivateKey)
            {
                // Copies the private key into the container KeyContainer names and keeps it there
                // once the provider is released.
                var rsa = new RSACryptoServiceProvider(KeyContainer(made));
                rsa.ImportParameters(((RSA)made.Cert.PrivateKey).ExportParameters(true));
                rsa.PersistKeyInCsp = true;
            }
            _added.Add(new KeyValuePair<StoreName, Made>(storeName, made));
        }

        public void Dispose()
        {
            foreach (KeyValuePair<StoreName, Made> entry in _added)
            {
                var store = new X509Store(entry.Key, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(entry.Value.Cert);
                store.Close();
                // Setting PersistKeyInCsp to false and then calling Clear deletes the key
                // container that Add filled.
                if (entry.Value.Cert.HasPrivateKey)
                    new RSACryptoServiceProvider(KeyContainer(entry.Value)) { PersistKeyInCsp = false }.Clear();
            }
        }

        /// <summary>
        /// Mono pads the private values to full length when it hands a stored key to its TLS
        /// library, which refuses the leading zero bytes that gives: keep keys without them.
        /// </summary>
        private static bool FullLength(RsaPrivateCrtKeyParameters key)
        {
            // half is the byte length of prime P. The private exponent must be as long as the
            // modulus, and DP, DQ, QInv and Q as long as P.
            int half = key.P.ToByteArrayUnsigned().Length;
            return key.Exponent.ToByteArrayUnsigned().Length == key.Modulus.ToByteArrayUnsigned().Length
                   && key.DP.ToByteArrayUnsigned().Length == half && key.DQ.ToByteArrayUnsigned().Length == half
                   && key.QInv.ToByteArrayUnsigned().Length == half && key.Q.ToByteArrayUnsigned().Length == half;
        }

        private static CspParameters KeyContainer(Made made)
        {
            // SHA-256 of the to-be-signed bytes as upper-case hex without dashes: 32 hash bytes
            // give a 64-character container name, the same for Add and Dispose.
            byte[] hash = DigestUtilities.CalculateDigest("SHA256", made.BcCert.GetTbsCertificate());
            return new CspParameters { KeyContainerName = BitConverter.ToString(hash).Replace("-", "") };
        }
    }
}
