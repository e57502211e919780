using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The upgrade server stand-in (stubs/UpgradeServer) run on a free 127.0.0.1 port, serving a
    /// random file; killed on Dispose.
    /// </summary>
    internal sealed class UpgradeServerProcess : IDisposable
    {
        private readonly Process _process;
        public readonly string ServedFile;
        public readonly string Link;

        public UpgradeServerProcess(string latestVersion, long latestBuild)
        {
            ServedFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe");
            var content = new byte[300000];
            new Random(8).NextBytes(content);
            File.WriteAllBytes(ServedFile, content);

            int port = FreePort();
            Link = "http://127.0.0.1:" + port + "/UpgradeService.asmx";
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(UpgradeServerProcess).Assembly.CodeBase).LocalPath), "UpgradeServer.exe");
            _process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"PDF Sign&Seal\" " + latestVersion + " " + latestBuild + " \"" + ServedFile + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string ready = _process.StandardOutput.ReadLine();
            if (ready == null || !ready.Contains("listening"))
                throw new InvalidOperationException("the upgrade server did not start: " + ready);
            Task.Run(() => _process.StandardOutput.ReadToEnd());
        }

        public string DownloadURL
        {
            get { return new Uri(new Uri(Link), "/download/" + Path.GetFileName(ServedFile)).AbsoluteUri; }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit();
            File.Delete(ServedFile);
        }
    }
}
