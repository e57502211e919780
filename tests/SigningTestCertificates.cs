using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnS.Tests
{
    /// <summary>
    /// A self-signed signing certificate with its private key, made with openssl (CertificateRequest
    /// throws on Mono 6.8) and added to the user's personal store until disposed. Mono's
    /// X509Store.Add keeps only the certificate; the store finds its private key in the user's key
    /// container named by Mono.Security's certificate hash, so the key is persisted there.
    /// </summary>
    public sealed class SigningTestCertificates : IDisposable
    {
        public X509Certificate2 Certificate { get; private set; }

        readonly RSACryptoServiceProvider _key;

        public SigningTestCertificates(string commonName)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string key = Path.Combine(dir, "key.pem"), cert = Path.Combine(dir, "cert.pem"), pfx = Path.Combine(dir, "cert.pfx");
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 30 -subj \"/CN=" + commonName + "\" -addext keyUsage=critical,digitalSignature,nonRepudiation -keyout \"" + key + "\" -out \"" + cert + "\"");
            OpenSsl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:test -inkey \"" + key + "\" -in \"" + cert + "\" -out \"" + pfx + "\"");
            Certificate = new X509Certificate2(pfx, "test", X509KeyStorageFlags.Exportable);
            Directory.Delete(dir, true);

            object monoCert = Activator.CreateInstance(Type.GetType("Mono.Security.X509.X509Certificate, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true), Certificate.RawData);
            byte[] hash = (byte[])monoCert.GetType().GetProperty("Hash").GetValue(monoCert);
            _key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = BitConverter.ToString(hash).Replace("-", "") });
            _key.PersistKeyInCsp = true;
            _key.ImportParameters(((RSA)Certificate.PrivateKey).ExportParameters(true));
            WithStore(store => store.Add(Certificate));
        }

        public void Dispose()
        {
            WithStore(store => store.Remove(Certificate));
            _key.PersistKeyInCsp = false;
            _key.Clear();
        }

        static void WithStore(Action<X509Store> action)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            action(store);
            store.Close();
        }

        static void OpenSsl(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("openssl " + arguments + ": " + error);
            }
        }
    }
}
