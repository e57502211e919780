/*
 * Manages the product's license through an SSCProtector instance. It validates and re-validates
 * the license file, registers a serial number that the user types or that is read from an
 * encrypted key file, releases copy protection, and deactivates the license while reporting to a
 * licensing web service. Each activation attempt follows the same order: configure communication
 * settings (direct or proxy), call the protector, reset the checkpoint URL, and retry once with
 * other settings when the result is 623. Activation results go through HandleReturnCode. That
 * method reads the shared flags _FromActivation, RegisteringProduct, _showGUI and
 * _LicenseOperation, so callers set them before invoking it. A named system mutex serializes
 * revalidation and deactivation calls across processes.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Runtime.InteropServices;

using System.Xml;
using System.Xml.Serialization;

using NLog;
using NLog.Config;

using SSCProt;
using BasePDF.LicensingService;
using PDFSnS;
using XML = PDFSnS.XML;

namespace PDFSnSBizRules
{
    /// <summary>
    /// This class is responsible for managing the licensing of the PDFSnS.
    /// Licensing module integration with the PDFSnS client is based on the integration guidelines 
    /// provided by LinkProt. 
    /// </summary>
    public partial class PDFSnSLicenseManager
    {
        /// <summary>
        /// This enum is used to differentiate about what operation needs to be performed, 
        /// so that if some error occur even after several retrys, the meaninful error message
        /// could be showed to the user.
        /// </summary>
        public enum LicenseOperation
        {
            /// <summary>
            /// Initial operation, set by the constructor. ConnectionErrorMsgBox receives the
            /// current value so its text can fit the operation that failed.
            /// </summary>
            Validating,
            /// <summary>
            /// Set by ReleaseCopyProtection before it submits the release code.
            /// </summary>
            ReleasingCopyProtection,
            /// <summary>
            /// Set by both registration paths just before the serial number is auto-activated.
            /// </summary>
            Registring,
        }

        /// <summary>
        /// Member variable holds the operation user is trying to perform
        /// </summary>
        public LicenseOperation _LicenseOperation;

        /// <summary>
        /// Member variable holds the current license status
        /// </summary>
        private PDFSnSLicenseDetails _licenseDetails;

        /// <summary>
        /// Set to true only when the manual-activation dialog opened from a connection failure
        /// returns OK. RegisterProduct then returns success right after copy-protection release
        /// instead of auto-activating the serial number.
        /// </summary>
        private bool ProductRegisteredManually;

        /// <summary>
        /// This private field is used to decide if the user is registering the product first time using 
        /// the serial number or not
        /// </summary>
        private bool RegisteringProduct;

        /// <summary>
        /// This private constant field holds the license file password
        /// </summary>
        private const string MainLicenseFilePassword = "<MAIN_LICENSE_FILE_PASSWORD>";

        /// <summary>
        /// This private constant field holds the global authorization code password
        /// </summary>
        private const string GlobalAuthorizationCodePassword = "<GLOBAL_AUTHORIZATION_CODE_PASSWORD>";

        /// <summary>
        /// Member variable - Licence File Name
        /// </summary>
        private string MainLicenseFileName = PDFUtils.PDFSnSAppDataPath + "\\License\\PDFSnS6.ini";

        /// <summary>
        /// Product Copy Protection Authorization Code for Release All copy protections with expiration setting
        /// </summary>
        private const int AUTHID_RELEASE_COPY_PRO = 0;

        /// <summary>
        /// Release All copy protections including Feature Value settings and no expiration
        /// </summary>
        private const int AUTHID_RELEASE_ALL_EXPIRATION = 3;

        /// <summary>
        /// Finger print options, collecting all fingerprint details
        /// </summary>
        private const int FingerPrintOptionsCode = 503365648;

        /// <summary>
        /// File holds the SN that user can type when product is pre-activated
        /// </summary>
        private string AutoActivateLicenseFileName = PDFUtils.PDFSnSAppDataPath + "\\License\\snofile.enc";

        /// <summary>
        /// Set by SSCP_OnAttemptDeactivate. It is true when the protector already holds a serial
        /// number and false when the user had to type one. It chooses the confirmation text in
        /// DeactivateLicense, decides whether a checkpoint check-in is done, and is sent to the web
        /// service as 0 or 1.
        /// </summary>
        private bool _AutomatedActivated = false;

        /// <summary>
        /// Filled in the constructor and re-read from the preferences file by GetProxyServerDetails
        /// and GetDirectConnectionDetails, so proxy changes saved to that file apply to the next
        /// call.
        /// </summary>
        private PDFSnS.XML.ConnectionSettings _connection_settings;

        /// <summary>
        /// Copy-protection engine. Every license query, activation, deactivation and check-in goes
        /// through it, and results come back as integer codes in out parameters.
        /// </summary>
        private SSCProtector SSCP;

        /// <summary>
        /// When true, a trial-type result in HandleReturnCode counts as plain success instead of
        /// opening the release dialog. The activation paths set it just before handling their
        /// result, and the trial branch clears it after use.
        /// </summary>
        private bool _FromActivation = false;

        /// <summary>
        /// Starts true and becomes false only when a result reports a non-expiring license, either
        /// in RevalidateLicense or in HandleReturnCode.
        /// </summary>
        private bool _IsEvaluation = true;

        /// <summary>
        /// Stays -1 until the web service hands out an id in SSCP_OnAttemptDeactivate.
        /// DeactivateLicense sends it back when finalizing; a negative id stops deactivation before
        /// that point.
        /// </summary>
        private long _DeactivationId = -1;

        /// <summary>
        /// Empty until PopulateSerialNumber runs.
        /// </summary>
        private string _SerialNumber = "";

        /// <summary>
        /// Empty until PopulateMachineFingerPrint runs.
        /// </summary>
        private string _MachineFingerPrint = "";

        /// <summary>
        /// When true, each Set…Communication method points the protector at the checkpoint service
        /// and ResetCommunicationSettings clears it again. When false, neither method touches the
        /// checkpoint URL.
        /// </summary>
        private bool _SetCheckPointURL = true;

        /// <summary>
        /// Checked before many dialogs and message boxes. ValidateLicense(bool, string) overwrites
        /// it, and the new value persists for later calls on this instance.
        /// </summary>
        private bool _showGUI = true;

        private bool _validating = false;

        /// <summary>
        /// Localized text lookup by key; every user-facing message and exception text comes from
        /// it.
        /// </summary>
        private PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        /// <summary>
        /// Static, so each new manager replaces the logger that all instances use.
        /// </summary>
        private static NLog.Logger _logger;

        /// <summary>
        /// Floating-point control word captured when the manager is constructed.
        /// </summary>
        private int DefaultCW;

        /// <summary>
        /// Named, so every process that creates a mutex of the same name shares it. It is created
        /// unowned and is taken around protector calls that change or check license state.
        /// </summary>
        private static System.Threading.Mutex s_MTXLicenseManager = new System.Threading.Mutex(false, "###@@@@LicenseManager@@@###");

        /// <summary>
        /// C runtime routine that reads or changes the floating-point control word; a mask of 0
        /// only reads it.
        /// </summary>
        [DllImport("msvcrt.dll")]
        public static extern int _controlfp(int IN_New, int IN_Mask);

        /// <summary>
        /// Public properties
        /// </summary>
        public PDFSnSLicenseDetails LicenseDetails
        {
            // Status, error text and execution counts are written here by HandleReturnCode and
            // SetLicenseDetails.
            get { return _licenseDetails; }
        }

        /// <summary>
        /// Function returns true if the serial number file exists
        /// false otherwise
        /// </summary>
        private bool IsSerialNumberFileExists()
        {
            // The presence of this key file makes Release and HandleReturnCode take the silent
            // key-file registration path instead of showing dialogs.
            return File.Exists(this.AutoActivateLicenseFileName);
        }

        public string SerialNumber
        {
            get { return _SerialNumber; }
        }

        public string MachineFingerPrint
        {
            get { return _MachineFingerPrint; }
        }

        /// <summary>
        /// Read by the license forms as well; setting it to false suppresses many, but not all,
        /// message boxes.
        /// </summary>
        public bool ShowGUI
        {
            set { _showGUI = value; }
            get { return _showGUI; }
        }

        public bool IsEvaluation
        {
            get { return _IsEvaluation; }
        }

        /// <summary>
        /// Write-only switch; see _SetCheckPointURL for its effect on the communication methods.
        /// </summary>
        public bool SetCheckPointURL
        {
            set { _SetCheckPointURL = value; }
        }

        public PDFSnSLicenseManager(NLog.Config.LoggingConfiguration loggingConfiguration)
        {
            // Default operation context until a registration or release call changes it.
            this._LicenseOperation = LicenseOperation.Validating;

            /// Initialize License Details
            this._licenseDetails = new PDFSnSLicenseDetails();
            // Notset marks the details as not yet evaluated; HandleReturnCode or SetLicenseDetails
            // replaces it.
            this._licenseDetails.LicenseStatus = PDFSnSLicenseStatus.Notset;

            this._SetCheckPointURL = true;

            // This assigns NLog's process-wide configuration, so it affects every logger in the
            // application, not only this class.
            NLog.LogManager.Configuration = loggingConfiguration;
            _logger = NLog.LogManager.GetCurrentClassLogger();
            _FromActivation = false;
            _IsEvaluation = true;

            // Mask 0 means nothing is changed, so this only records the current control word.
            DefaultCW = _controlfp(0, 0);

            XmlSerializer X = new XmlSerializer(typeof(XML.ConnectionSettings));
            XmlDocument config = new XmlDocument();

            // XmlDocument.Load throws if the preferences file is missing or malformed, so
            // construction fails in that case.
            config.Load(PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");
            // Only the ConnectionSettings node is deserialized; the rest of the preferences file
            // is ignored here.
            this._connection_settings = (XML.ConnectionSettings)X.Deserialize(new XmlNodeReader(
                config.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));
        }

        /// <summary>
        /// Asks the protector for its whole serial-number list and keeps only the entry that
        /// ExtractSerialNumber picks out. The result is an empty string when there is no such
        /// entry.
        /// </summary>
        public void PopulateSerialNumber()
        {
            string allSerialNumbers = "";
            this.SSCP.GetAllSerialNumbers(out allSerialNumbers);
            _SerialNumber = this.ExtractSerialNumber(allSerialNumbers);
        }

        /// <summary>
        /// Stores the fingerprint option flags returned by the protector, written as a decimal
        /// string. The fingerprint text itself is discarded. The same flags value is sent to the
        /// web service during deactivation.
        /// </summary>
        public void PopulateMachineFingerPrint()
        {
            int iFingerPrintOptions = -1;
            string allFingerPrints = "";
            this.SSCP.GetHostMachineFingerPrints(out iFingerPrintOptions, out allFingerPrints);
            _MachineFingerPrint = iFingerPrintOptions.ToString();
        }

        /// <summary>
        /// Passes the code to the protector and returns its integer result unchanged; the caller
        /// must interpret it, since HandleReturnCode is not applied.
        /// </summary>
        public int ActivateLicenseUsingAuthorizationID(string AuthorizationID)
        {
            int AuthID = 0;

            this.SSCP.InputActivationCode(AuthorizationID, out AuthID);

            return AuthID;
        }

        /// <summary>
        /// Checks expiry through the protector while holding the shared mutex, without
        /// HandleReturnCode, so no dialogs appear. Both valid states return true, setting
        /// _IsEvaluation accordingly. An expired license returns false. Every other result throws
        /// an exception with localized text.
        /// </summary>
        public bool RevalidateLicense()
        {
            _logger.Info("Re-Validating the license file.");

            int returnCode = -1;
            // The mutex guards only the expiry check; the result is interpreted after it is
            // released.
            s_MTXLicenseManager.WaitOne();
            this.SSCP.ValidateExpiration(out returnCode);
            s_MTXLicenseManager.ReleaseMutex();

            switch ((RETURNCODES)returnCode)
            {

                // A valid license that still has an expiry is treated as an evaluation.
                case RETURNCODES.TRUE_EXPIRY:

                    this._IsEvaluation = true;
                    _logger.Info("Successfully re-validated license file.");
                    return true;

                case RETURNCODES.TRUE_NON_EXPIRY:

                    this._IsEvaluation = false;
                    _logger.Info("Successfully re-validated license file.");
                    return true;

                case RETURNCODES.FALSE_LICENSE_EXPIRED:
                    _logger.Info("License file expired.");
                    return false;

                case RETURNCODES.FALSE_MISSING_MAIN_LF:
                    _logger.Info("License file missing.");
                    throw new System.Exception(PLM["MSG_MISSING_MAIN_LF"]);

                case RETURNCODES.FALSE_MAIN_LF_CORRUPT:
                    _logger.Info("License file corrupted.");
                    throw new System.Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]);

                case RETURNCODES.FALSE_CONNECTION_FAILURE:
                    _logger.Info("Connection failed with the license server.");
                    throw new System.Exception(PLM["MSG_NO_CONNECTION_TO_SERVER"]);

                case RETURNCODES.FALSE_MLF_ACCESS_DENIED:
                    _logger.Info("Access denied while accessing license file.");
                    throw new System.Exception(PLM["MSG_MLF_ACCESS_DENIED"]);

                case RETURNCODES.FALSE_MLF_READONLY:
                    _logger.Info("Read only attribute is set on the license file.");
                    throw new System.Exception(PLM["MSG_MLF_READONLY"]);

                case RETURNCODES.FALSE_CLOCK_TURNED_BACK:
                    _logger.Info("User has turned the clock back.");
                    throw new System.Exception(PLM["MSG_FALSE_CLOCK_TURNED_BACK"]);

                // Unlisted codes append the raw numeric code to the message so it can be matched
                // against vendor documentation.
                default:
                    _logger.Info("Unknown error occurred while re-validating the license. Error code: " + returnCode.ToString());
                    throw new System.Exception(PLM["MSG_ERROR_REVALIDATING"] + PLM["MSG_VENDOR_ERROR_CODE"] + returnCode.ToString());
            }
        }

        /// <summary>
        /// This function is responsible for de-activating the license at the client side and inform the license server about the
        /// de-activation.
        /// </summary>
        public bool DeactivateLicense()
        {
            // Runs SSCP_OnAttemptDeactivate first to confirm, register with the web service and
            // check the serial in. Only then does it ask the protector to deactivate. On the
            // protector's deactivated result it reports finalization to the web service and shows
            // a confirmation. Any exception, including one for an unknown result, ends in an error
            // message box and a false return.
            try
            {
                _logger.Debug("----------------------------------------");
                _logger.Debug("User initiated the deactivation process.");
                _logger.Debug("----------------------------------------");

                // The mutex stays held through the confirmation dialogs and web-service calls
                // below, so other processes waiting on it block until the user answers.
                s_MTXLicenseManager.WaitOne();

                string returnStatusCodes;
                int iReturnCode;
                bool allowDeactivate;
                // This step also sets _AutomatedActivated and _DeactivationId, which are used
                // after the protector reports deactivation.
                SSCP_OnAttemptDeactivate(out allowDeactivate);
                if (allowDeactivate == false)
                {
                    // Released before the early return so the shared mutex is not left held when
                    // the user or the web service refuses.
                    s_MTXLicenseManager.ReleaseMutex();
                    return false;
                }
                this.SSCP.RequestDeactivation(out returnStatusCodes, out iReturnCode);

                s_MTXLicenseManager.ReleaseMutex();

                switch ((RETURNCODES)iReturnCode)
                {
                    // This result marks a successful deactivation for this call.
                    case RETURNCODES.FALSE_LICENSE_DEACTIVATED:

                        _logger.Debug("License successfully deactivated.");

                        // Local deactivation has already happened, so a failure to report
                        // finalization is only logged and the method still returns true.
                        try
                        {
                            _logger.Debug("Finalizing via Licensing Web Service");

                            LicensingService PW = new LicensingService();

                            int nPort;
                            bool bUseProxy, bByPass, bAuthentication;
                            string szHost, szUsername, szPassword;

                            // Proxy details come from the preferences file, or from the system
                            // default proxy when the preferences select the IE type. This is the
                            // same source used when the deactivation id was requested.
                            this.GetProxyServerDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication,
                                out szUsername, out szPassword);

                            if (bUseProxy)
                            {
                                WebProxy proxy = new WebProxy(szHost, nPort);
                                proxy.BypassProxyOnLocal = bByPass;
                                if (bAuthentication)
                                {
                                    NetworkCredential credential = new NetworkCredential(szUsername, szPassword);
                                    proxy.UseDefaultCredentials = false;
                                    proxy.Credentials = credential;
                                }

                                PW.Proxy = proxy;
                            }

                            // The id is non-negative here, because SSCP_OnAttemptDeactivate
                            // refuses deactivation when the web service returns a negative id.
                            PW.FinalizeDeactivationProcess(this._DeactivationId);
                        }
                        catch (Exception e)
                        {
                            _logger.Error(e, "Unable log the finalization of deactivation process. " +
                                "Reason: Failed to communicate with the PSS Licensing Web Service", null);
                        }

                        _logger.Debug("Deactivation DONE");
                        // Licenses that held a serial number get the three-part message; licenses
                        // that needed a typed serial get the single message.
                        if (this._AutomatedActivated)
                        {
                            if (_showGUI)
                            {
                                MessageBox.Show(PLM["PSS_LDP_CONFIRMED_MESSAGE_1"] + "\r\n\r\n" +
                                    PLM["PSS_LDP_CONFIRMED_MESSAGE_2"] + "\r\n\r\n" +
                                    PLM["PSS_LDP_CONFIRMED_MESSAGE_3"], PLM["MSG_TITLE"],
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            if (_showGUI)
                            {
                                MessageBox.Show(PLM["PSS_LDP_CONFIRMED_MESSAGE_4"],
                                PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        return true;
                    // The protector declined; this returns quietly without a message.
                    case RETURNCODES.FALSE_REFUSE_TO_DEACTIVATE:
                        return false;
                    default:
                        // Thrown only to reach the catch below, which shows the text with the
                        // numeric code appended.
                        throw new System.Exception(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + iReturnCode.ToString());
                }
            }
            catch (System.Exception e)
            {
                _logger.Error(e, "Exception occurred while deactivating the license", null);
                // This message box appears whatever the value of _showGUI.
                MessageBox.Show(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + e.Message,
                    PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Shows the expired-license form with a back reference, so the form can call into this
        /// manager. Only Cancel counts as failure and shows a warning; any other dialog result
        /// returns true.
        /// </summary>
        private bool ActivateExpiredLicense()
        {
            _logger.Info("License file has expired so going to show the License Activation dialog.");
            PDFSnSLicenseExpiredFrm licenseExpFrm = new PDFSnSLicenseExpiredFrm();
            licenseExpFrm.LicenseManager = this;

            if (licenseExpFrm.ShowDialog() == DialogResult.Cancel)
            {
                _logger.Info("User cancelled the license activation process.");
                MessageBox.Show(PLM["MSG_LICENSE_ACTIVATION_CANCELED"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false; // User canceled the registration process
            }

            return true;
        }

        /// <summary>
        /// Function which is called to register the Trial version for the first time
        /// </summary>
        public bool RegisterProduct()
        {
            // Makes HandleReturnCode accept expired and expired-not-authorized results as success
            // while registering, instead of opening the release dialog.
            RegisteringProduct = true;
            _logger.Info("Going to register the product.");
            // Stays false, so the loop ends only through one of the return statements.
            bool bCancelled = false;
            // Starts true so the first pass releases copy protection; it is then false for every
            // later pass of the loop.
            bool bLicenseExpired = true;

            do
            {
                // Show the dialog box to accept the Serial Number from the user
                _logger.Info("Showing the serial number dialog to get the serial number from the user.");
                PDFSnSLicenseActivationFrm licenseActivationForm = new PDFSnSLicenseActivationFrm();
                // Cancelling the serial dialog ends registration with false and shows no message.
                if (licenseActivationForm.ShowDialog() == DialogResult.Cancel)
                {
                    _logger.Info("User cancelled the license activation process.");
                    return false;
                }

                // Release the copy protection
                if (bLicenseExpired)
                {
                    // Release the Copy Protection
                    if (!ReleaseCopyProtection())
                    {
                        _logger.Info("Error occurred while releasing copy protection during product registration process.");
                        return false;
                    }

                    bLicenseExpired = false;
                }

                // Set when copy-protection release ended in a successful manual activation, which
                // already completes registration.
                if (this.ProductRegisteredManually)
                {
                    return true;
                }

                // Now auto-activate the product by communicating with the Auto-Activation Web Service
                this._LicenseOperation = LicenseOperation.Registring;
                int return_code = -1;
                // The serial typed into the dialog on this pass; each repeat of the loop asks for
                // a fresh one.
                string SerialNumber = licenseActivationForm.License;

                // Now Auto Activate the SerialNumber
                _logger.Info("Setting the communication settings for the license file.");

                if (bLicenseExpired)
                {
                    _logger.Info("Setting the communication settings for the license file.IE Based");
                    SetCommunicationSettings(true);
                }
                else
                {
                    _logger.Info("Setting the communication settings for the license file.DIRECT");
                    SetCommunicationSettingsDirect();
                }

                _logger.Info("Validating the serial number the user has provided.");
                // The protector reports the activation result through return_code; the
                // communication settings must be in place before this call.
                this.SSCP.AutoActivateSerialNumber(SerialNumber, out return_code);
                _logger.Info("Resetting the communication settings.");
                // Resetting after each attempt keeps the checkpoint URL from lingering once the
                // call is finished.
                ResetCommunicationSettings();

                // A result of 623 triggers exactly one retry with different communication
                // settings; any other result goes straight to handling.
                if (return_code == 623)
                {
                    if (bLicenseExpired)
                    {
                        _logger.Info("Setting the communication settings for the license file.Proxy Based");
                        SetCommunicationSettings(false);
                    }
                    else
                    {
                        _logger.Info("Setting the communication settings for the license file.IE Based");
                        SetCommunicationSettings(true);
                    }

                    _logger.Info("Validating the serial number the user has provided.");
                    this.SSCP.AutoActivateSerialNumber(SerialNumber, out return_code);
                    _logger.Info("Resetting the communication settings.");
                    ResetCommunicationSettings();

                }

                // Now Handle the Return code to parse the actual error message
                try
                {
                    // Makes a trial-type result count as success in HandleReturnCode, without
                    // opening the release dialog.
                    _FromActivation = true;
                    // If the retry also returned 623, HandleReturnCode's answer is returned as is,
                    // ending the loop whether it is true or false. An exception from it still
                    // reaches the catch below, and the loop prompts again.
                    if (return_code == 623)
                    {
                        return HandleReturnCode(return_code);
                    }

                    // A false result without an exception falls through, and the loop shows the
                    // serial dialog again.
                    if (HandleReturnCode(return_code))
                    {
                        _logger.Info("License has been successfully activated.");
                        MessageBox.Show(PLM["MSG_LICENSE_ACTIVATED"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                }
                catch (System.Exception e)
                {
                    _logger.Error(e, "Error occurred while activating the license", null);
                    // The exception text is shown to the user, then the loop asks for the serial
                    // number again.
                    MessageBox.Show(e.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } while (!bCancelled);
            return false;
        }

        private bool RegisterProductUsingKeyFile()
        {
            // Follows the same release, activate, retry-on-623 and handle sequence as
            // RegisterProduct, but takes the serial number from the encrypted key file. It makes
            // one attempt and never prompts the user.
            this.RegisteringProduct = true;
            _logger.Info("Serial number file exist and going to register the product.");

            // Local and always true, so copy-protection release always runs before activation
            // here.
            bool bLicenseExpired = true;

            if (bLicenseExpired)
            {
                // Release the Copy Protection
                if (!ReleaseCopyProtection())
                {
                    _logger.Info("Error occurred while releasing copy protection during product registration process.");
                    return false;
                }
                bLicenseExpired = false;
            }

            // Now auto-activate the product by communicating with the Auto-Activation Web Service
            this._LicenseOperation = LicenseOperation.Registring;
            int return_code = -1;

            // Now Auto Activate the SerialNumber
            _logger.Info("Setting the communication settings for the license file.");
            if (bLicenseExpired)
            {
                _logger.Info("Setting the communication settings for the license file.IE Based");
                SetCommunicationSettings(true);
            }
            else
            {
                _logger.Info("Setting the communication settings for the license file.DIRECT");
                SetCommunicationSettingsDirect();
            }

            _logger.Info("Validating the serial number the user has provided.");
            // GetSerialNumberFromFile throws a localized exception when the file cannot be
            // decoded. The call sits outside the try, so that exception propagates to the caller.
            this.SSCP.AutoActivateSerialNumber(GetSerialNumberFromFile(), out return_code);
            _logger.Info("Resetting the communication settings.");
            ResetCommunicationSettings();

            if (return_code == 623)
            {
                if (bLicenseExpired)
                {
                    _logger.Info("Setting the communication settings for the license file.Proxy Based");
                    SetCommunicationSettings(false);
                }
                else
                {
                    _logger.Info("Setting the communication settings for the license file.IE Based");
                    SetCommunicationSettings(true);
                }

                _logger.Info("Validating the serial number the user has provided.");
                this.SSCP.AutoActivateSerialNumber(GetSerialNumberFromFile(), out return_code);
                _logger.Info("Resetting the communication settings.");
                ResetCommunicationSettings();
            }
            // Now Handle the Return code to parse the actual error message
            try
            {
                _FromActivation = true;
                // Same rule as in RegisterProduct: after a second 623, HandleReturnCode's result
                // is returned without the success message.
                if (return_code == 623)
                {
                    return HandleReturnCode(return_code);
                }

                if (!HandleReturnCode(return_code))
                {
                    return false;
                }

                _logger.Info("License has been successfully activated.");
                MessageBox.Show(PLM["MSG_SUCCES_AUTO_ACTIV_LICENSE"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (System.Exception e)
            {
                _logger.Error(e, "Error occurred while activating the license", null);
                // The exception's own text is replaced by a fixed message plus a localized contact
                // hint; the details are only in the log.
                MessageBox.Show("Failed to activate the license." + PLM["MSG_CONTCT_ADMN"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return false;
        }

        private bool ReleaseCopyProtection()
        {
            // Recording the operation lets a connection-failure dialog raised inside
            // HandleReturnCode describe a copy-protection release.
            this._LicenseOperation = LicenseOperation.ReleasingCopyProtection;

            _logger.Info("Going to release the copy protection from the license.");
            int return_code = -1;
            // Without this flag, a trial result would open the release dialog from inside the
            // release itself.
            _FromActivation = true;

            // The fixed release code goes through the same auto-activation call used for serial
            // numbers.
            String sRCPAuthorizationCode = "<RELEASE_COPY_PROTECTION_CODE>";
            // Tries a direct connection first; the retry below switches to the system default
            // proxy.
            SetCommunicationSettingsDirect();
            _logger.Info("Releasing the copy protection form the license file.");
            this.SSCP.AutoActivateSerialNumber(sRCPAuthorizationCode, out return_code);
            _logger.Info("Reseting the communication setting from the license file.DIRECT");
            ResetCommunicationSettings();

            if (return_code == 623)
            {
                _logger.Info("Setting the communication setting for the license file.IE BASED");
                SetCommunicationSettings(true);
                _logger.Info("Releasing the copy protection form the license file.");
                this.SSCP.AutoActivateSerialNumber(sRCPAuthorizationCode, out return_code);
                _logger.Info("Reseting the communication setting from the license file.IE BASED");
                ResetCommunicationSettings();
            }

            // HandleReturnCode may throw for error results, and this method does not catch that,
            // so callers see the exception.
            if (HandleReturnCode(return_code))
            {
                _logger.Info("Copy protection has been successfully released.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Helper method to shown the license status dialog
        /// </summary>
        private bool Release(bool bLicenseExpired)
        {
            // If a key file exists, registration runs silently from it and the trial dialog is
            // skipped.
            if (IsSerialNumberFileExists())
            {
                return RegisterProductUsingKeyFile();
            }

            _logger.Info("Going to show the trial license dialog.");
            PDFSnSReleaseCopyProtectionFrm licStsFrm = new PDFSnSReleaseCopyProtectionFrm();

            /// Get the up-date license execution status

            int iActivationExecutionPeriodInDays;
            int iActivationExecutionPeriodType;
            // These starting values never reach the date calculation, because GetExpireDate must
            // assign every out argument.
            int nExpirationYear = 2099, nExpirationMonth = 12, nExpirationDay = 31, nExpirationHour = 0, nExpirationMinute = 0;

            // Get Expiration Details
            Boolean bNoExpire = false;
            SSCP.GetExpireDate(out nExpirationYear, out nExpirationMonth, out nExpirationDay, out nExpirationHour, out nExpirationMinute, out bNoExpire);

            // Expiration period can be set according to each user running this product
            int nActivationPeriodYears;
            int nActivationPeriodMonths;
            int nActivationPeriodDays;
            int nActivationPeriodHours;
            int nActivationPeriodMinutes;
            SSCP.GetExpirePeriodDate(out nActivationPeriodYears, out nActivationPeriodMonths, out nActivationPeriodDays, out nActivationPeriodHours, out nActivationPeriodMinutes, out bNoExpire);

            // Get Product's Activation Details
            // This checks that if expiration requested is always [Days, Years, Months or Evaluation] OR per user
            SSCP.GetExpirePeriodDuration(out iActivationExecutionPeriodInDays, out iActivationExecutionPeriodType);

            // Current time in UTC, compared against the expiration date, which is also built as
            // UTC.
            DateTime licenseExpirationDate = DateTime.Now.ToUniversalTime();
            // The DateTime constructor throws ArgumentOutOfRangeException if the protector returns
            // an impossible date, such as month 0.
            DateTime activationExpirationDate = new DateTime(nExpirationYear, nExpirationMonth, nExpirationDay, nExpirationHour, nExpirationMinute, 0, System.DateTimeKind.Utc);
            // TimeSpan.Days keeps only whole days and truncates toward zero. Example: an expiry 10
            // days 6 hours away gives 10; one 2 days 12 hours in the past gives -2.
            int iRemainingDays = activationExpirationDate.Subtract(licenseExpirationDate).Days;
            // Executions performed is the period length minus the days remaining. With a 30-day
            // period, 10 remaining days give 20, and -2 remaining days give 32.
            int iPerformedExecutions = iActivationExecutionPeriodInDays - iRemainingDays;
            bNoExpire = (iActivationExecutionPeriodType == 101);

            licStsFrm.ExecutionLimit = iActivationExecutionPeriodInDays;
            licStsFrm.ExecutionPerformed = iPerformedExecutions;
            // The flag passed in reaches only the form, which uses it to present the trial as
            // expired or not.
            licStsFrm.LicenseExpired = bLicenseExpired;
            licStsFrm.LicenseManager = this;

            // Only OK counts as success; closing the form any other way returns false.
            if (licStsFrm.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Answers the protector's release request with an empty activation code and does nothing
        /// else.
        /// </summary>
        private void SSCP_OnAttemptReleaseCP(string ReleaseCPAuthRequestCode, out string InputActivationCode)
        {
            InputActivationCode = "";
        }

        /// <summary>
        /// Function which extract the serial number from the string of serial numbers that the product is using through
        /// the form and customer serial numbers
        /// </summary>
        public String ExtractSerialNumber(string allSerialNumbers)
        {
            // Null or a list without the "3=" marker yields an empty string. Callers such as
            // SSCP_OnAttemptDeactivate read an empty result as a manually activated license.
            if (allSerialNumbers == null)
            {
                return "";
            }
            int nFirmSrl = allSerialNumbers.IndexOf("3=");

            if (nFirmSrl < 0)
                return "";

            // With no comma after the marker, the serial is everything that follows it. When a
            // comma follows, exactly 19 characters are taken. Example: "3=AAAA-BBBB-CCCC-DDDD,5=X"
            // gives "AAAA-BBBB-CCCC-DDDD". Substring throws if fewer than 19 characters follow the
            // marker.
            if (allSerialNumbers.IndexOf(",", nFirmSrl) < 0)
                return allSerialNumbers.Substring(nFirmSrl + 2); // means the string only contains the firm serial number
            else
                return allSerialNumbers.Substring(nFirmSrl + 2, 19); // means the string contains the customer serial number too
        }

        /// <summary>
        /// Decides whether deactivation may go ahead. It confirms with the user, finds or asks for
        /// the serial number, and collects fingerprint flags, host name, first IP address and
        /// version. It then registers the deactivation with the web service to get an id. For
        /// licenses that held a serial number, it also checks that serial in at the checkpoint
        /// service. AllowDeactivate is true only when every step succeeds, and every exit path
        /// assigns it.
        /// </summary>
        private void SSCP_OnAttemptDeactivate(out bool AllowDeactivate)
        {
            try
            {
                // Without a GUI, the process skips this first confirmation and goes straight to
                // gathering details.
                if (_showGUI)
                {
                    // First ask the user if he really wants to deactivate
                    _logger.Debug("Confirmation dialog shown");
                    LicenseDeactivationConfirmationForm deFrm = new LicenseDeactivationConfirmationForm();
                    if (deFrm.ShowDialog() != DialogResult.OK)
                    {
                        _logger.Debug("User cancelled the license deactivation process.");
                        AllowDeactivate = false;
                        return;
                    }

                    _logger.Debug("User continued the deactivation process");
                }

                String allSerialNumbers = "";
                this.SSCP.GetAllSerialNumbers(out allSerialNumbers); // Get all the serial numbers registered 

                // Extract the product's serial number
                String szSerialNumber = ExtractSerialNumber(allSerialNumbers);

                // An empty result means the protector holds no serial entry, so the license counts
                // as manually activated. The user must type the serial; this dialog appears even
                // when _showGUI is false.
                if (szSerialNumber == "")
                {
                    _logger.Debug("License was activated manually");

                    this._AutomatedActivated = false;

                    // License was activated manually
                    PDFSnSLicenseDeActivationFrm licFrm = new PDFSnSLicenseDeActivationFrm();
                    if (licFrm.ShowDialog() == DialogResult.Cancel)
                    {
                        _logger.Debug("User refuse to enter the serial number, so canceling the deactivation process.");
                        AllowDeactivate = false;
                        return;
                    }
                    szSerialNumber = licFrm.License;
                    _logger.Debug("User entered a serial number");
                }
                else
                {
                    _logger.Debug("Activated using Serial Number");
                    this._AutomatedActivated = true;

                    // Short-circuit evaluation means this confirmation, which shows the serial
                    // found, is asked only when the GUI is enabled.
                    if (_showGUI && MessageBox.Show(PLM["PSS_LDP_CONFIRMATION_MESSAGE_5"] + " " +
                        szSerialNumber,
                        PLM["PSS_LDP_MAIN_TITLE"],
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    {
                        _logger.Debug("User cancelled the deactivation of the license.");
                        AllowDeactivate = false;
                        return;
                    }
                }

                // Get the host machines fingerprint options
                int iFingerPrintOptions = -1;
                string FingerPrints = "";
                // Only the option flags are sent to the web service; the fingerprint text returned
                // beside them is not used.
                this.SSCP.GetHostMachineFingerPrints(out iFingerPrintOptions, out FingerPrints);

                _logger.Debug("Machine's Finger Print: " + iFingerPrintOptions.ToString());

                // Gather other information for the Web Service
                String szHostName = System.Net.Dns.GetHostName();
                // Takes whichever address DNS lists first for the host name; it stays empty when
                // the lookup returns none.
                System.Net.IPAddress[] ips = System.Net.Dns.GetHostAddresses(szHostName);
                String szIPAddress = "";
                if (ips.Length > 0)
                    szIPAddress = ips[0].ToString();


                _logger.Debug("Host Name: " + szHostName);
                _logger.Debug("IP Address: " + szIPAddress);

                String szVerAllCode, szVerPatCode;
                // Retrieve the product version and patch code
                PDFUtils.GetVersionIfo(out szVerAllCode, out szVerPatCode);

                try
                {
                    _logger.Debug("Communicating with the Licensing Web Service");
                    LicensingService PW = new LicensingService();
                    _logger.Debug("Licensing Web Deactivation Service URL: " + PW.Url.ToString());

                    int nPort;
                    bool bUseProxy, bByPass, bAuthentication;
                    string szHost, szUsername, szPassword;

                    this.GetProxyServerDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication,
                        out szUsername, out szPassword);

                    if (bUseProxy)
                    {
                        WebProxy proxy = new WebProxy(szHost, nPort);
                        proxy.BypassProxyOnLocal = bByPass;
                        if (bAuthentication)
                        {
                            NetworkCredential credential = new NetworkCredential(szUsername, szPassword);
                            proxy.UseDefaultCredentials = false;
                            proxy.Credentials = credential;
                        }

                        PW.Proxy = proxy;
                    }


                    // The last argument is 0 for a license that held a serial number and 1 for a
                    // manually activated one.
                    this._DeactivationId = PW.InitiateDeactivationProcess("PDF Sign&Seal", szVerAllCode, "Win-32bit", iFingerPrintOptions.ToString(),
                        szSerialNumber, szIPAddress, _AutomatedActivated ? 0 : 1);

                    // A negative id means the service refused or failed internally, so
                    // deactivation is stopped before the protector is touched.
                    if (this._DeactivationId < 0)
                    {
                        _logger.Debug("Some internal error occurred at PSS Licensing Web Service. Error code 103");
                        MessageBox.Show(PLM["PSS_LDP_WEB_SERVICE_INTERNAL_ERROR"] + " [101]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + "Logs",
                            PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        AllowDeactivate = false;
                        return;
                    }

                    _logger.Debug("Deactivation ID received: " + this._DeactivationId.ToString());
                }
                catch (System.Exception e)
                {
                    // Without a GUI the failure is rethrown as ConnectionSettingsException. The
                    // outer handler of this method catches it, logs it and still shows an error
                    // box.
                    if (_showGUI == false)
                    {
                        AllowDeactivate = false;
                        throw new ConnectionSettingsException(PLM["PSS_LDP_WEB_SERVICE_CONNECTION_ERROR"] + " [102]\r\n\r\n" +
                        PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + "Logs", e);
                    }
                    else
                    {
                        _logger.Error(e, "Error occurred while communicating with the PSS Licensing Web Service.", null);
                        MessageBox.Show(PLM["PSS_LDP_WEB_SERVICE_CONNECTION_ERROR"] + " [102]\r\n\r\n" +
                        PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        AllowDeactivate = false;
                        return;
                    }
                }

                // If product was activated manually
                if (this._AutomatedActivated == false)
                {
                    AllowDeactivate = true;
                    return;
                }
                // Product was activated using PSS Licensing Web Service

                // Now try checking-in the license with the CP so that it could be used on another machine
                _logger.Debug("Communicating with the CP");
                try
                {
                    // Set the communication settings
                    SetCommunicationSettings(false);

                    int returnCode = -1;
                    // Check-in is addressed by the serial number determined above, whether found
                    // in the protector or typed by the user.
                    this.SSCP.SNCheckInBySN(szSerialNumber, out returnCode);

                    RETURNCODES RC = (RETURNCODES)returnCode;

                    switch (RC)
                    {
                        case RETURNCODES.TRUE_CHECKED_IN:
                            _logger.Debug("Successfully checked-in via CP");
                            break;

                        case RETURNCODES.FALSE_NO_SN:
                            throw new System.Exception(PLM["PSS_LDP_WEB_SERVER_INVALID_SERIAL_NUMBER"]);

                        case RETURNCODES.FALSE_CONNECTION_FAILURE:
                            throw new System.Exception(PLM["PSS_LDP_WEB_SERVER_CONNECTION_ERROR"] + " [103]\r\n\r\n" +
                        PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + "Logs");

                        default:
                            string errMsg = "";
                            // Unlisted results are turned into text by the protector itself before
                            // being reported.
                            this.SSCP.ReturnCodeToMessage(returnCode, out errMsg);
                            throw new System.Exception(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + errMsg);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error occurred while communicating with the PSS Licensing Server.", null);
                    MessageBox.Show(e.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    AllowDeactivate = false;
                    return;
                }
                finally
                {
                    // Runs on success and on every failure, including after the return in the
                    // catch, so the checkpoint URL is always cleared afterwards.
                    ResetCommunicationSettings();
                }

                AllowDeactivate = true;
            }
            catch (ConnectionSettingsException e)
            {
                AllowDeactivate = false;
                _logger.Error(e, "Error occurred while deactivating the License.", null);
                MessageBox.Show(e.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception e)
            {
                _logger.Error(e, "Error occurred while deactivating the License.", null);
                MessageBox.Show(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + e.Message,
                    PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                AllowDeactivate = false;
            }
        }

        /// <summary>
        /// Points the protector at the checkpoint service when enabled, then passes proxy details
        /// to it. With overrideIE true, the details come from the system default proxy; otherwise
        /// they come from the preferences file. If the protector reports that it could not apply
        /// them, the URL is cleared and a localized exception is thrown.
        /// </summary>
        private void SetCommunicationSettings(bool overrideIE)
        {
            int nPort;
            bool bUseProxy, bByPass, bAuthentication;
            bool LicServerSettingsRetrieveCompleted;
            string szHost, szUsername, szPassword;

            // The checkpoint URL must be set before the proxy information, because the protector
            // reports completion while applying the proxy information.
            if (this._SetCheckPointURL)
            {
                const string sMobCheckpointService = "https://www.dallanix.com/licensing2/checkpointservice.asmx";
                this.SSCP.SetCheckPointURL(sMobCheckpointService);
                _logger.Info("CheckPoint service url " + sMobCheckpointService);
            }

            if (overrideIE)
            {
                this.GetproxyServerDetailsFromIE(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication,
                out szUsername, out szPassword);
            }
            else
            {
                this.GetProxyServerDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication,
                out szUsername, out szPassword);
            }


            this.SSCP.SetProxyServerInfo(bUseProxy, szHost, nPort, bAuthentication, szUsername, szPassword, out LicServerSettingsRetrieveCompleted);
            // Clearing the URL before throwing leaves no half-configured endpoint for the next
            // attempt.
            if (!LicServerSettingsRetrieveCompleted)
            {
                this.SSCP.SetCheckPointURL("");
                throw new System.Exception(PLM["MSG_ERROR_CONFIGURING_COMMUNICATION_SETTINGS"]);
            }
        }

        /// <summary>
        /// Same order as SetCommunicationSettings, but the protector always gets an empty,
        /// unauthenticated no-proxy configuration.
        /// </summary>
        private void SetCommunicationSettingsDirect()
        {
            int nPort;
            bool bUseProxy, bByPass, bAuthentication;
            bool LicServerSettingsRetrieveCompleted;
            string szHost, szUsername, szPassword;

            if (this._SetCheckPointURL)
            {
                const string sMobCheckpointService = "https://www.dallanix.com/licensing2/checkpointservice.asmx";
                this.SSCP.SetCheckPointURL(sMobCheckpointService);
                _logger.Info("CheckPoint service url " + sMobCheckpointService);
            }

            // Overwritten by the out arguments of GetDirectConnectionDetails below.
            bUseProxy = false;
            bByPass = false;
            bAuthentication = false;

            this.GetDirectConnectionDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication,
            out szUsername, out szPassword);


            this.SSCP.SetProxyServerInfo(bUseProxy, szHost, nPort, bAuthentication, szUsername, szPassword, out LicServerSettingsRetrieveCompleted);
            if (!LicServerSettingsRetrieveCompleted)
            {
                this.SSCP.SetCheckPointURL("");
                throw new System.Exception(PLM["MSG_ERROR_CONFIGURING_COMMUNICATION_SETTINGS"]);
            }
        }

        /// <summary>
        /// Clears the checkpoint URL only when this manager is the one that sets it, mirroring the
        /// two Set methods.
        /// </summary>
        private void ResetCommunicationSettings()
        {
            if (this._SetCheckPointURL)
            {
                this.SSCP.SetCheckPointURL("");
            }
        }

        /// <summary>
        /// Function returns the proxy server information set from the Internet Explorer if proxy server settings are enabled
        /// there, otherwise it returns an empty details
        /// </summary>
        private void GetproxyServerDetailsFromIE(out bool bUseProxy, out string szHost, out int nPort, out bool bByPass,
                                out bool bAuthentication, out string szUsername, out string szPassword)
        {
            // Asks the system default proxy which proxy it would use for a fixed probe address;
            // GetProxy returns the probe address itself when no proxy applies.
            System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
            System.Uri uri = new Uri("http://www.dallanix.com");
            System.Uri uriTemp = proxy.GetProxy(uri);
            // Reported as true in every case, including when host and port end up empty and zero.
            bUseProxy = true;
            bByPass = bAuthentication = false;

            // Uri's inequality operator compares by value, so this detects that a proxy address
            // was returned rather than a different object.
            if (uriTemp != uri)
            {
                szHost = uriTemp.Host;
                nPort = uriTemp.Port;
                bByPass = proxy.IsBypassed(uri);

                if (proxy.Credentials != null)
                {
                    // Only a Basic credential counts; the early return on this path is the only
                    // one that keeps the host, port, bypass flag and credentials found.
                    System.Net.NetworkCredential newCredentials = proxy.Credentials.GetCredential(uri, "Basic");
                    if (newCredentials != null)
                    {
                        bAuthentication = true;
                        szUsername = newCredentials.UserName;
                        szPassword = newCredentials.Password;
                        return;
                    }
                }
            }

            // Values returned on every path that did not find a Basic credential for the proxy.
            szHost = ""; nPort = 0;
            szUsername = szPassword = "";
        }


        private void GetDirectConnectionDetails(out bool bUseProxy, out string szHost, out int nPort, out bool bByPass,
                                out bool bAuthentication, out string szUsername, out string szPassword)
        {
            // Reloads the preferences into _connection_settings as a side effect, but returns a
            // no-proxy configuration whatever the file says.
            XmlSerializer X = new XmlSerializer(typeof(XML.ConnectionSettings));
            XmlDocument config = new XmlDocument();

            config.Load(PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");
            this._connection_settings = (XML.ConnectionSettings)X.Deserialize(new XmlNodeReader(
                config.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));


            szHost = szUsername = szPassword = "";
            nPort = 0;
            bByPass = bAuthentication = false;

            // Check if Proxy server needs to be set or not
            bUseProxy = false;
        }

        /// <summary>
        /// Re-reads the preferences file on each call, so proxy edits saved through the settings
        /// form apply at once. Defaults are empty and no proxy. With UseProxy false it returns
        /// immediately. The IE type resolves the system default proxy for a fixed probe address;
        /// any other type copies the custom address, port, bypass and authentication values from
        /// the preferences.
        /// </summary>
        private void GetProxyServerDetails(out bool bUseProxy, out string szHost, out int nPort, out bool bByPass,
        out bool bAuthentication, out string szUsername, out string szPassword)
        {
            XmlSerializer X = new XmlSerializer(typeof(XML.ConnectionSettings));
            XmlDocument config = new XmlDocument();

            config.Load(PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");
            this._connection_settings = (XML.ConnectionSettings)X.Deserialize(new XmlNodeReader(
                config.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));


            szHost = szUsername = szPassword = "";
            nPort = 0;
            bByPass = bAuthentication = false;

            // Check if Proxy server needs to be set or not
            bUseProxy = this._connection_settings.UseProxy;
            // No proxy is configured, so the empty defaults above are returned as they are.
            if (!bUseProxy)
                return;

            if (this._connection_settings.Proxy.Type == XML.ProxyType.IE)
            {
                System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
                System.Uri uri = new Uri("https://account.dallanix.com");
                System.Uri uriTemp = proxy.GetProxy(uri);

                // When no proxy applies to the probe address, host and port stay empty and zero
                // while bUseProxy remains true.
                if (uriTemp != uri)
                {
                    szHost = uriTemp.Host;
                    nPort = uriTemp.Port;
                    bByPass = proxy.IsBypassed(uri);

                    if (proxy.Credentials != null)
                    {
                        // Without a Basic credential the host, port and bypass found above are
                        // still returned, just without authentication.
                        System.Net.NetworkCredential newCredentials = proxy.Credentials.GetCredential(uri, "Basic");
                        if (newCredentials != null)
                        {
                            bAuthentication = true;
                            szUsername = newCredentials.UserName;
                            szPassword = newCredentials.Password;
                            return;
                        }
                    }
                }
            }
            else
            {
                szHost = this._connection_settings.Proxy.CustomSettings.Address;
                nPort = this._connection_settings.Proxy.CustomSettings.Port;
                bByPass = this._connection_settings.Proxy.CustomSettings.ByPassProxy;
                bAuthentication = this._connection_settings.Proxy.CustomSettings.Authentication.Enabled;
                szUsername = this._connection_settings.Proxy.CustomSettings.Authentication.UserId;
                szPassword = this._connection_settings.Proxy.CustomSettings.Authentication.Password;
            }
        }

        /// <summary>
        /// Handle all the possible return code from the validation process
        /// </summary>
        private bool HandleReturnCode(int return_code)
        {
            // Turns a protector result into a bool or an exception. A full license and several
            // informational results are plain success. Trial and expired results depend on
            // _FromActivation, RegisteringProduct, _showGUI and the key file. A deactivated
            // license returns false. A connection failure opens a recovery dialog. Every other
            // result throws localized text, often with the numeric code.
            _logger.Info("Handling the return code. Return code:" + return_code.ToString());
            RETURNCODES RC = (RETURNCODES)return_code;
            switch (RC)
            {
                // The only result that marks the license Activated and ends evaluation mode.
                case RETURNCODES.TRUE_NON_EXPIRY:
                    _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.Activated;
                    this._IsEvaluation = false;
                    return true;

                case RETURNCODES.TRUE_EXPIRY:
                case RETURNCODES.FALSE_NOT_AUTH_NOT_EXPIRED:
                    _logger.Debug("_FromActivation " + _FromActivation.ToString() + " , _showGUI " + _showGUI.ToString());
                    this._IsEvaluation = true;
                    // Decision order: an activation in progress gets plain success and clears the
                    // flag. With a GUI, the trial dialog opens. Without a GUI but with a key file,
                    // Release registers from that file. Otherwise only the trial figures are
                    // recorded.
                    if (_FromActivation)
                    {
                        _FromActivation = false;
                        return true;
                    }
                    else if (_showGUI)
                    {
                        // Release can call back into this method through the registration path;
                        // _FromActivation is set there first, so that nested call returns at once
                        // instead of reopening dialogs.
                        return Release(false);
                    }
                    else if (IsSerialNumberFileExists())
                    {
                        return Release(false);
                    }
                    else
                    {
                        SetLicenseDetails(false);
                        return true;
                    }

                // Results that should not arise here surface as an unknown error with the numeric
                // code appended.
                case RETURNCODES.TRUE_CODE_ACTIVATED:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                case RETURNCODES.TRUE_CODE_VALID:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
                // Informational results count as success and change no state.
                case RETURNCODES.TRUE_CHECKED_IN:
                    return true;

                case RETURNCODES.TRUE_CODE_GENERATED:
                    return true;

                case RETURNCODES.TRUE_LICENSE_DEACTIVATED:
                    return true;

                case RETURNCODES.TRUE_CONNECTED:
                    return true;

                case RETURNCODES.FALSE_INSTALL_DATE_INVALID:
                    throw new System.Exception(PLM["MSG_INSTALL_DATE_INVALID"]);

                case RETURNCODES.FALSE_NOT_VIRGIN_INSTALL:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_LFS_NOT_CORROBORRATE:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_LICENSE_EXPIRED:
                case RETURNCODES.FALSE_NOT_AUTH_EXPIRED:
                    // During registration an expired trial is the expected state, so it is
                    // accepted and registration continues.
                    if (RegisteringProduct)
                    {
                        return true;
                    }
                    else if (_showGUI)
                    {
                        // With a GUI, the release dialog opens in its expired presentation.
                        return Release(true);
                    }
                    else
                    {
                        // Without a GUI, the expired trial is recorded in the license details and
                        // reported as failure.
                        SetLicenseDetails(true);
                        return false;
                    }


                case RETURNCODES.FALSE_MISSING_MAIN_LF:
                    throw new System.Exception(PLM["MSG_MISSING_MAIN_LF"]);

                case RETURNCODES.FALSE_MAIN_LF_CORRUPT:
                    _logger.Info("License file corrupted.");
                    throw new System.Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]);

                case RETURNCODES.FALSE_CODE_NOT_ACTIVATED:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_WAITING_FOR_CODE:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CLOCK_TURNED_BACK:
                    throw new System.Exception(PLM["MSG_FALSE_CLOCK_TURNED_BACK"]);

                case RETURNCODES.FALSE_LICENSE_DEACTIVATED:
                    _logger.Info("License status is: Deactivated");

                    // The message is shown only with a GUI, but the same text is stored in the
                    // details either way. The license status itself is not changed.
                    if (_showGUI)
                    {
                        MessageBox.Show(PLM["PSS_LDP_CONFIRMED_MESSAGE_1"] + "\r\n\r\n" +
                            PLM["PSS_LDP_CONFIRMED_MESSAGE_2"] + "\r\n\r\n" +
                            PLM["PSS_LDP_CONFIRMED_MESSAGE_3"], PLM["MSG_TITLE"],
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    _licenseDetails.ErrorMessage = PLM["PSS_LDP_CONFIRMED_MESSAGE_1"] + "\r\n\r\n" + PLM["PSS_LDP_CONFIRMED_MESSAGE_2"] + "\r\n\r\n" + PLM["PSS_LDP_CONFIRMED_MESSAGE_3"];
                    return false;

                case RETURNCODES.FALSE_REFUSE_TO_DEACTIVATE:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_NO_DEACTIVATE_ID:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_DEACTIVATION_ID_ONLY:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_SYSTEM_NOT_AUTHORIZED:
                    _logger.Info("Full version license has been copied to another machine without deactivating the license.");
                    throw new System.Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]);

                case RETURNCODES.FALSE_LICENSE_NEEDS_RECOVERY:
                    throw new System.Exception(PLM["MSG_LICENSE_NEEDS_RECOVERY"]);

                case RETURNCODES.FALSE_CODE_OUT_OF_RANGE:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_PRECONDITION_NOT_MET:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_NOT_AUTH_CLOCK_TURNED_BACK:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_MLF_ACCESS_DENIED:
                    throw new System.Exception(PLM["MSG_MLF_ACCESS_DENIED"]);

                case RETURNCODES.FALSE_MLF_READONLY:
                    throw new System.Exception(PLM["MSG_MLF_READONLY"]);

                case RETURNCODES.FALSE_AF_VK_ACCESS_DENIED:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_AF_READONLY:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CODE_INVALID_BAD_ID:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CODE_INVALID_BAD_FP:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CODE_INVALID_EXPIRED_SL:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CODE_INVALID_SINGLE_USE:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CODE_INVALID_FORMAT:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_CODE_INVALID_PASSWORD:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_LICENSE_NOT_INITIALIZED:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_NOT_VALID_HOST_APP:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                case RETURNCODES.FALSE_NO_SN:
                    throw new System.Exception(PLM["MSG_NO_SERIAL_NUMBER_PROVIDED"]);

                case RETURNCODES.FALSE_INVALID_SN:
                    throw new System.Exception(PLM["MSG_INVALID_SERIAL_NO"]);

                case RETURNCODES.FALSE_NO_CHECKPOINT_URL:
                    throw new System.Exception(PLM["MSG_NO_CS_URL"]);

                case RETURNCODES.FALSE_CONNECTION_FAILURE:
                    // With a key file present, the failure is thrown. The enum value joins the
                    // text by its name, not its number.
                    if (IsSerialNumberFileExists())
                    {
                        throw new System.Exception(PLM["MSG_FAIL_AUTO_ACTIV"] + " " + RETURNCODES.FALSE_CONNECTION_FAILURE + ".");
                    }
                    _licenseDetails.ErrorMessage = PLM["MSG_NO_CONNECTION_TO_SERVER"];
                    // This dialog appears even when _showGUI is false; any result other than OK
                    // ends handling with false.
                    ConnectionErrorMsgBox connectionFrm = new ConnectionErrorMsgBox();
                    connectionFrm.Operation = this._LicenseOperation;
                    if (connectionFrm.ShowDialog() != DialogResult.OK)
                        return false;

                    ConnectionErrorMsgBox.Action action = connectionFrm.DialogAction;
                    switch (action)
                    {
                        case ConnectionErrorMsgBox.Action.ConfigureProxy:
                            PDFSnSLicenseProxyFrm proxy = new PDFSnSLicenseProxyFrm();
                            // After the proxy form closes, the method still returns false, so the
                            // caller has to retry with the new settings.
                            proxy.ShowDialog();
                            break;

                        case ConnectionErrorMsgBox.Action.ManualActivation:
                            PSSManualActivationFrm frm = new PSSManualActivationFrm();
                            string RCPAuthorizationCode = ""; int return_code2 = 0;
                            // Requests two authorization request codes from the protector, one for
                            // copy-protection release and one for releasing everything without
                            // expiry. The manual form shows both to the user.
                            this.SSCP.RequestActivation(AUTHID_RELEASE_COPY_PRO, out RCPAuthorizationCode, out return_code2);

                            string FVAuthorizationCode = ""; int return_code3;
                            this.SSCP.RequestActivation(AUTHID_RELEASE_ALL_EXPIRATION, out FVAuthorizationCode, out return_code3);

                            frm.LicenseManager = this;
                            frm.RCPAuthorizationCode = RCPAuthorizationCode;
                            frm.FVAuthorizationCode = FVAuthorizationCode;
                            // Only OK from the manual form counts as registration; otherwise the
                            // break leads to the false below.
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                // Product has been manually registered 
                                ProductRegisteredManually = true;
                                return true;
                            }
                            break;

                        default:
                            return false;
                    }
                    return false;

                case RETURNCODES.FALSE_NO_ACTIVATIONS:
                    throw new System.Exception(PLM["MSG_FALSE_NO_ACTIVATIONS"]);

                case RETURNCODES.FALSE_INTERNAL_FAILURE:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

                default:
                    throw new System.Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());
            }
        }

        /// <summary>
        /// Function which decrypts the SN key from the key file and return it back
        /// </summary>
        private string GetSerialNumberFromFile()
        {
            // If file doesn't exists return empty string
            if (File.Exists(AutoActivateLicenseFileName) == false)
                return String.Empty;

            // Any failure while reading, Base64-decoding or decrypting the file is logged and
            // replaced by one localized invalid-serial message.
            try
            {
                // Read the encrypted serial number from the file
                string sEncSerial = File.ReadAllText(AutoActivateLicenseFileName);

                // The file holds Base64 text; it is decoded to bytes first, then decrypted back to
                // the serial number.
                return EncryptUtils.Decrypt(Convert.FromBase64String(sEncSerial));
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error occurred while decrypting serial number from file", null);
                throw new System.Exception(PLM["MSG_FAIL_AUTO_ACTIV_INVLD_SRL"]);
            }
        }

        public bool ValidateLicense(bool showDialogs, string productCode)
        {
            // The product code must match exactly. Equals here is ordinal and case-sensitive, a
            // mismatch returns false without changing any state, and a null code throws
            // NullReferenceException.
            if (productCode.Equals("<PRODUCT_CODE>") == false)
            {
                return false;
            }
            // The caller's choice replaces _showGUI for this and all later calls on the instance.
            this._showGUI = showDialogs;
            return ValidateLicense();
        }

        /// <summary>
        /// Records trial figures in the license details without any UI. Like Release, it reads the
        /// expiry date and period length from the protector and derives the executions performed.
        /// The status becomes Trial or TrialExpire according to the flag.
        /// </summary>
        private void SetLicenseDetails(bool bLicenseExpired)
        {
            int iActivationExecutionPeriodInDays;
            int iActivationExecutionPeriodType;
            // These starting values are replaced, because GetExpireDate must assign every out
            // argument.
            int nExpirationYear = 2099, nExpirationMonth = 12, nExpirationDay = 31, nExpirationHour = 0, nExpirationMinute = 0;

            // Get Expiration Details
            Boolean bNoExpire = false;
            SSCP.GetExpireDate(out nExpirationYear, out nExpirationMonth, out nExpirationDay, out nExpirationHour, out nExpirationMinute, out bNoExpire);

            // Expiration period can be set according to each user running this product
            int nActivationPeriodYears;
            int nActivationPeriodMonths;
            int nActivationPeriodDays;
            int nActivationPeriodHours;
            int nActivationPeriodMinutes;
            SSCP.GetExpirePeriodDate(out nActivationPeriodYears, out nActivationPeriodMonths, out nActivationPeriodDays, out nActivationPeriodHours, out nActivationPeriodMinutes, out bNoExpire);

            // Get Product's Activation Details
            // This checks that if expiration requested is always [Days, Years, Months or Evaluation] OR per user
            SSCP.GetExpirePeriodDuration(out iActivationExecutionPeriodInDays, out iActivationExecutionPeriodType);

            DateTime licenseExpirationDate = DateTime.Now.ToUniversalTime();
            DateTime activationExpirationDate = new DateTime(nExpirationYear, nExpirationMonth, nExpirationDay, nExpirationHour, nExpirationMinute, 0, System.DateTimeKind.Utc);
            // Whole days left, truncated toward zero. Example: with 4 days 23 hours left this
            // gives 4; one day and three hours past expiry gives -1.
            int iRemainingDays = activationExpirationDate.Subtract(licenseExpirationDate).Days;
            // With a 15-day period, 4 remaining days give 11 performed and -1 remaining days give
            // 16, so the count can exceed the limit once expired.
            int iPerformedExecutions = iActivationExecutionPeriodInDays - iRemainingDays;
            bNoExpire = (iActivationExecutionPeriodType == 101);

            // The caller's flag alone decides the status; the computed dates do not affect it.
            if (bLicenseExpired)
            {
                _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.TrialExpire;
            }
            else
            {
                _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.Trial;
            }

            _licenseDetails.ExecutionLimit = iActivationExecutionPeriodInDays;
            _licenseDetails.ExceutionPerformed = iPerformedExecutions;
        }
    }
}
