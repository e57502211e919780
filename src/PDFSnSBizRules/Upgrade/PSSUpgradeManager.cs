/*
 * Runs a check for a newer version that the user starts. UpgradePSS first checks for admin rights
 * and a service URL. It then collects the version, build, machine fingerprint, licensee name,
 * serial, company and first host IP into fields, and shows PSSCheckForUpgradeForm with this
 * manager attached. A PSSUpgradeManagerWorkerThread built with that form reads those properties,
 * calls the upgrade web service, writes the outcome onto the form and sets its result to OK.
 * UpgradePSS then reads the form: it opens PSSUpgradeForm when an upgrade exists, or turns the
 * return code into a message box. FinalizeUpgrade reports an upgrade ID to the same service URL.
 */
using PDFSnS;
using BasePDF.UpgradeService;
using System;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace PDFSnSBizRules.Upgrade
{
    public class PSSUpgradeManager
    {
        /// <summary>
        /// Indexed by key to get the text and title of every message box shown here.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        /// <summary>
        /// Static, so all instances share it, and only the constructor with parameters assigns it;
        /// UpgradePSS logs through it from its first line.
        /// </summary>
        private static NLog.Logger _logger;

        private PDFSnSLicenseManager _licenseManager;

        /// <summary>
        /// This and the other read-only values below are filled by UpgradePSS just before the check
        /// form opens, and stay null until then. The worker thread reads them through the
        /// properties to build the service request.
        /// </summary>
        private string _PSSVersion;
        public string PSSVersion
        {
            get
            {
                return _PSSVersion;
            }
        }

        private string _PSSBuild;
        public string PSSBuild
        {
            get
            {
                return _PSSBuild;
            }
        }

        private string _MachineFingerPrint;
        public string MachineFingerPrint
        {
            get
            {
                return _MachineFingerPrint;
            }
        }

        private string _UserName;
        public string UserName
        {
            get
            {
                return _UserName;
            }
        }

        private string _LicenseSerialNumber;
        public string LicenseSerialNumber
        {
            get
            {
                return _LicenseSerialNumber;
            }
        }

        private string _CompanyName;
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
        }

        /// <summary>
        /// Starts empty, and UpgradePSS stops with code 211 while it is empty, so the caller must
        /// set it before calling UpgradePSS.
        /// </summary>
        private string _UpgradeWebServiceLink = "";
        public string UpgradeWebServiceLink
        {
            get
            {
                return _UpgradeWebServiceLink;
            }
            set
            {
                _UpgradeWebServiceLink = value;
            }
        }

        /// <summary>
        /// Stays empty when the host name resolves to no addresses, and is sent to the service as
        /// it is.
        /// </summary>
        private string _IPAddress;
        public string IPAddress
        {
            get
            {
                return _IPAddress;
            }
            set
            {
                _IPAddress = value;
            }
        }

        /// <summary>
        /// Setting LogManager.Configuration replaces NLog's configuration for the whole process,
        /// not just this class. The serial number and fingerprint are filled here so that
        /// UpgradePSS can read them from the license manager later.
        /// </summary>
        public PSSUpgradeManager(PDFSnSLicenseManager licenseManager, NLog.Config.LoggingConfiguration loggingConfiguration)
        {
            NLog.LogManager.Configuration = loggingConfiguration;
            _logger = NLog.LogManager.GetCurrentClassLogger();
            _licenseManager = licenseManager;
            _licenseManager.PopulateSerialNumber();
            _licenseManager.PopulateMachineFingerPrint();
            _IPAddress = "";
        }

        /// <summary>
        /// Assigns nothing, so the license manager, logger and IP stay unset; only members that
        /// need none of them, such as FinalizeUpgrade with UpgradeWebServiceLink set, fit an
        /// instance built this way.
        /// </summary>
        public PSSUpgradeManager()
        {

        }

        public void UpgradePSS()
        {
            _logger.Info("----------------------------------");
            _logger.Info("User initiated the upgrade of PSS.");

            _logger.Info("----------------------------------");

            // The rights check comes before any data is gathered, so a user who is not an admin
            // gets code 210 and nothing else runs.
            if (!DoUserHaveAdminRights())
            {
                _logger.Error("Error Code: 210");
                _logger.Error("Reason: User don't has administrative rights");

                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_NO_ADMIN_RIGHTS"] + " [210]", PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                return;
            }
            else
            {
                _logger.Info("User has administrative rights");
            }

            if (String.IsNullOrEmpty(_UpgradeWebServiceLink))
            {
                _logger.Error("Error Code: 211");
                _logger.Error("Reason: Upgrade URL not found.");

                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_NO_UPGRADE_CONFIGURED"] + " [211]" + "\r\n\r\n" + PLM["MSG_PU_CONTACT_VENDOR"], PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                return;
            }

            _logger.Info("Upgrade URL found.");

            _logger.Info("Currently PSS has following details:");
            // The out arguments fill the backing fields directly, which is what the PSSVersion and
            // PSSBuild properties later return.
            PDFUtils.GetVersionIfo(out _PSSVersion, out _PSSBuild);

            _logger.Info("PSS Version: " + _PSSVersion);
            _logger.Info("PSS Build: " + _PSSBuild);

            _MachineFingerPrint = _licenseManager.MachineFingerPrint;
            _logger.Info("Machine Fingerprint: " + _MachineFingerPrint);

            // No exception is caught here, so a missing or unreadable licence file ends UpgradePSS
            // with that exception before the form opens.
            _UserName = System.IO.File.ReadAllText(PDFUtils.InstallPath + "\\License\\LicenseTo.dat");
            _logger.Info("User Name: " + _UserName);

            _LicenseSerialNumber = _licenseManager.SerialNumber;
            // An empty serial is logged with a note instead of a blank value; the empty string
            // itself is still what gets sent.
            _logger.Info("License Serial Number: " + (_LicenseSerialNumber != "" ? _LicenseSerialNumber : "No serial number as product was activated manually."));

            _CompanyName = BrandingInfo.Instance.CompanyName;
            _logger.Info("Company Name: " + _CompanyName);

            // Only the first address is kept, and whether it is IPv4 or IPv6 depends on the order
            // in which the resolver returns them.
            System.Net.IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());

            if (hostAddresses.Length > 0)
                this._IPAddress = hostAddresses[0].ToString();

            _logger.Info("IP Address: " + _IPAddress);

            // The form gets this manager so the worker thread can read the gathered values from
            // it. ShowDialog blocks until the worker sets the result to OK or the dialog is closed
            // some other way.
            PSSCheckForUpgradeForm checkForUpgradeForm = new PSSCheckForUpgradeForm();
            checkForUpgradeForm.UpgradeManager = this;
            if (checkForUpgradeForm.ShowDialog() == DialogResult.OK)
            {
                _logger.Info("Successfully communicated with the server");
                if (checkForUpgradeForm.HasUpgrade)
                {
                    _logger.Info("New upgrade is available.");
                    _logger.Info("Upgrade Details: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                    PSSUpgradeForm upgradeForm = new PSSUpgradeForm();
                    upgradeForm.UpgradeMessage = checkForUpgradeForm.WebServiceUpgradeMessage;
                    // The Uri constructor throws UriFormatException for a string that is not a
                    // valid absolute URI; AbsoluteUri gives the normalized form.
                    upgradeForm.DownloadURL = new Uri(checkForUpgradeForm.DownloadURL).AbsoluteUri;
                    upgradeForm.UpgradeID = checkForUpgradeForm.UpgradeID;
                    upgradeForm.ShowDialog();
                }
                else
                {
                    _logger.Info("No upgrade found for version: " + _PSSVersion);
                    // A return code not listed below gets only the log line above and no message
                    // box.
                    switch (checkForUpgradeForm.ReturnCode)
                    {
                        //No Upgrade Found
                        case 202:
                        // 202, 203 and 207 show the same "no upgrade configured" text as the local
                        // 211 check.
                        case 203:
                        case 207:
                            {
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_NO_UPGRADE_CONFIGURED"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_CONTACT_VENDOR"], PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                            }
                        // For 204 the server's own message is shown to the user instead of a
                        // localized string.
                        case 204:
                            {
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                System.Windows.Forms.MessageBox.Show(checkForUpgradeForm.WebServiceUpgradeMessage + " [" + checkForUpgradeForm.ReturnCode + "]", PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                            }
                        //No upgrade needed
                        case 205:
                            {
                                _logger.Info("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Info("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_INFO_LATEST_VERSION"] + " [" + checkForUpgradeForm.ReturnCode + "]", PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                break;
                            }
                        // For 208 and 209 the message points the user to the Logs folder under the
                        // application data path.
                        case 208:
                        case 209:
                            {
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_SERVER_INTERNAL_ERROR"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                            }
                        // The worker thread sets 213 when the server could not be reached at all.
                        case 213:
                            {
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: Ensure you are connected to the Internet and proxy settings (if any) are configured in PDF Sign&Seal.");
                                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_CONNECTION_FAILURE_PROXY"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                            }
                        // The worker thread sets 212 and 214 for a failed exchange with the server
                        // or a reply it could not read.
                        case 212:
                        case 214:
                            {
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: Failed to communicate with the License Server");
                                System.Windows.Forms.MessageBox.Show(PLM["MSG_PU_CONNECTION_FAILURE"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                break;
                            }
                    }
                }
            }
            else
            {
                _logger.Info("No upgrade found.");
            }
        }

        /// <summary>
        /// SetPrincipalPolicy applies to the whole AppDomain, not only this call. The check tests
        /// whether the current Windows token is in the built-in Administrators group, so under UAC
        /// a token that is not elevated returns false.
        /// </summary>
        public bool DoUserHaveAdminRights()
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Creates a new service client on each call with only the URL set, so the proxy settings
        /// that the worker thread applies are not applied here.
        /// </summary>
        public bool FinalizeUpgrade(long upgradeId)
        {
            UpgradeService service = new UpgradeService();
            service.Url = _UpgradeWebServiceLink;
            return service.FinalizeUpgrade(upgradeId);
        }
    }

    /// <summary>
    /// Two events coordinate with the owner: the owner signals stopThread to have the result
    /// discarded, and the worker signals threadStopped once it has finished, whichever way it ends.
    /// </summary>
    internal class PSSUpgradeManagerWorkerThread
    {
        private ManualResetEvent _StopThread;
        private ManualResetEvent _ThreadStopped;
        private PSSCheckForUpgradeForm _CheckForUpdateForm;

        public PSSUpgradeManagerWorkerThread(ManualResetEvent stopThread, ManualResetEvent threadStopped, PSSCheckForUpgradeForm checkForUpdateForm)
        {
            this._StopThread = stopThread;
            this._ThreadStopped = threadStopped;
            this._CheckForUpdateForm = checkForUpdateForm;
        }

        public void Run()
        {
            PSSUpgradeManager manager = _CheckForUpdateForm.UpgradeManager;
            string upgradeMessage = "";
            string downloadURL = "";
            // These defaults are what the form receives when a call throws: no upgrade, empty URL
            // and ID 0, with the exception text as the message.
            long upgradeId = 0;
            long returnCode;
            bool hasUpgrade = false;

            try
            {
                UpgradeService service = new UpgradeService();
                service.Url = manager.UpgradeWebServiceLink;

                // Proxy settings are read from the shared preferences each time the worker runs,
                // so changes take effect on the next check.
                PDFSnS.XML.ConnectionSettings settings = PreferencesSingleton.Instance.Preferences.ConnectionSettings;
                // The IE type keeps the system proxy the service uses by default.
                if (settings.UseProxy && settings.Proxy.Type != PDFSnS.XML.ProxyType.IE)
                {
                    PDFSnS.XML.CustomSettings custom = settings.Proxy.CustomSettings;
                    // The custom address is treated as the host and is combined with the separate
                    // port number.
                    WebProxy proxy = new WebProxy(custom.Address, custom.Port);
                    proxy.BypassProxyOnLocal = custom.ByPassProxy;
                    if (custom.Authentication.Enabled)
                    {
                        proxy.UseDefaultCredentials = false;
                        proxy.Credentials = new NetworkCredential(custom.Authentication.UserId, custom.Authentication.Password);
                    }
                    service.Proxy = proxy;
                }

                // The product name is a fixed string; every other argument comes from the
                // manager's gathered properties.
                hasUpgrade = service.HasUpgrade("PDF Sign&Seal", manager.PSSVersion, manager.PSSBuild, manager.MachineFingerPrint, manager.UserName,
                    manager.LicenseSerialNumber, manager.CompanyName, manager.IPAddress, out upgradeMessage, out downloadURL, out upgradeId, out returnCode);
            }
            catch (WebException e)
            {
                // 213: the server could not be reached at all (Internet connection or proxy
                // settings); 212: it was reached but the exchange failed.
                returnCode = (e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.NameResolutionFailure ||
                    e.Status == WebExceptionStatus.ProxyNameResolutionFailure) ? 213 : 212;
                upgradeMessage = e.Message;
            }
            catch (Exception e)
            {
                // 214: no valid answer, such as a SOAP fault or a reply that is not the service's.
                returnCode = 214;
                upgradeMessage = e.Message;
            }

            // WaitOne(0) only polls and does not block. When a stop was asked for, the form is
            // left untouched and no dialog result is set.
            if (_StopThread.WaitOne(0))
            {
                _ThreadStopped.Set();
                return;
            }

            // The results are written before threadStopped is set, so a waiter that sees the event
            // also sees these values.
            _CheckForUpdateForm.HasUpgrade = hasUpgrade;
            _CheckForUpdateForm.WebServiceUpgradeMessage = upgradeMessage;
            _CheckForUpdateForm.DownloadURL = downloadURL;
            _CheckForUpdateForm.UpgradeID = upgradeId;
            _CheckForUpdateForm.ReturnCode = returnCode;
            _ThreadStopped.Set();

            // BeginInvoke runs the change on the form's UI thread without making the worker wait
            // for it. Setting DialogResult on the modal form closes it, and UpgradePSS's
            // ShowDialog call returns OK.
            _CheckForUpdateForm.BeginInvoke(new MethodInvoker(delegate { _CheckForUpdateForm.DialogResult = DialogResult.OK; }));
        }
    }
}
