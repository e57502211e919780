/*
 * Keeps a static list of PDF profiles that mirrors values under HKCU\Software\<printer name>\PDF
 * Profiles, plus a plain PDFProfile holder for each profile's settings. The static constructor
 * sets up NLog file logging, picks the printer name from converter settings and loads the
 * profiles. If the key is missing, it first writes a single "Default" profile and then reads it
 * back. The indexer, AddProfile and DeleteProfile change only memory, and SaveProfiles writes the
 * list back. The list, _profileCount and _currentProfile are shared static state that these
 * members update together.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace PDFSnSBizRules
{
    class PrinterProfileManager
    {
        #region Member variables
        private static string _printerName = "Your Virtual Printer Example";
        /// <summary>
        /// Static field initializers run before the static constructor body, so the settings
        /// instance is available when the constructor reads "PrinterName".
        /// </summary>
        private static AscConverterSettings _AscConverterSettings = AscConverterSettings.Instance;

        private static List<PDFProfile> _profiles = new List<PDFProfile>();
        /// <summary>
        /// Index into _profiles of the selected profile; persisted as "Current profile" and not
        /// range-checked by any member here.
        /// </summary>
        private static int _currentProfile;
        /// <summary>
        /// Separate from _profiles.Count; reads, saves and deletes all bound their loops by this
        /// value, so it must move in step with every list change.
        /// </summary>
        private static int _profileCount;

        private static NLog.Logger _logger = null;
        #endregion Member variables

        #region Properties
        /// <summary>
        /// Because indexes are bounded by _profileCount rather than the list length, any i at or
        /// past the count returns null, and writes to such an index are dropped silently.
        /// </summary>
        public PDFProfile this[int i]
        {
            get
            {
                if (i < _profileCount)
                    return _profiles[i];
                else
                    return null;
            }
            set
            {
                if (i < _profileCount)
                    _profiles[i] = value;
            }
        }
        public int CurrentProfile
        {
            get { return _currentProfile; }
            // Accepts any value; SaveProfiles stores whatever is set here.
            set { _currentProfile = value; }
        }
        public int ProfileCount
        {
            get { return _profileCount; }
            set { _profileCount = value; }
        }
        #endregion Properties

        #region Construction
        static PrinterProfileManager()
        {
            if (_logger == null)
            {
                // Assigning LogManager.Configuration below replaces the NLog configuration for the
                // whole process. The rule sends Debug and higher from every logger ("*") to this
                // one file.
                var config = new NLog.Config.LoggingConfiguration();
                var logfile = new NLog.Targets.FileTarget();
                config.AddTarget("file", logfile);

                // Set up the file logging destination.
                logfile.FileName = "${specialfolder:ApplicationData}/" + PDFUtils.CompanyName + "/PDF Sign&Seal/Logs/PrintProperties.log";
                logfile.Layout = "${longdate}> ${logger}> ${level} >>>>> ${message}";

                var rule = new NLog.Config.LoggingRule("*", NLog.LogLevel.Debug, logfile);
                config.LoggingRules.Add(rule);

                NLog.LogManager.Configuration = config;
                _logger = NLog.LogManager.GetLogger("PrinterProfileManager");
            }

            _printerName = _AscConverterSettings["PrinterName"];
            // An empty or missing "PrinterName" setting falls back to a fixed name, which then
            // becomes part of every registry path below.
            _printerName = (string.IsNullOrEmpty(_printerName) ? "PDF SignNSeal Make" : _printerName);

            LoadInstalledProfiles();
        }
        #endregion Construction

        #region Methods
        public static void LoadInstalledProfiles()
        {
            _logger.Debug("LoadInstalledProfiles()");
            try
            {
                string registryKeyPath = "Software\\" + _printerName + "\\PDF Profiles";
                // Opened read-only, since this method only reads values.
                RegistryKey profileKey = Registry.CurrentUser.OpenSubKey(registryKeyPath);
                if (profileKey == null)
                {
                    _logger.Debug("PDF Profiles don't exist.");
                    // Reset to zero so that AddProfile inside createDefaultProfiles counts up from
                    // 0, making the "Default" profile index 0 with a count of 1.
                    _profileCount = 0;

                    // No profiles exist, so create the default ones
                    if (!createDefaultProfiles())
                        return;

                    // See if path with PDF Profiles really exists now
                    profileKey = Registry.CurrentUser.OpenSubKey(registryKeyPath);
                    if (profileKey == null)
                    {
                        _logger.Error("PDF Profiles still don't exist in " + registryKeyPath);
                        return;
                    }
                }

                // Profiles found, so populate them
                _profileCount = (int)profileKey.GetValue("Profiles count");
                _currentProfile = (int)profileKey.GetValue("Current profile");

                // The list is rebuilt from the registry, so in-memory changes not yet written by
                // SaveProfiles are lost.
                _profiles.Clear();
                for (int i = 0; i < _profileCount; i++)
                {
                    PDFProfile profile = new PDFProfile();

                    // Values are named "[index] Setting", e.g. "[2] Page Mode". A missing setting
                    // leaves the profile's default for that property.
                    object opt = profileKey.GetValue("[" + i + "] " + "Page Layout");
                    if (opt != null) profile.PdfPageLayout = (PageLayout)(int)opt;

                    opt = profileKey.GetValue("[" + i + "] " + "Page Mode");
                    if (opt != null) profile.PdfPageMode = (PageMode)(int)opt;

                    opt = profileKey.GetValue("[" + i + "] " + "Document Compression");
                    if (opt != null) profile.PdfDocumentCompression = (DocumentCompression)(int)opt;

                    opt = profileKey.GetValue("[" + i + "] " + "Images Compression");
                    if (opt != null) profile.PdfImageCompression = (ImageCompression)(int)opt;

                    opt = profileKey.GetValue("[" + i + "] " + "JPEG Quality");
                    if (opt != null) profile.PdfJpegQuality = (JPEGQuality)(int)opt;

                    opt = profileKey.GetValue("[" + i + "] " + "PDF Version");
                    if (opt != null) profile.PdfVersion = (PDFVersion)(int)opt;

                    profile.ProfileName = (string)profileKey.GetValue("[" + i + "] " + "Profile Name");

                    _profiles.Add(profile);
                }
                profileKey.Close();
            }
            catch (Exception exc)
            {
                // Any failure here is logged and swallowed, so callers never see an exception and
                // the "All profiles populated." line still runs.
                _logger.Error(exc, "LoadInstalledProfiles() \n");
            }
            _logger.Debug("All profiles populated.");
        }
        public static void AddProfile(PDFProfile profile)
        {
            // A null profile is ignored and the count stays unchanged.
            if (profile != null)
            {
                _profiles.Add(profile);
                _profileCount++;
            }
        }
        public static void DeleteProfile(string profileName)
        {
            // Note: skip profile 0 as that is a 'static' default profile
            for (int index = 1; index < _profileCount; index++)
            {
                // Only the first case-insensitive match is removed. Names are not kept unique, so
                // later profiles with the same name remain.
                if (string.Equals(_profiles[index].ProfileName, profileName, StringComparison.InvariantCultureIgnoreCase))
                {
                    DeleteProfile(index);
                    break;
                }
            }
        }
        public static void DeleteProfile(int index)
        {
            // Index 0 is refused for the same reason, and out-of-range indexes are ignored. Later
            // profiles shift down one slot, and CurrentProfile with them; deleting the current
            // profile makes the one before it current.
            if (index > 0 && index < _profileCount)
            {
                _profiles.RemoveAt(index);
                _profileCount--;
                // Example: with current = 3, deleting index 1 makes current 2; with current = 1,
                // deleting index 1 makes current 0.
                if (_currentProfile >= index)
                    _currentProfile--;
            }
        }
        public static PDFProfile GetNamedProfile(string sProfileName)
        {
            return null;
        }
        public static void SaveProfiles()
        {
            _logger.Debug("SaveProfiles()");

            // This ACL only takes effect if CreateSubKey below has to create the key.
            RegistrySecurity security = GetRegistryManipulationRights();

            string registryKeyPath = "Software\\" + _printerName + "\\PDF Profiles";

            // See if path with my settings exists
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyPath, true);
            // Opened writable because SetValue follows.
            if (key == null) // it doesn't exist yet
                key = Registry.CurrentUser.CreateSubKey(registryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, security);

            // Save all profiles
            key.SetValue("Profiles count", _profileCount);
            key.SetValue("Current profile", _currentProfile);

            for (int i = 0; i < _profileCount; i++)
            {
                PDFProfile profile = _profiles[i];

                // Enums are stored as their numeric values and cast back on load, so changing an
                // enum's numbering changes what stored profiles mean.
                key.SetValue("[" + i + "] " + "Page Layout", (int)profile.PdfPageLayout);
                key.SetValue("[" + i + "] " + "Page Mode", (int)profile.PdfPageMode);
                key.SetValue("[" + i + "] " + "Document Compression", (int)profile.PdfDocumentCompression);
                key.SetValue("[" + i + "] " + "Images Compression", (int)profile.PdfImageCompression);
                key.SetValue("[" + i + "] " + "JPEG Quality", (int)profile.PdfJpegQuality);
                key.SetValue("[" + i + "] " + "PDF Version", (int)profile.PdfVersion);
                // A null name is stored as an empty string, so after a reload the profile has ""
                // rather than null.
                key.SetValue("[" + i + "] " + "Profile Name", profile.ProfileName ?? "");
            }

            key.Close();
        }

        public static void SavePDFASupportFlag(bool flagValue)
        {
            RegistrySecurity security = GetRegistryManipulationRights();

            // This writes to the printer's root key, one level above "PDF Profiles".
            string registryKeyPath = "Software\\" + _printerName;

            // See if path with my settings exists
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyPath, true);

            //Save to u-enable PDFA feature
            key.SetValue("PDF: Produce PDFA", (flagValue ? 1 : 0), RegistryValueKind.DWord);

            key.Close();
        }

        private static RegistrySecurity GetRegistryManipulationRights()
        {
            string windowUsername = Environment.OSVersion.Platform == PlatformID.Unix ? "CREATOR OWNER" : Environment.UserDomainName + "\\" + Environment.UserName;

            // Get all rights for current user to manipulate with registry
            RegistrySecurity security = new RegistrySecurity();

            // The first rule grants read, write, create, enumerate, notify, delete and
            // read-permissions rights. ContainerInherit passes these rights on to child keys.
            RegistryAccessRule rule = new RegistryAccessRule(windowUsername,
               RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.Delete | RegistryRights.ReadPermissions,
               InheritanceFlags.ContainerInherit, // child keys/folders inherit this rule
               PropagationFlags.None,             // Specifies whether inherited permissions are propagated to child objects.
               AccessControlType.Allow);
            security.AddAccessRule(rule);

            // InheritOnly with NoPropagateInherit grants ChangePermissions on immediate child keys
            // only, not on the key itself and not further down.
            rule = new RegistryAccessRule(windowUsername,
                    RegistryRights.ChangePermissions,
                    InheritanceFlags.ContainerInherit,
                    PropagationFlags.NoPropagateInherit | PropagationFlags.InheritOnly,
                    AccessControlType.Allow);

            security.AddAccessRule(rule);

            return security;
        }
        /// <summary>
        /// Returns true only after the root key exists, the "PDF Profiles" subkey is created, and
        /// the "Default" profile has been added and saved. Each failure path logs and returns
        /// false.
        /// </summary>
        private static bool createDefaultProfiles()
        {
            _logger.Debug("createDefaultProfiles()");

            RegistrySecurity security = GetRegistryManipulationRights();

            string registryKeyPath = "Software\\" + _printerName;

            // See if path with my settings exists
            try
            {
                // Opened read-only just to test for existence; the handle is closed straight
                // after.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKeyPath);
                if (key == null)
                {
                    // It doesn't exist, so create the path
                    _logger.Error(registryKeyPath + " doesn't exist. Creating it.");
                    // A missing root key is created with the ACL from
                    // GetRegistryManipulationRights, and the event is logged at Error level.
                    key = Registry.CurrentUser.CreateSubKey(registryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, security);

                    // See if path really exists now
                    if (key == null)
                    {
                        _logger.Error(registryKeyPath + " could not be created. So no PDF Profiles will be created.");
                        return false;
                    }
                }
                key.Close();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "createDefaultProfiles()\n");
                return false;
            }

            registryKeyPath += "\\PDF Profiles";

            try
            {
                // CreateSubKey opens the key if it already exists, so this also succeeds when the
                // key is present.
                RegistryKey profileKey = Registry.CurrentUser.CreateSubKey(registryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, security);
                if (profileKey == null)
                {
                    _logger.Error("Error creating PDF Profiles in subkey " + registryKeyPath);
                    return false;
                }
                profileKey.Close();

                // Goes through AddProfile so that _profileCount rises to 1 before SaveProfiles
                // uses it as the loop bound.
                AddProfile(new PDFProfile
                    {
                        PdfDocumentCompression = DocumentCompression.Flat,
                        PdfImageCompression = ImageCompression.Flat,
                        PdfJpegQuality = JPEGQuality._50,
                        PdfPageLayout = PageLayout.SinglePage,
                        PdfPageMode = PageMode.Normal,
                        PdfVersion = PDFVersion.v1_4,
                        ProfileName = "Default"
                    }
                );

                // Writing the profile here lets LoadInstalledProfiles reopen the key and read the
                // default back like any stored profile.
                SaveProfiles();
                return true;
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Error creating PDF Profiles.");
                return false;
            }
        }
        #endregion Methods
    }

    /// <summary>
    /// Plain settings holder; SaveProfiles writes the profile name with the settings, and
    /// LoadInstalledProfiles reads it back.
    /// </summary>
    public class PDFProfile
    {

        #region Member variables
        /// <summary>
        /// Each field maps to one "[index] ..." registry value. The name is a string, and the rest
        /// are enums stored as integers.
        /// </summary>
        private string _profileName;
        private PageLayout _pdfPageLayout;
        private PageMode _pdfPageMode;
        private DocumentCompression _pdfDocumentCompression;
        private ImageCompression _pdfImageCompression;
        private JPEGQuality _pdfJpegQuality;
        private PDFVersion _pdfVersion;
        #endregion Member variables

        #region Properties
        public string ProfileName
        {
            get { return _profileName; }
            set { _profileName = value; }
        }
        public PageLayout PdfPageLayout
        {
            get { return _pdfPageLayout; }
            set { _pdfPageLayout = value; }
        }
        public PageMode PdfPageMode
        {
            get { return _pdfPageMode; }
            set { _pdfPageMode = value; }
        }
        public DocumentCompression PdfDocumentCompression
        {
            get { return _pdfDocumentCompression; }
            set { _pdfDocumentCompression = value; }
        }
        public ImageCompression PdfImageCompression
        {
            get { return _pdfImageCompression; }
            set { _pdfImageCompression = value; }
        }
        public JPEGQuality PdfJpegQuality
        {
            get { return _pdfJpegQuality; }
            set { _pdfJpegQuality = value; }
        }
        public PDFVersion PdfVersion
        {
            get { return _pdfVersion; }
            set { _pdfVersion = value; }
        }
        #endregion Properties
    }
}
