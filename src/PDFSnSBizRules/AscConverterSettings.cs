/*
 * Keeps string settings from an XML file of "entry" elements under the user's application-data
 * folder, in one static dictionary reached through a lazily created singleton. The private
 * constructor replaces the process-wide NLog configuration with a debug-level file log and then
 * calls ReloadSettings. ReloadSettings replaces the dictionary contents from disk, the indexer
 * reads and writes it in memory, and SaveSettings writes it back in the same "entry"/"key" shape
 * that ReloadSettings parses. Missing keys read as an empty string, and GetBooleanValue reads a
 * stored value as an integer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using NLog;
using NLog.Targets;
using NLog.Config;

namespace PDFSnSBizRules
{
    public class AscConverterSettings
    {
        /// <summary>
        /// Static, so every reference sees the same entries; keys use the default ordinal,
        /// case-sensitive comparison.
        /// </summary>
        private static Dictionary<String, String> _settings = new Dictionary<string, string>();
        private Logger _logger;

        //lazy-mode singleton instance
        private static AscConverterSettings _instance = null;
        /// <summary>
        /// Indexer for settings dictionary.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string this[string key]
        {
            get
            {
                // A missing key throws KeyNotFoundException and a null key throws
                // ArgumentNullException; both are caught here, so callers cannot tell a missing
                // key from one stored as "".
                try
                {
                    return _settings[key];
                }
                catch (Exception)
                {
                    return "";
                }
            }
            set
            {
                // A null value is stored as "", so reads never return null. The change stays in
                // memory until SaveSettings runs.
                _settings[key] = string.IsNullOrEmpty(value) ? string.Empty : value;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private AscConverterSettings()
        {
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget fileTarget = new FileTarget();
            config.AddTarget("file", fileTarget);
            fileTarget.FileName = "${specialfolder:ApplicationData}/" + PDFUtils.CompanyName + "/PDF Sign&Seal/Logs/PrintProperties.log";

            fileTarget.Layout = @"${longdate}> ${logger}> ${level} >>>>> ${message}";
            LoggingRule rule = new LoggingRule("*", LogLevel.Debug, fileTarget);
            config.LoggingRules.Add(rule);
            NLog.LogManager.Configuration = config;

            _logger = LogManager.GetLogger("AscConverterSettings");
            // Runs last because ReloadSettings logs through _logger, which must already be
            // assigned.
            ReloadSettings();
        }

        /// <summary>
        /// Static access to the AscConverterSettings instance. 
        /// Refers to the lazy mode binding of singleton instances.
        /// </summary>
        public static AscConverterSettings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AscConverterSettings();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Reloads settings from file on disk.
        /// </summary>
        public void ReloadSettings()
        {
            _logger.Debug("ReloadSettings() - AscConSettings");
            String configFilePath = GetAscConverterXmlPath();

            // GetAscConverterXmlPath returns "" when the file does not exist; the dictionary then
            // keeps its previous contents, which are empty on the first load.
            if (String.IsNullOrEmpty(configFilePath))
            {
                _logger.Error("AscConverter config file path not available, " + configFilePath);
                return;
            }

            XmlDocument doc = new XmlDocument();
            // A load or parse failure throws here, before Clear, so the existing settings survive
            // it.
            doc.Load(configFilePath);
            XmlNodeList nodes = doc.GetElementsByTagName("entry");
            _logger.Debug("now parsing entries one by one");

            _settings.Clear();

            foreach (XmlNode entry in nodes)
            {
                // Add throws on a duplicate key, and an entry without a "key" attribute fails on
                // the null Attributes lookup; either way the entries read before it stay and the
                // rest are not loaded.
                _settings.Add(entry.Attributes["key"].Value, entry.InnerText);
            }
        }

        /// <summary>
        /// Saves the settings back to disk.
        /// </summary>
        public void SaveSettings()
        {
            _logger.Debug("Save settings.");

            string ascConXmlPath = GetAscConverterXmlPath();
            // The file is written only when it already exists; this method never creates it.
            if (string.IsNullOrEmpty(ascConXmlPath))
            {
                _logger.Error("AscConverter config file path not available, " + ascConXmlPath);
                return;
            }
            // setup compliant XMLDocument
            XmlDocument doc = new XmlDocument();
            XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "UTF-16", null);
            doc.AppendChild(decl);

            XmlElement root = doc.CreateElement("Options");
            doc.AppendChild(root);

            // now save the dictionary to file
            foreach (KeyValuePair<string, string> pair in _settings)
            {
                XmlElement entry = doc.CreateElement("entry");
                entry.SetAttribute("key", pair.Key);
                entry.InnerText = string.IsNullOrEmpty(pair.Value) ? string.Empty : pair.Value;
                root.AppendChild(entry);
            }

            // write to file
            try
            {
                doc.Save(ascConXmlPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the path to AscConverter config file, assuming default config file 
        /// "AscConverter.xml". 
        /// </summary>
        /// <returns>absolute path to file</returns>
        public static string GetAscConverterXmlPath()
        {
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            filePath += "\\AscConverter\\AscConverter.xml";

            return File.Exists(filePath) ? filePath : "";
        }

        #region helper methods
        /// <summary>
        /// Converts a string to integer.
        /// </summary>
        /// <param name="sValue">Value to convert.</param>
        /// <returns></returns>
        private int _stringToInt(string sValue)
        {
            // Examples: "" or null gives 0, "3" gives 3, "-2" gives -2, and "abc" or an
            // out-of-range number gives -1.
            if (string.IsNullOrEmpty(sValue))
            {
                return 0;
            }
            try
            {
                return int.Parse(sValue);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the boolean corresponding to the specified registry entry.
        /// </summary>
        /// <param name="key">"optregDefWatAppBool", "optregWatAppBool", "optregHF1"</param>
        /// <returns>true, when value is != 0</returns>
        public bool GetBooleanValue(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            // Only a positive integer counts as true: "1" or "5" gives true, while "0", "-1",
            // "yes" and a missing key (read as "", so 0) give false.
            if (_stringToInt(this[key]) > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Builds one "key = value" line per entry, in the dictionary's enumeration order, for
        /// logging or display.
        /// </summary>
        public string DumpSettings()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> setting in _settings)
            {
                sb.Append(setting.Key + " = " + setting.Value + Environment.NewLine);
            }
            return sb.ToString();
        }
        #endregion helper methods
    }
}
