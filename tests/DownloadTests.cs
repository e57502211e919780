/*
 * Tests DownloadManager's silent, keep-in-loop and progress-form downloads against local servers.
 * RawHttpServer answers one request with a chosen Content-Length, piece size and pause, and
 * UpgradeServerProcess serves a real file. The silent tests rewrite ConnectionSettings in the
 * preferences file to pick a proxy mode and put the original text back in a finally block. The
 * dialog tests run inside DialogThreadEvents so WebClient events come back to the dialog thread,
 * and they answer each form that opens through ModalDialogs.Answer. Each test deletes its
 * temporary destination at the end.
 */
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
            // The announced length equals the body and it is sent as a single piece with no pause,
            // so this server gives a complete, immediate answer while acting as the proxy.
            byte[] body = Encoding.ASCII.GetBytes("installer bytes");
            using (var proxy = new RawHttpServer(body, body.Length, body.Length, 0))
            {
                // The target host ends in the reserved .invalid domain, which cannot resolve, so a
                // successful download shows that the request went through the configured proxy.
                DownloadManager dm = SilentDownloadWithProxy("<Proxy Type=\"CUSTOM\"><CustomSettings Address=\"127.0.0.1\" Port=\"" + proxy.Port +
                    "\" ByPassProxy=\"false\"><Authentication Enabled=\"false\" UserId=\"\" Password=\"\" /></CustomSettings></Proxy>",
                    "http://updates.invalid/download/setup.exe", body);

                Assert.True(dm.DownloadedSuccessful);
                // A request sent to a proxy carries the absolute URI in its request line. The
                // direct case in the next test carries only the path.
                Assert.StartsWith("GET http://updates.invalid/download/setup.exe ", proxy.RequestLine);
            }
        }

        [Fact]
        public void SilentDownloadInBrowserProxyModeGoesDirectWhenTheBrowserUsesNoProxy()
        {
            byte[] body = Encoding.ASCII.GetBytes("installer bytes");
            using (var server = new RawHttpServer(body, body.Length, body.Length, 0))
            {
                // In browser mode the test expects a direct connection to the server, which the
                // path-only request line below confirms.
                DownloadManager dm = SilentDownloadWithProxy("<Proxy Type=\"IE\" />", "http://127.0.0.1:" + server.Port + "/setup.exe", body);

                Assert.True(dm.DownloadedSuccessful);
                Assert.StartsWith("GET /setup.exe ", server.RequestLine);
            }
        }

        /// <summary>
        /// Turns the preferences' proxy on with the given Proxy element, downloads silently and
        /// checks the file against the body; the preferences are put back after.
        /// </summary>
        private static DownloadManager SilentDownloadWithProxy(string proxyXml, string uri, byte[] body)
        {
            // The file is edited in place, and its original text is kept so that the finally block
            // can restore it even when the download or an assertion throws.
            string prefsPath = PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml";
            string original = File.ReadAllText(prefsPath);
            var prefs = new XmlDocument();
            prefs.LoadXml(original);
            // The file must contain this element; otherwise settings is null and the next line
            // throws.
            var settings = (XmlElement)prefs.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings");
            settings.SetAttribute("UseProxy", "true");
            // Replacing InnerXml drops any proxy element already there, so only the given one
            // remains.
            settings.InnerXml = proxyXml;
            // The save comes before NewManager calls LoadPSSProxySettings, so the manager is built
            // after the file holds the new proxy element.
            prefs.Save(prefsPath);
            string destination = TempFile();
            try
            {
                var dm = NewManager(uri, destination);
                dm.DownloadFileSilently();
                // A missing file compares as null against the body, so the failure shows up as a
                // mismatch instead of a FileNotFoundException.
                Assert.Equal(body, File.Exists(destination) ? File.ReadAllBytes(destination) : null);
                return dm;
            }
            finally
            {
                // Writing back the saved text, rather than re-saving the XmlDocument, restores the
                // file byte for byte; this runs whether the try block returns or throws.
                File.WriteAllText(prefsPath, original);
                // File.Delete does not throw when the download never created the file.
                File.Delete(destination);
            }
        }

        [Fact]
        public void KeepInLoopReportsProgressAndCompletionThroughItsDelegates()
        {
            using (var server = new UpgradeServerProcess("1.0.1", 100))
            {
                string destination = TempFile();
                // The highest percentage seen is kept, so the range check below does not depend on
                // the order in which progress callbacks arrive.
                int percentage = 0;
                string aborted = null;
                var done = new ManualResetEventSlim();
                var dm = NewManager(server.DownloadURL, destination);

                // Both the completion and the abort delegates set done, so the wait ends either
                // way, and aborted tells the two apart.
                dm.DownloadFileKeepInLoop(p => percentage = Math.Max(percentage, p), () => done.Set(), e => { aborted = e; done.Set(); });

                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(aborted);
                // The range 1 to 100 only requires at least one progress report above zero.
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
                RecordingProgressForm form = null;

                // The form is assigned inside the lambda so it can be inspected after Answer
                // returns. The answer callback does nothing because RecordingProgressForm sets its
                // own DialogResult in Stop or InterruptAndAbort, which is what ends a modal form.
                ModalDialogs.Answer(() => DialogThreadEvents.Run(() => dm.DownloadFileShowProgressCustomForm(form = new RecordingProgressForm())), f => { });

                Assert.True(dm.DownloadedSuccessful);
                // Stopped shows that Stop ran, LastValue shows that the last SetValue reported
                // 100, and Description must end with the download URL.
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
            // 400000 bytes are sent in 4000-byte pieces with 100 ms pauses, giving 100 pieces over
            // about ten seconds, which leaves time for the Cancel click to land mid-download.
            using (var server = new RawHttpServer(new byte[400000], 400000, 4000, 100))
            {
                string destination = TempFile();
                var dm = NewManager("http://127.0.0.1:" + server.Port + "/setup.exe", destination);

                // The default progress form is answered with the localized Cancel text. Any other
                // form that opens is answered by clicking its "Yes" button.
                ModalDialogs.Answer(() => DialogThreadEvents.Run(dm.DownloadFileShowProgressDef), form =>
                    Click(form, form is DefaultProgressbarForm ? PSSLanguageManager.Instance["BTN_CANCEL"] : "Yes"));

                Assert.True(dm.DownloadCancelled);
                Assert.False(dm.DownloadedSuccessful);
                File.Delete(destination);
            }
        }

        /// <summary>
        /// With 60000 announced and 30000 sent, the short file is refused. With -1, no
        /// Content-Length header is sent and the file is kept.
        /// </summary>
        [Theory]
        [InlineData(60000, false)]
        [InlineData(-1, true)]
        public void FileShorterThanAnnouncedIsRefusedAndOneOfUnannouncedSizeIsKept(int announced, bool kept)
        {
            // The 30000 bytes go out as three 10000-byte writes 50 ms apart, and then the
            // connection closes.
            using (var server = new RawHttpServer(new byte[30000], announced, 10000, 50))
            {
                string destination = TempFile();
                var dm = NewManager("http://127.0.0.1:" + server.Port + "/setup.exe", destination);

                // No form is answered, so the progress form has to close by itself when the
                // download ends.
                ModalDialogs.Answer(() => DialogThreadEvents.Run(dm.DownloadFileShowProgressDef), form => { });

                Assert.Equal(kept, dm.DownloadedSuccessful);
                // A body cut short of its announced length must not set SpecialError.
                Assert.False(dm.SpecialError);
                File.Delete(destination);
            }
        }

        /// <summary>
        /// Proxy settings are loaded before the URI and destination are set, on a fresh manager for
        /// each test.
        /// </summary>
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
            // The "N" format gives 32 hex digits with no hyphens, so each destination is a unique
            // .exe name in the temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe");
        }

        /// <summary>
        /// Ampersands are stripped because they mark mnemonics in button text. First throws
        /// InvalidOperationException when no button matches.
        /// </summary>
        internal static void Click(Form form, string text)
        {
            // Later, from the message loop: a click that opens a message box would otherwise block
            // the timer that answers it.
            Button button = Descendants(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
            form.BeginInvoke((Action)button.PerformClick);
        }

        /// <summary>
        /// The walk is a recursive pre-order: each child is yielded, then all of its descendants,
        /// so nested buttons are found.
        /// </summary>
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
            /// <summary>
            /// -1 means that SetValue has not been called.
            /// </summary>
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
        /// Runs code that downloads behind a dialog so that the WebClient's events come back to this
        /// dialog thread, as they do in the program. Mono's WindowsFormsSynchronizationContext posts
        /// to the thread that made the process's first control: in a test run, an earlier test's
        /// finished dialog thread.
        /// </summary>
        internal sealed class DialogThreadEvents : SynchronizationContext
        {
            /// <summary>
            /// The control belongs to the thread that constructs the context, so every Post and
            /// Send runs on that thread.
            /// </summary>
            private readonly Control _control = new Control();

            private DialogThreadEvents()
            {
                // Creating the handle here is needed because BeginInvoke and Invoke need a handle
                // to marshal to the owning thread.
                _control.CreateControl();
            }

            /// <summary>
            /// Post queues the callback and returns, which matches asynchronous event delivery.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                _control.BeginInvoke(d, new object[] { state });
            }

            /// <summary>
            /// Send blocks until the callback has run on the control's thread.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                _control.Invoke(d, new object[] { state });
            }

            /// <summary>
            /// AutoInstall is turned off so that creating controls inside code does not replace the
            /// context installed here. It is turned back on in finally. The context itself stays on
            /// the calling thread after Run returns.
            /// </summary>
            public static void Run(Action code)
            {
                WindowsFormsSynchronizationContext.AutoInstall = false;
                try
                {
                    // The context must be in place before code starts the download, so that events
                    // are posted to this thread's control.
                    SetSynchronizationContext(new DialogThreadEvents());
                    code();
                }
                finally
                {
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                }
            }
        }

        /// <summary>
        /// Answers one HTTP request on 127.0.0.1 with the given Content-Length (none when
        /// negative), sending the body in pieces with pauses between them and closing after it: a
        /// slow server, or one that cuts the body short of what it announced.
        /// </summary>
        private sealed class RawHttpServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free loopback port, which is read back once the
            /// listener has started.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly int Port;
            public string RequestLine;

            public RawHttpServer(byte[] body, int announced, int piece, int pauseMs)
            {
                _listener.Start();
                Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
                // Only a single AcceptTcpClient call is made, so the server answers one
                // connection, on a pool thread, and then ends.
                Task.Run(() =>
                {
                    try
                    {
                        using (TcpClient client = _listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            var reader = new StreamReader(stream, Encoding.ASCII);
                            // RequestLine is set on the pool thread. The tests read it after the
                            // download has finished.
                            RequestLine = reader.ReadLine();
                            // Header lines are skipped up to the blank line. A null at end of
                            // stream ends the loop too.
                            while (!String.IsNullOrEmpty(reader.ReadLine())) { }
                            // "Connection: close" lets a client with no Content-Length read until
                            // the socket closes, which is what the unannounced-size case relies
                            // on.
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\n" +
                                (announced < 0 ? "" : "Content-Length: " + announced + "\r\n") + "Connection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            // For a 30000-byte body in pieces of 10000, sent takes the values 0,
                            // 10000 and 20000. Math.Min trims the last piece when the body length
                            // is not a multiple of the piece size.
                            for (int sent = 0; sent < body.Length; sent += piece)
                            {
                                stream.Write(body, sent, Math.Min(piece, body.Length - sent));
                                stream.Flush();
                                // The pause also follows the last piece, so the connection closes
                                // pauseMs after the final write.
                                Thread.Sleep(pauseMs);
                            }
                        }
                    }
                    catch (Exception) { }
                });
            }

            public void Dispose()
            {
                // Stopping the listener makes a pending AcceptTcpClient throw, and the catch in
                // the task swallows that.
                _listener.Stop();
            }
        }
    }
}
