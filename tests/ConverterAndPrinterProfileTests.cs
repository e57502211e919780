/*
 * Checks two settings stores through their shared static state. The first is the converter options
 * that AscConverterSettings.Instance reads from, and writes to, an XML file under the roaming
 * application data folder. The second is the printer PDF profiles that PrinterProfileManager keeps
 * under a current-user registry key. Because the instance and the profile list are shared, each
 * test cleans up in finally by deleting the file or the whole key, so the next test starts with
 * neither; the second converter test even asserts that the file is gone. The profile tests expect
 * LoadInstalledProfiles to save a single default profile when the key is missing.
 */
using System;
using System.IO;
using Microsoft.Win32;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class ConverterAndPrinterProfileTests
    {
        const string PrinterKey = @"Software\PDF SignNSeal Make";
        static readonly string AscFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AscConverter", "AscConverter.xml");

        [Fact]
        public void ConverterSettingsLoadReadAsBooleansAndSaveBack()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(AscFile));
            // One entry for each GetBooleanValue case: "1", "0", empty, a negative number and
            // plain text.
            File.WriteAllText(AscFile, "<Options><entry key=\"optregHF1\">1</entry><entry key=\"optregWatAppBool\">0</entry>" +
                "<entry key=\"Empty\"></entry><entry key=\"Neg\">-3</entry><entry key=\"Text\">abc</entry></Options>");
            try
            {
                // Instance is shared across tests, so it is reloaded from the fresh file before
                // any check.
                AscConverterSettings settings = AscConverterSettings.Instance;
                settings.ReloadSettings();

                // A missing key reads as an empty string.
                Assert.Equal("", settings["NoSuchKey"]);
                Assert.True(settings.GetBooleanValue("optregHF1"));
                foreach (string key in new[] { "optregWatAppBool", "Empty", "Neg", "Text" })
                    Assert.False(settings.GetBooleanValue(key));
                // DumpSettings is expected to write one "key = value" line per entry.
                Assert.Contains("Neg = -3" + Environment.NewLine, settings.DumpSettings());

                // Saving "7", then putting "abc" back in memory and reloading, shows that a reload
                // replaces in-memory values with those in the file, and that "7" reads as true.
                settings["Text"] = "7";
                settings.SaveSettings();
                string saved = File.ReadAllText(AscFile);
                // The saved file has a UTF-16 XML declaration and the Options root.
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?>", saved, StringComparison.OrdinalIgnoreCase);
                Assert.Contains("<Options>", saved);
                settings["Text"] = "abc";
                settings.ReloadSettings();
                Assert.True(settings.GetBooleanValue("Text"));
            }
            finally
            {
                File.Delete(AscFile);
            }
        }

        [Fact]
        public void WithoutConverterFileNothingIsLoadedOrSaved()
        {
            // This depends on the first test's finally having deleted the file.
            Assert.False(File.Exists(AscFile));
            AscConverterSettings settings = AscConverterSettings.Instance;
            // With no file, the reload keeps the in-memory "Kept" value and the save creates
            // nothing.
            settings["Kept"] = "1";
            settings.ReloadSettings();
            settings.SaveSettings();

            Assert.Equal("1", settings["Kept"]);
            Assert.False(File.Exists(AscFile));
        }

        [Fact]
        public void ReloadingProfilesListsEachSavedProfileOnce()
        {
            try
            {
                // The manager instance reads the shared static list, so it sees profiles added
                // after it was created.
                PrinterProfileManager.LoadInstalledProfiles();
                var manager = new PrinterProfileManager();
                PrinterProfileManager.AddProfile(new PDFProfile());
                PrinterProfileManager.SaveProfiles();
                // After the save and reload, the list is expected to hold the default profile and
                // the first added profile once each, so the new profile is third and is the very
                // same object.
                PrinterProfileManager.LoadInstalledProfiles();
                var added = new PDFProfile();
                PrinterProfileManager.AddProfile(added);

                Assert.Equal(3, manager.ProfileCount);
                Assert.Same(added, manager[2]);
            }
            finally
            {
                // Passing false means no exception is thrown if the key does not exist.
                Registry.CurrentUser.DeleteSubKeyTree(PrinterKey, false);
            }
        }

        [Fact]
        public void PrinterProfilesStartWithSavedDefaultThenAddDeleteAndSave()
        {
            try
            {
                PrinterProfileManager.LoadInstalledProfiles();
                var manager = new PrinterProfileManager();
                using (RegistryKey profiles = Registry.CurrentUser.OpenSubKey(PrinterKey + @"\PDF Profiles"))
                {
                    // Loading from a missing key wrote a one-profile list whose first profile uses
                    // PDF 1.4.
                    Assert.Equal(1, profiles.GetValue("Profiles count"));
                    Assert.Equal((int)PDFVersion.v1_4, profiles.GetValue("[0] PDF Version"));
                }
                Assert.Equal(1, manager.ProfileCount);

                PrinterProfileManager.AddProfile(new PDFProfile { ProfileName = "Draft" });
                PrinterProfileManager.AddProfile(new PDFProfile { ProfileName = "Print" });
                // The test expects these two deletes to leave two profiles with Print second, and
                // the save and reload below show them as Default and Print.
                PrinterProfileManager.DeleteProfile(0);
                PrinterProfileManager.DeleteProfile("DRAFT");
                Assert.Equal(2, manager.ProfileCount);
                Assert.Equal("Print", manager[1].ProfileName);

                PrinterProfileManager.SaveProfiles();
                // Stored as the value 1 under "PDF: Produce PDFA" in the printer key itself, not
                // in PDF Profiles.
                PrinterProfileManager.SavePDFASupportFlag(true);
                using (RegistryKey printer = Registry.CurrentUser.OpenSubKey(PrinterKey))
                {
                    Assert.Equal(1, printer.GetValue("PDF: Produce PDFA"));
                    Assert.Equal(2, printer.OpenSubKey("PDF Profiles").GetValue("Profiles count"));
                }
                PrinterProfileManager.LoadInstalledProfiles();
                Assert.Equal(new[] { "Default", "Print" }, new[] { manager[0].ProfileName, manager[1].ProfileName });
                PrinterProfileManager.DeleteProfile("Print");
                Assert.Equal(1, manager.ProfileCount);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(PrinterKey, false);
            }
        }
    }
}
