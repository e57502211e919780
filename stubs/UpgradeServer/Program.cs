// Stand-in for the product's upgrade server, the SOAP 1.1 service (document/literal, namespace
// http://tempuri.org/) that BasePDF.UpgradeService.UpgradeService calls. It answers HasUpgrade by
// comparing the version and build it is sent with the latest ones it is given, serves the download
// file at GET /download/<file name>, and records FinalizeUpgrade of the transactions it issued.
// Usage: mono UpgradeServer.exe <port> <product name> <latest version> <latest build> <download file>
// Listens on 127.0.0.1:<port> until the process is stopped (Ctrl+C or a signal).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpgradeServer
{
    internal static class Program
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "http://tempuri.org/";

        // Return codes read by PSSUpgradeManager.UpgradePSS.
        private const long UpgradeAvailable = 206;
        private const long UnknownProduct = 202;
        private const long UnknownVersion = 203;
        private const long LatestVersion = 205;

        private static string _productName;
        private static Version _latestVersion;
        private static long _latestBuild;
        private static string _downloadFile;
        private static string _downloadURL;
        private static long _lastTransactionId;
        private static readonly HashSet<long> _openTransactions = new HashSet<long>();

        private static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("Usage: UpgradeServer.exe <port> <product name> <latest version> <latest build> <download file>");
                return 2;
            }

            int port = Int32.Parse(args[0]);
            _productName = args[1];
            _latestVersion = new Version(args[2]);
            _latestBuild = Int64.Parse(args[3]);
            _downloadFile = Path.GetFullPath(args[4]);
            if (!File.Exists(_downloadFile))
            {
                Console.Error.WriteLine("Download file not found: " + _downloadFile);
                return 2;
            }

            string prefix = "http://127.0.0.1:" + port + "/";
            _downloadURL = prefix + "download/" + Uri.EscapeDataString(Path.GetFileName(_downloadFile));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Upgrade server for " + _productName + " " + _latestVersion + " build " + _latestBuild + " listening on " + prefix);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    ServeDownload(context.Request.Url.AbsolutePath, response);
                }
                else if (context.Request.HttpMethod == "POST")
                {
                    string answer;
                    try
                    {
                        XmlDocument request = new XmlDocument();
                        request.Load(context.Request.InputStream);
                        answer = Answer(request);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e.Message);
                        WriteXml(response, 500, Envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" +
                            Escape(e.Message) + "</faultstring></soap:Fault>"));
                        return;
                    }
                    WriteXml(response, 200, answer);
                }
                else
                {
                    response.StatusCode = 405;
                }
            }
            catch (Exception e)
            {
                // The client went away (for example a cancelled download).
                Console.Error.WriteLine(e.Message);
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        private static void ServeDownload(string path, HttpListenerResponse response)
        {
            if (Uri.UnescapeDataString(path) != "/download/" + Path.GetFileName(_downloadFile))
            {
                response.StatusCode = 404;
                return;
            }

            byte[] content = File.ReadAllBytes(_downloadFile);
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
        }

        private static string Answer(XmlDocument request)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            ns.AddNamespace("t", ServiceNamespace);
            XmlElement call = request.SelectSingleNode("/soap:Envelope/soap:Body/t:*", ns) as XmlElement;
            if (call == null)
            {
                throw new InvalidOperationException("No call in the http://tempuri.org/ namespace in the SOAP body.");
            }

            switch (call.LocalName)
            {
                case "HasUpgrade":
                    return HasUpgrade(Arg(call, "productName"), Arg(call, "productVersion"), Arg(call, "productBuild"));
                case "FinalizeUpgrade":
                    return FinalizeUpgrade(Int64.Parse(Arg(call, "upgradeId")));
                default:
                    throw new InvalidOperationException("Unknown method " + call.LocalName + ".");
            }
        }

        private static string HasUpgrade(string productName, string productVersion, string productBuild)
        {
            Version version;
            long build;
            bool hasUpgrade = false;
            string message;
            string downloadURL = "";
            long transactionId = 0;
            long returnCode;

            if (productName != _productName)
            {
                returnCode = UnknownProduct;
                message = "No upgrade is configured for the product '" + productName + "'.";
            }
            else if (!Version.TryParse(productVersion, out version) || !Int64.TryParse(productBuild, out build))
            {
                returnCode = UnknownVersion;
                message = "Unknown version '" + productVersion + "' build '" + productBuild + "'.";
            }
            else if (version < _latestVersion || (version == _latestVersion && build < _latestBuild))
            {
                hasUpgrade = true;
                returnCode = UpgradeAvailable;
                message = _productName + " " + _latestVersion + " (build " + _latestBuild + ") is available; this is version " +
                    version + " (build " + build + ").";
                downloadURL = _downloadURL;
                lock (_openTransactions)
                {
                    transactionId = ++_lastTransactionId;
                    _openTransactions.Add(transactionId);
                }
            }
            else
            {
                returnCode = LatestVersion;
                message = "Version " + version + " (build " + build + ") needs no upgrade; the latest is " + _latestVersion +
                    " (build " + _latestBuild + ").";
            }

            Console.WriteLine("HasUpgrade " + productName + " " + productVersion + " " + productBuild + ": " + hasUpgrade +
                " " + returnCode + (hasUpgrade ? " transaction " + transactionId : ""));
            return Envelope("<HasUpgradeResponse xmlns=\"" + ServiceNamespace + "\">" +
                "<HasUpgradeResult>" + XmlConvert.ToString(hasUpgrade) + "</HasUpgradeResult>" +
                "<upgradeMessage>" + Escape(message) + "</upgradeMessage>" +
                "<downloadURL>" + Escape(downloadURL) + "</downloadURL>" +
                "<updateTransactionId>" + transactionId + "</updateTransactionId>" +
                "<returnCode>" + returnCode + "</returnCode>" +
                "</HasUpgradeResponse>");
        }

        private static string FinalizeUpgrade(long upgradeId)
        {
            bool finalized;
            lock (_openTransactions)
            {
                finalized = _openTransactions.Remove(upgradeId);
            }

            Console.WriteLine("FinalizeUpgrade " + upgradeId + ": " + (finalized ? "finalized" : "not an open transaction"));
            return Envelope("<FinalizeUpgradeResponse xmlns=\"" + ServiceNamespace + "\">" +
                "<FinalizeUpgradeResult>" + XmlConvert.ToString(finalized) + "</FinalizeUpgradeResult>" +
                "</FinalizeUpgradeResponse>");
        }

        private static string Arg(XmlElement call, string name)
        {
            XmlNode node = call[name, ServiceNamespace];
            return node == null ? null : node.InnerText;
        }

        private static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace + "\"><soap:Body>" +
                body + "</soap:Body></soap:Envelope>";
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        private static void WriteXml(HttpListenerResponse response, int status, string xml)
        {
            byte[] content = Encoding.UTF8.GetBytes(xml);
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
