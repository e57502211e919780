// Stand-in for SSCProt.SSCProtector, the third-party SSCProt copy-protection component, with only
// the members the licence manager (PDFSnSLicenseManager) calls. It always refuses: the trial has
// expired, there is no licence server (activation, check-in and deactivation fail to connect),
// every activation code is refused and no serial number is registered. The fingerprint and the
// request codes come from this machine's data.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SSCProt
{
    public delegate void AttemptReleaseCPEventHandler(string releaseCPAuthRequestCode, out string inputActivationCode);

    public delegate void AttemptDeactivateEventHandler(out bool allowDeactivate);

    public class SSCProtector
    {
        private const int TrialDays = 30;
        private const int TrialBeganDaysAgo = 45;
        private const int PeriodTypeDays = 100;
        private const int AuthIdReleaseCopyProtection = 0;

        private int _fingerPrintOptions;
        private string _checkPointURL = "";
        private bool _useProxy;
        private string _proxyHost = "";
        private int _proxyPort;
        private bool _proxyAuthentication;
        private string _proxyUser = "";
        private string _proxyPassword = "";

        /// <summary>Raised by AutoActivateSerialNumber when no licence server answers, asking for a
        /// manual activation code for the release request code.</summary>
        public event AttemptReleaseCPEventHandler OnAttemptReleaseCP;

        /// <summary>Raised by RequestDeactivation before it deactivates.</summary>
        public event AttemptDeactivateEventHandler OnAttemptDeactivate;

        public SSCProtector()
        {
        }

        public void ValidateLicenseFile(string mainLicenseFileName, string password, int fingerPrintOptions, out int returnCode)
        {
            // The file name and password are ignored and the result is always an expired trial,
            // whereas the real component checks the named licence file.
            _fingerPrintOptions = fingerPrintOptions;
            ValidateExpiration(out returnCode);
        }

        public void ValidateExpiration(out int returnCode)
        {
            returnCode = (int)RETURNCODES.FALSE_LICENSE_EXPIRED;
        }

        public void GetExpireDate(out int year, out int month, out int day, out int hour, out int minute, out bool noExpire)
        {
            DateTime expiry = DateTime.UtcNow.Date.AddDays(TrialDays - TrialBeganDaysAgo);
            year = expiry.Year;
            month = expiry.Month;
            day = expiry.Day;
            hour = expiry.Hour;
            minute = expiry.Minute;
            noExpire = false;
        }

        public void GetExpirePeriodDate(out int years, out int months, out int days, out int hours, out int minutes, out bool noExpire)
        {
            years = months = hours = minutes = 0;
            days = TrialDays;
            noExpire = false;
        }

        public void GetExpirePeriodDuration(out int periodInDays, out int periodType)
        {
            periodInDays = TrialDays;
            periodType = PeriodTypeDays;
        }

        public void AutoActivateSerialNumber(string serialNumber, out int returnCode)
        {
            string activationCode = "";
            if (OnAttemptReleaseCP != null)
            {
                string requestCode;
                int requestReturnCode;
                RequestActivation(AuthIdReleaseCopyProtection, out requestCode, out requestReturnCode);
                OnAttemptReleaseCP(requestCode, out activationCode);
            }

            if (String.IsNullOrEmpty(activationCode))
            {
                returnCode = (int)RETURNCODES.FALSE_CONNECTION_FAILURE;
            }
            else
            {
                InputActivationCode(activationCode, out returnCode);
            }
        }

        public void SNCheckInBySN(string serialNumber, out int returnCode)
        {
            // Nothing is sent here. The check-point URL and proxy settings stored by the setters
            // are never used, whereas the real component contacts its licence server.
            returnCode = (int)RETURNCODES.FALSE_CONNECTION_FAILURE;
        }

        public void RequestDeactivation(out string returnStatusCodes, out int returnCode)
        {
            returnStatusCodes = "";
            bool allowDeactivate = true;
            if (OnAttemptDeactivate != null)
            {
                OnAttemptDeactivate(out allowDeactivate);
            }

            returnCode = (int)(allowDeactivate ? RETURNCODES.FALSE_CONNECTION_FAILURE : RETURNCODES.FALSE_REFUSE_TO_DEACTIVATE);
        }

        /// <summary>No code was ever issued for this machine, so a well-formed code has a bad ID.</summary>
        public void InputActivationCode(string activationCode, out int returnCode)
        {
            if (activationCode == null || !Regex.IsMatch(activationCode.Trim(), "^[0-9A-Fa-f]{4}(-[0-9A-Fa-f]{4})+$"))
            {
                returnCode = (int)RETURNCODES.FALSE_CODE_INVALID_FORMAT;
            }
            else
            {
                returnCode = (int)RETURNCODES.FALSE_CODE_INVALID_BAD_ID;
            }
        }

        public void RequestActivation(int authId, out string requestCode, out int returnCode)
        {
            requestCode = HashCode(authId + ":" + MachineFingerPrint(), 8);
            returnCode = (int)RETURNCODES.TRUE_CODE_GENERATED;
        }

        public void GetHostMachineFingerPrints(out int fingerPrintOptions, out string fingerPrints)
        {
            fingerPrintOptions = _fingerPrintOptions;
            fingerPrints = MachineFingerPrint();
        }

        public void GetAllSerialNumbers(out string allSerialNumbers)
        {
            allSerialNumbers = "";
        }

        public void ReturnCodeToMessage(int returnCode, out string message)
        {
            message = Enum.IsDefined(typeof(RETURNCODES), returnCode) ? ((RETURNCODES)returnCode).ToString() : returnCode.ToString();
        }

        public void SetCheckPointURL(string url)
        {
            _checkPointURL = url;
        }

        public void SetProxyServerInfo(bool useProxy, string host, int port, bool authentication, string user, string password, out bool completed)
        {
            _useProxy = useProxy;
            _proxyHost = host;
            _proxyPort = port;
            _proxyAuthentication = authentication;
            _proxyUser = user;
            _proxyPassword = password;
            completed = true;
        }

        private static string MachineFingerPrint()
        {
            StringBuilder data = new StringBuilder(Environment.MachineName);
            if (File.Exists("/etc/machine-id"))
            {
                data.Append(File.ReadAllText("/etc/machine-id").Trim());
            }
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback).OrderBy(n => n.Id))
            {
                data.Append(nic.GetPhysicalAddress().ToString());
            }
            return HashCode(data.ToString(), 5);
        }

        private static string HashCode(string text, int groups)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return String.Join("-", Enumerable.Range(0, groups).Select(i => BitConverter.ToString(hash, i * 2, 2).Replace("-", "")));
            }
        }
    }
}
