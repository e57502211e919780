using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void SilentDownloadGoesThroughTheCustomProxyOfThePreferences()
        {
            byte[] body = Encoding.ASCII.GetBytes("installer bytes");
            string prefsPath = PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml";
            string original = File.ReadAllText(prefsPath);
            using (var proxy = new RawHttpServer(body, body.Length, body.Length, 0))
            {
                var prefs = new XmlDocument();
                prefs.LoadXml(original);
                var settings = (XmlElement)prefs.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings");
                settings.SetAttribute("UseProxy", "true");
                settings.InnerXml = "<Proxy Type=\"CUSTOM\"><CustomSettings Address=\"127.0.0.1\" Port=\"" + proxy.Port +
                    "\" ByPassProxy=\"false\"><Authentication Enabled=\"false\" UserId=\"\" Password=\"\" /></CustomSettings></Proxy>";
                prefs.Save(prefsPath);
                string destination = TempFile();
                try
                {
                    var dm = new DownloadManager();
                    dm.LoadPSSProxySettings();
                    dm.DownloadUri = "http://updates.invalid/download/setup.exe";
                    dm.DestinationPath = destination;
                    dm.DownloadFileSilently();

                    Assert.True(dm.DownloadedSuccessful);
                    Assert.Equal(body, File.ReadAllBytes(destination));
                    Assert.StartsWith("GET http://updates.invalid/download/setup.exe ", proxy.RequestLine);
                }
                finally
                {
                    File.WriteAllText(prefsPath, original);
                    File.Delete(destination);
                }
            }
        }

        [Fact]
        public void KeepInLoopReportsProgressAndCompletionThroughItsDelegates()
        {
            using (var server = new UpgradeServerProcess("1.0.1", 100))
            {
                string destination = TempFile();
                int percentage = 0;
                string aborted = null;
                var done = new ManualResetEventSlim();
                var dm = NewManager(server.DownloadURL, destination);

                dm.DownloadFileKeepInLoop(p => percentage = Math.Max(percentage, p), () => done.Set(), e => { aborted = e; done.Set(); });

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(aborted);
                Assert.InRange(percentage, 1, 100);
                Assert.True(dm.DownloadedSuccessful);
                Assert.Equal(File.ReadAllBytes(server.ServedFile), File.ReadAllBytes(destination));
                File.Delete(destination);
            }
        }

        [Fact]
        public void CustomProgressFormFollowsTheDownloadToItsEnd()
        {
            using (var server = new UpgradeServerProcess("1.0.1", 100))
            {
                string destination = TempFile();
                var dm = NewManager(server.DownloadURL, destination);
                var form = new RecordingProgressForm();

                ModalDialogs.Answer(() => dm.DownloadFileShowProgressCustomForm(form), f => { });

                Assert.True(dm.DownloadedSuccessful);
                Assert.True(form.Stopped);
                Assert.Equal(100, form.LastValue);
                Assert.EndsWith(server.DownloadURL, form.Description);
                Assert.Equal(File.ReadAllBytes(server.ServedFile), File.ReadAllBytes(destination));
                File.Delete(destination);
            }
        }

        [Fact]
        public void CancelOnTheDefaultProgressFormCancelsTheDownload()
        {
            using (var server = new RawHttpServer(new byte[400000], 400000, 4000, 100))
            {
                string destination = TempFile();
                var dm = NewManager("http://127.0.0.1:" + server.Port + "/setup.exe", destination);

                ModalDialogs.Answer(() => dm.DownloadFileShowProgressDef(), form =>
                    Click(form, form is DefaultProgressbarForm ? PSSLanguageManager.Instance["BTN_CANCEL"] : "Yes"));

                Assert.True(dm.DownloadCancelled);
                Assert.False(dm.DownloadedSuccessful);
                File.Delete(destination);
            }
        }

        [Fact]
        public void FileShorterThanAnnouncedIsRefused()
        {
            using (var server = new RawHttpServer(new byte[30000], 60000, 30000, 0))
            {
                string destination = TempFile();
                var dm = NewManager("http://127.0.0.1:" + server.Port + "/setup.exe", destination);

                ModalDialogs.Answer(() => dm.DownloadFileShowProgressDef(), form => { });

                Assert.False(dm.DownloadedSuccessful);
                File.Delete(destination);
            }
        }

        private static DownloadManager NewManager(string uri, string destination)
        {
            var dm = new DownloadManager();
            dm.LoadPSSProxySettings();
            dm.DownloadUri = uri;
            dm.DestinationPath = destination;
            return dm;
        }

        private static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe");
        }

        internal static void Click(Form form, string text)
        {
            // Later, from the message loop: a click that opens a message box would otherwise block
            // the timer that answers it.
            Button button = Descendants(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
            form.BeginInvoke((Action)button.PerformClick);
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        private class RecordingProgressForm : Form, DownloadManager.IProgressbar
        {
            public int LastValue = -1;
            public bool Stopped;
            public string Description { get; set; }
            public void Start() { }
            public void StartAsync() { }
            public void Stop() { Stopped = true; DialogResult = DialogResult.OK; }
            public void InterruptAndAbort(string errorString) { DialogResult = DialogResult.Cancel; }
            public void Increment(int incValue) { }
            public void SetValue(int progressPercentage) { LastValue = progressPercentage; }
        }

        /// <summary>
        /// Answers one HTTP request on 127.0.0.1 with the given Content-Length, sending the body in
        /// pieces with pauses between them and closing after it: a slow server, or one that cuts
        /// the body short of what it announced.
        /// </summary>
        private sealed class RawHttpServer : IDisposable
        {
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly int Port;
            public string RequestLine;

            public RawHttpServer(byte[] body, int announced, int piece, int pauseMs)
            {
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                Task.Run(() =>
                {
                    try
                    {
                        using (TcpClient client = _listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            var reader = new StreamReader(stream, Encoding.ASCII);
                            RequestLine = reader.ReadLine();
                            while (!String.IsNullOrEmpty(reader.ReadLine())) { }
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " +
                                announced + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            for (int sent = 0; sent < body.Length; sent += piece)
                            {
                                stream.Write(body, sent, Math.Min(piece, body.Length - sent));
                                stream.Flush();
                                Thread.Sleep(pauseMs);
                            }
                        }
                    }
                    catch (Exception) { }
                });
            }

            public void Dispose()
            {
                _listener.Stop();
            }
        }
    }
}
