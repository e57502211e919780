/*
 * Downloads one URI to a local file with a WebClient, applying proxy settings first, in one of
 * four modes: a blocking call, an asynchronous call that reports to caller delegates, an
 * asynchronous call behind the built-in modal progress dialog, and the same with a caller's form.
 * Every mode first runs SetupProxySettings, which refuses to proceed while ConnectionSettings is
 * null, so settings must be assigned or loaded before downloading. In the asynchronous modes the
 * WebClient's progress and completion handlers update shared flags and the stored file size, then
 * relay to the three public events that progress forms subscribe to. After a download,
 * DownloadedSuccessful, DownloadCancelled and SpecialError describe the outcome.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using PDFSnS.XML;
using System.Runtime.InteropServices;
using PDFSnSBizRules;

namespace PDFSnS
{
    public class DownloadManager
    {
        #region CConnectionSettings embedded Class
        /// <summary>
        /// Plain holder of proxy settings that SetupProxySettings turns into a WebProxy. Its values
        /// come from assignment, from LoadIEProxySettings, or from the preferences file through
        /// LoadPSSProxySettings. A new instance starts in the no-proxy state of Reset.
        /// </summary>
        public class CConnectionSettings
        {
            private string _proxyAddress;
            private int _proxyPort;
            private bool _bypassProxyForLocalConnections;
            private bool _needAuthentication;
            private string _userName;
            private string _password;
            private bool _useProxy;
            #region properties
            public string ProxyAddress
            {
                get { return _proxyAddress; }
                set { _proxyAddress = value; }
            }
            public int ProxyPort
            {
                get { return _proxyPort; }
                set { _proxyPort = value; }
            }
            public bool BypassProxyForLocalConnections
            {
                get { return _bypassProxyForLocalConnections; }
                set { _bypassProxyForLocalConnections = value; }
            }
            public bool NeedAuthentication
            {
                get { return _needAuthentication; }
                set { _needAuthentication = value; }
            }
            public string UserName
            {
                get { return _userName; }
                set { _userName = value; }
            }
            public string Password
            {
                get { return _password; }
                set { _password = value; }
            }
            public bool UseProxy
            {
                get { return _useProxy; }
                set { _useProxy = value; }
            }
            #endregion properties

            #region methods
            public CConnectionSettings()
            {
                Reset();
            }

            /// <summary>
            /// Restores a direct connection with an empty host, port 0 and no credentials.
            /// SetupProxySettings ignores the other fields while UseProxy is false.
            /// </summary>
            public void Reset()
            {
                this._useProxy = false;
                _proxyAddress = "";
                _proxyPort = 0;
                _bypassProxyForLocalConnections = false;
                _needAuthentication = false;
                _userName = "";
                _password = "";
            }

            /// <summary>
            /// Useful for Loading proxy settings from current Web Browser (Internet Explorer)
            /// Probably will not work for any other Web browser
            /// </summary>
            public void LoadIEProxySettings()
            {
                IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
                Uri probeUri = new Uri("http://www.google.com");
                // GetProxy returns the destination itself when the request would go direct, so
                // only a different URI is taken as a proxy. With none, UseProxy is cleared and the
                // other fields keep their previous values.
                Uri uri = defaultProxy.GetProxy(probeUri);
                _useProxy = uri != probeUri;
                if (_useProxy)
                {
                    _proxyAddress = uri.Host;
                    _proxyPort = uri.Port;
                    // Records whether the default proxy bypasses the probe URI itself.
                    _bypassProxyForLocalConnections = defaultProxy.IsBypassed(probeUri);
                    if (defaultProxy.Credentials != null)
                    {
                        // Only credentials registered for Basic authentication on the probe URI
                        // are copied. Without them, NeedAuthentication, the user name and the
                        // password keep their earlier values.
                        NetworkCredential nc = defaultProxy.Credentials.GetCredential(probeUri, "Basic");
                        if (nc != null)
                        {
                            _needAuthentication = true;
                            _userName = nc.UserName;
                            _password = nc.Password;
                        }
                    }
                }
            }
            #endregion methods
        }
        #endregion

        private string _downloadUri = "";
        /// <summary>
        /// Set true only by CancelDownload; apart from that it changes only through its property.
        /// </summary>
        private bool _downloadCancelled = false;
        private string _destinationPath = "";
        private WebClient _webClient = null;

        
        /// <summary>
        /// Null until it is assigned or LoadPSSProxySettings creates it. While it is null, every
        /// download method returns without downloading.
        /// </summary>
        private CConnectionSettings _connSettings;
        /// <summary>
        /// Outcome flag shared by all modes. It is set by the blocking call, by Completed and by
        /// validateDownloadedPDF, and cleared by cancellation, errors and the low-disk check.
        /// </summary>
        private bool _downloadedSuccessful = false;
        /// <summary>
        /// Raised by ProgressChanged when free disk space runs short. Completed then shows
        /// _specialErrorString if the completion carries an error. Nothing in this class clears it
        /// again.
        /// </summary>
        private bool _specialError = false;
        private string _specialErrorString = "";

        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        // Export from the DLL
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        static extern int GetDiskFreeSpaceEx(string dirName,
                           out ulong lpFreeBytesAvailable,
                           out ulong lpTotalNumberOfBytes,
                           out ulong lpTotalNumberOfFreeBytes);
        #region properties
        public string DownloadUri
        {
            set { _downloadUri = value; }
            get { return _downloadUri; }
        }
        public bool DownloadCancelled
        {
            get { return _downloadCancelled; }
            set { _downloadCancelled = value; }
        }
        public string DestinationPath
        {
            set { _destinationPath = value; }
            get { return _destinationPath; }
        }
        public CConnectionSettings ConnectionSettings
        {
            set { this._connSettings = value; }
            get { return this._connSettings; }
        }
        public bool DownloadedSuccessful
        {
            get { return _downloadedSuccessful; }
            set { _downloadedSuccessful = value; }
        }
        public bool SpecialError
        {
            get { return _specialError; }
            set { _specialError = value; }
        }
        public string SpecialErrorString
        {
            get { return _specialErrorString; }
            set { _specialErrorString = value; }
        }
        #endregion

        /// <summary>
        /// Total size announced by the server. It is refreshed on each progress event and compared
        /// with the written file's length after the default-dialog download.
        /// </summary>
        private ulong _sourcePDFSizeInBytes = 0;
        public ulong SourcePDFSizeInBytes
        {
            get { return _sourcePDFSizeInBytes; }
            set { _sourcePDFSizeInBytes = value; }
        }

        #region member_definitions
            //delegate definition for download progress changed
            public delegate void DownloadProgressChanged(int completePercentage);
            //delegate definition for interrupt and abort
            public delegate void DownloadAborted(String errorString);
            /// <summary>
            /// Signatures of the three public events. DownloadAborted receives an error text, which
            /// Completed always passes as an empty string.
            /// </summary>
            public delegate void DownloadFinished();            
        #endregion

        #region download_progress_events
            /// <summary>
            /// Raised from ProgressChanged and Completed only during DownloadFileAsync downloads;
            /// the blocking DownloadFileSilently raises none of them.
            /// </summary>
            public event DownloadProgressChanged downloadProgressChanged;
            public event DownloadFinished downloadFinished;
            public event DownloadAborted downloadAborted;            
        #endregion

        #region methods
            /// <summary>
            /// One WebClient serves the whole life of the manager, and its asynchronous progress
            /// and completion events are routed to ProgressChanged and Completed.
            /// </summary>
            public DownloadManager()
            {
                _webClient = new WebClient();    
                _webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
                _webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            }

            /// <summary>
            /// Blocks until the file is written or the request fails. Failures are shown in a
            /// message box rather than thrown, and the result is left in DownloadedSuccessful.
            /// </summary>
            public void DownloadFileSilently()
            {
                // False only when ConnectionSettings is null or the proxy cannot be built. The
                // method then returns without a message and without changing DownloadedSuccessful.
                if (!SetupProxySettings())
                    return;
                // new Uri throws UriFormatException for a malformed DownloadUri. This line sits
                // outside the try, so that exception reaches the caller.
                Uri uriDownload = new Uri(_downloadUri);

                try
                {
                    _webClient.DownloadFile(uriDownload, _destinationPath);
                    _downloadedSuccessful = true;
                }
                catch (WebException webEx)
                {
                    MessageBox.Show ( webEx.Message );
                    _downloadedSuccessful = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);                    
                    _downloadedSuccessful = false;
                }     
            }

            /// <summary>
            /// Starts the download and returns at once. The caller learns the outcome through the
            /// supplied delegates, any of which may be null.
            /// </summary>
            public void DownloadFileKeepInLoop(
                DownloadProgressChanged progressDelegate,
                DownloadFinished completedDelegate,
                DownloadAborted abortedDelegate)
            {
                if (!SetupProxySettings())
                    return;

                // The delegates are added to the events and not removed afterwards, so they also
                // receive the events of later downloads on this instance.
                if (progressDelegate != null)
                    this.downloadProgressChanged += progressDelegate;
                if (completedDelegate != null)
                    this.downloadFinished += completedDelegate;
                if (abortedDelegate != null)
                    this.downloadAborted += abortedDelegate;

                Uri uriDownload = new Uri(_downloadUri);

                try
                {
                    // Completed sets success once the download has ended well.
                    _downloadedSuccessful = false;
                    _webClient.DownloadFileAsync(uriDownload, _destinationPath);
                }
                catch (WebException webEx)
                {
                    MessageBox.Show ( webEx.Message );
                    _downloadedSuccessful = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            /// <summary>
            /// Downloading file using default progressbar
            /// </summary>
            public void DownloadFileShowProgressDef()
            {
                if (!SetupProxySettings())
                    return;

                // A fresh dialog is wired to the three events for this download only; it is
                // unhooked and disposed at the end of the method.
                DefaultProgressbarForm progressBar = new DefaultProgressbarForm();
                this.downloadProgressChanged += progressBar.SetValue;
                this.downloadFinished += progressBar.Stop;
                this.downloadAborted += progressBar.InterruptAndAbort;

                Uri uriDownload = new Uri(_downloadUri);

                try
                {
                    // WebClient raises its events through the synchronization context captured at
                    // this call. When this runs on a UI thread, progress and completion arrive
                    // while the ShowDialog loop below runs, and Stop or InterruptAndAbort close
                    // the dialog.
                    _webClient.DownloadFileAsync(uriDownload, _destinationPath);
                    progressBar.Description = progressBar.Description + Environment.NewLine + DownloadUri;
                    // The dialog returns Cancel after the user's cancel or after InterruptAndAbort
                    // on an error or cancelled completion, and returns OK after Stop on success.
                    if (progressBar.ShowDialog() == DialogResult.Cancel)
                    {
                        CancelDownload();
                    }
                    else
                    {
                        // The success recorded by Completed is checked again against the file on
                        // disk.
                        validateDownloadedPDF();
                    }
                }
                
                catch (WebException webEx)
                {
                    MessageBox.Show ( webEx.Message );
                    _downloadedSuccessful = false;
                    progressBar.Stop();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    _downloadedSuccessful = false;
                }
                // Reached after success and after the caught exceptions alike, so a reused manager
                // does not call into a disposed form.
                this.downloadProgressChanged -= progressBar.SetValue;
                this.downloadFinished -= progressBar.Stop;
                this.downloadAborted -= progressBar.InterruptAndAbort;
                progressBar.Dispose();
            }

            /// <summary>
            /// Just like custom form which implements the IProgressBar interface and injects the dependency
            /// </summary>
            /// <param name="frm"></param>
            public void DownloadFileShowProgressCustomForm(Form frm)
            {
                if (!SetupProxySettings())
                    return;

                // A form that does not implement IProgressbar makes the method return before any
                // download starts.
                IProgressbar progressBar = frm as IProgressbar;
                if (progressBar == null)
                    return;

                this.downloadProgressChanged += progressBar.SetValue;
                this.downloadFinished += progressBar.Stop;
                this.downloadAborted += progressBar.InterruptAndAbort;

                Uri uriDownload = new Uri(_downloadUri);
                
                try
                {
                    _webClient.DownloadFileAsync(uriDownload, _destinationPath);
                    progressBar.Description = progressBar.Description + Environment.NewLine + DownloadUri;
                    // Returns only when the caller's form closes, so its Stop and
                    // InterruptAndAbort must close it for this call to end.
                    if (frm.ShowDialog() == DialogResult.Cancel)
                    {
                        CancelDownload();
                    }
                }                
                catch (WebException webEx)
                {
                    _downloadedSuccessful = false;
                    progressBar.Stop();
                    MessageBox.Show(webEx.Message);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);                    
                    _downloadedSuccessful = false;
                }
            }

            /// <summary>
            /// load web proxy settings as PDF Sign&Seal settings are set
            /// </summary>
            public bool LoadPSSProxySettings()
            {
                // Creates the settings holder when it is missing. Once this call completes, the
                // download methods no longer stop at a null ConnectionSettings.
                if (_connSettings == null)
                    _connSettings = new CConnectionSettings();//build the object

                // ConnectionSettings here names the serializable type from PDFSnS.XML read from
                // the preferences file, not the CConnectionSettings property.
                XmlSerializer xs = new XmlSerializer(typeof(ConnectionSettings));
                ConnectionSettings csSetting;

                XmlDocument xmlDoc = new XmlDocument();
                // Loading, node lookup and deserializing are not wrapped in a try, so a missing or
                // malformed preferences file throws to the caller.
                xmlDoc.Load(PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml");

                XmlNode node = xmlDoc.SelectSingleNode(@"/PDFSnSPreferences/ConnectionSettings");
                
                csSetting = (ConnectionSettings)xs.Deserialize(new XmlNodeReader(node));

                this._connSettings.UseProxy = csSetting.UseProxy;
                // With the proxy switched off, only UseProxy is updated. The call returns before
                // SetupProxySettings, leaving any proxy already set on the WebClient in place.
                if (!this._connSettings.UseProxy)
                    return true;
                
                //Proxy settings loading
                if (csSetting.Proxy.Type == ProxyType.IE)
                {
                    //IE Proxy settings loading
                    _connSettings.LoadIEProxySettings();
                }                    
                else
                {
                    // Custom settings copy every field, including the credentials, even when
                    // authentication is disabled.
                    _connSettings.ProxyAddress = csSetting.Proxy.CustomSettings.Address;
                    _connSettings.ProxyPort = csSetting.Proxy.CustomSettings.Port;
                    _connSettings.BypassProxyForLocalConnections = csSetting.Proxy.CustomSettings.ByPassProxy;
                    _connSettings.NeedAuthentication = csSetting.Proxy.CustomSettings.Authentication.Enabled;
                    _connSettings.UserName = csSetting.Proxy.CustomSettings.Authentication.UserId;
                    _connSettings.Password = csSetting.Proxy.CustomSettings.Authentication.Password;
                }

                // Applies the loaded values to the WebClient now; false reports that the proxy
                // could not be built.
                if (!SetupProxySettings())
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Builds a WebProxy from ConnectionSettings and installs it on the WebClient. It
            /// returns false for null settings or when construction throws, for example for a host
            /// that does not form a valid URI. With UseProxy false it returns true and leaves the
            /// client's proxy unchanged.
            /// </summary>
            private bool SetupProxySettings()
            {   
                //if no connection string is provided then no need to setup the proxy            
                if ( _connSettings == null)                
                    return false;

                if (_connSettings.UseProxy)
                {
                    try
                    {
                        WebProxy wp = new WebProxy(_connSettings.ProxyAddress, _connSettings.ProxyPort);
                        wp.BypassProxyOnLocal = _connSettings.BypassProxyForLocalConnections;
                        if (_connSettings.NeedAuthentication)
                        {
                            NetworkCredential nc = new NetworkCredential(_connSettings.UserName, _connSettings.Password);
                            // Explicit credentials replace the default ones only when
                            // authentication is required; otherwise no credentials are set on the
                            // proxy here.
                            wp.UseDefaultCredentials = false;
                            wp.Credentials = nc;
                        }

                        _webClient.Proxy = wp;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// CancelAsync still leads to the completion event with Cancelled set, so Completed
            /// runs and raises downloadAborted. The client is disposed right after, and both flags
            /// record the cancellation.
            /// </summary>
            public void CancelDownload()
            {
                _webClient.CancelAsync();
                _webClient.Dispose();
                _downloadedSuccessful = false;
                _downloadCancelled = true;
            }

            private void ProgressChanged(object sender,DownloadProgressChangedEventArgs e )
            {
                // Kept for the size comparison in validateDownloadedPDF. A server that announces
                // no size (-1) gives the bytes received so far instead.
                _sourcePDFSizeInBytes = (ulong)(e.TotalBytesToReceive < 0 ? e.BytesReceived : e.TotalBytesToReceive);

                ulong FreeBytesAvailable, TotalNumberOfBytes, TotalNumberOfFreeBytes;
                // Reduces the destination to its drive for GetDiskFreeSpaceEx: C:\Docs\a.pdf gives
                // the root C:\ and then C:. A relative path has an empty root, so the method
                // returns here and progress is not relayed to subscribers.
                string dirName = Path.GetPathRoot(_destinationPath);
                if (dirName.Length > 0)
                    dirName = dirName.Substring(0, Math.Min(2, dirName.Length));//two letter string to satisfy the function
                else
                    return;

                // Example: with 52000 bytes announced, 12000 received and 50000 free, the 40000
                // still to come fit and progress is relayed. With 40000 free, the download is
                // cancelled.
                GetDiskFreeSpaceEx(dirName, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);
                // Runs on every progress event, against the bytes still to come, since those already
                // written have left the free space; a rest exactly as large as it is also rejected.
                if (_sourcePDFSizeInBytes - (ulong)e.BytesReceived >= FreeBytesAvailable)
                {
                    //do not download and cancel it
                    _downloadedSuccessful = false;
                    _specialError = true;
                    _specialErrorString = PLM["DOWNLOAD_MANAGER_ERR_NOT_ENOUGH_SPACE"];
                    // Cancelling here makes Completed run with the download marked failed. The
                    // special message is shown there only when that completion carries an error.
                    _webClient.CancelAsync();
                    _webClient.Dispose();
                    return;
                }
                // Only reached when the space check passes, so subscribers see no further progress
                // once space runs short.
                if (downloadProgressChanged != null)
                    this.downloadProgressChanged(e.ProgressPercentage);
            }

            /// <summary>
            /// Runs once per asynchronous download and chooses one outcome in order. An error or a
            /// cancellation clears success and raises downloadAborted with an empty text; otherwise
            /// success is set and downloadFinished is raised. Each event is raised only when it has
            /// subscribers.
            /// </summary>
            private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    _downloadedSuccessful = false;
                    if (_specialError)
                        MessageBox.Show ( _specialErrorString, PLM["RSE_PDF_SNS"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (downloadAborted!= null)
                        this.downloadAborted("");
                    return;
                }
                else if (e.Cancelled)
                {
                    _downloadedSuccessful = false;
                    if (downloadAborted != null)
                        this.downloadAborted("");
                    return;
                }

                _downloadedSuccessful = true;
                if (this.downloadFinished != null)
                    this.downloadFinished();
            }

            /// <summary>
            /// Sample of the required call order on a separate DownloadManager: assign
            /// ConnectionSettings, optionally fill them from the system proxy, set the source URI
            /// and the destination file, then start a blocking download. It does not use or change
            /// this instance.
            /// </summary>
            public void HowToUseDownloadManager()
            {
                DownloadManager dm = new DownloadManager();//build the object
                dm.ConnectionSettings = new CConnectionSettings();

                //if any connection setting is provided then no need to call following function call, just do the task

                //fill the IE proxy setting by calling following function
                dm.ConnectionSettings.LoadIEProxySettings();//this function fill this structure

                dm.DownloadUri = "http://downloads.sourceforge.net/sevenzip/7z910.exe";//link of file to be downloaded
                dm.DestinationPath = @"D:\Documents and Settings\sample.user\My Documents\Downloads\7z910.exe";//file where to store the downloaded file + filename also
                dm.DownloadFileSilently();                
            }

            /// <summary>
            /// Success requires a non-empty file whose length equals TotalBytesToReceive (the bytes
            /// received, when no size was announced) from the last progress event. Example:
            /// announced 52000 with a 52000-byte file is success; a 40000-byte file is not. A
            /// missing file throws inside the try and also counts as failure.
            /// </summary>
            private void validateDownloadedPDF()
            {
                // An empty destination counts as failure without touching the file system.
                if (String.IsNullOrEmpty(_destinationPath))
                {
                    this._downloadedSuccessful = false;
                    return;
                }

                try
                {
                    FileInfo fileInfo = new FileInfo(_destinationPath);
                    if (fileInfo.Length <= 0)
                    {
                        this._downloadedSuccessful = false;
                        return;
                    }

                    // _sourcePDFSizeInBytes comes from the last progress event, so a download that
                    // raised none compares 0 with the file's length and fails.
                    if ((long)_sourcePDFSizeInBytes == fileInfo.Length)
                    {
                        this._downloadedSuccessful = true;
                    }
                    else//means cancelled by user
                    {
                        this._downloadedSuccessful = false;
                    }                    
                }

                catch (Exception)
                {
                    _downloadedSuccessful = false;
                }         
            }
        #endregion

        
        #region progressbar interface
            //progress bar interface
            //This interface is implemented by any custom progress bar form
            public interface IProgressbar
            {
                /// <summary>
                /// The download methods append a newline and the URI to the current text, so the
                /// getter should return the text that was set.
                /// </summary>
                String Description
                {
                    set;
                    get;
                }
                //called when start downloading    
                void Start();

                /// <summary>
                /// In DefaultProgressbarForm, Start waits in ShowDialog, while StartAsync returns
                /// right after Show.
                /// </summary>
                void StartAsync();

                //called when successfully finished
                void Stop();

                //called when aborted with an error            
                void InterruptAndAbort(String errorString);

                //called for progress bar to step forward
                void Increment(int incValue);

                //called for progress bar to step forward to a spacific percentage 
                //(value must be inclusively between 0 and 100)
                void SetValue(int progressPercentage);
            }

        #endregion
    }
}
