/*
 * Checks data that PDFUtils and BrandingInfo read from the installation, path validation and
 * resolution, and the save and load round trip of PreferencesSingleton. Each test that changes
 * installed state—Version.dat, the registry's InstallPath or the preferences file—keeps the old
 * value and writes it back in a finally block.
 */
using System;
using System.IO;
using System.Resources;
using Microsoft.Win32;
using PDFSnS.XML;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class InstalledDataAndPathTests
    {
        [Fact]
        public void VersionIsReadFromInstalledVersionFileAndShortFileShowsError()
        {
            string version, build;
            // The expected values come from the Version.dat of the test installation.
            PDFUtils.GetVersionIfo(out version, out build);
            Assert.Equal("1.0.0", version);
            Assert.Equal("100", build);

            string file = PDFUtils.InstallPath + "/License/Version.dat";
            byte[] installed = File.ReadAllBytes(file);
            // Six bytes replace the file. The call must show an error box, leave a partial version
            // and leave build null.
            File.WriteAllBytes(file, new byte[] { 1, 0, 0, 0, 2, 0 });
            try
            {
                string caption = null;
                ModalDialogs.Answer(() => PDFUtils.GetVersionIfo(out version, out build), form => { caption = form.Text; form.Close(); });
                Assert.Equal("PDF Sign&Seal", caption);
                Assert.Equal("1.", version);
                Assert.Null(build);
            }
            finally
            {
                File.WriteAllBytes(file, installed);
            }
        }

        [Fact]
        public void BrandingComesFromInstalledFileAndUnknownKeysAreIgnored()
        {
            BrandingInfo branding = BrandingInfo.Instance;
            Assert.Equal("Dallanix", branding.CompanyName);
            Assert.Equal("http://localhost/", branding.WebSiteLink);
            Assert.Equal("http://localhost/order", branding.OrderingInformnation);

            string otherInstall = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(otherInstall + "/Branding");
            // A resource file under the branding name holds one known key, one unknown key and a
            // boolean.
            using (var writer = new ResourceWriter(otherInstall + "/Branding/Branding.dll"))
            {
                writer.AddResource("OrderingInformation", "http://localhost/other-order");
                writer.AddResource("SomethingElse", "ignored");
                writer.AddResource("Brand", true);
            }
            // The key is opened writable under LocalMachine, which needs write rights to that
            // registry branch.
            using (RegistryKey settings = Registry.LocalMachine.OpenSubKey(PDFUtils.BaseRegistryKey, true))
            {
                string installPath = PDFUtils.InstallPath;
                // Pointing InstallPath at the temporary folder makes a new BrandingInfo read the
                // file written above. CompanyName is absent there, so it stays null, and the
                // unknown key is ignored.
                settings.SetValue("InstallPath", otherInstall);
                try
                {
                    var other = new BrandingInfo();
                    Assert.Equal("http://localhost/other-order", other.OrderingInformnation);
                    Assert.True(other.Brand);
                    Assert.Null(other.CompanyName);
                }
                finally
                {
                    settings.SetValue("InstallPath", installPath);
                    Directory.Delete(otherInstall, true);
                }
            }
        }

        [Fact]
        public void PathsAreCheckedAndRelativeFolderIsResolvedAndCreated()
        {
            // Valid paths are either absolute or relative starting with a backslash. An empty
            // string, a bare name and a path containing '|' are refused.
            Assert.False(PDFUtils.IsValidPath(""));
            Assert.True(PDFUtils.IsValidPath(@"\Output\Signed"));
            Assert.False(PDFUtils.IsValidPath("Output"));
            Assert.True(PDFUtils.IsValidPath(@"C:\Signed PDFs"));
            Assert.False(PDFUtils.IsValidPath(@"C:\Signed|PDFs"));
            Assert.False(PDFUtils.IsPathRelative(@"C:\Signed"));
            Assert.False(PDFUtils.IsPathAbsolute(@"..\Signed"));

            string baseDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(baseDir);
            // An empty relative part returns the base folder unchanged.
            Assert.Equal(baseDir, PDFUtils.GetCompleteAbsolutePath(baseDir, ""));
            string resolved = PDFUtils.GetCompleteAbsolutePath(baseDir, @"\Output\Signed");
            // A leading-backslash relative path is appended to the base with forward slashes, and
            // the folder is created.
            Assert.Equal(baseDir + "/Output/Signed", resolved);
            Assert.True(Directory.Exists(resolved));
            // A bare name is refused with ArgumentException, matching IsValidPath("Output") being
            // false.
            Assert.Throws<ArgumentException>(() => PDFUtils.GetCompleteAbsolutePath(baseDir, "Output"));
            Directory.Delete(baseDir, true);
        }

        [Fact]
        public void PreferencesLoadFromShippedFileAndSaveBack()
        {
            string file = PDFUtils.PDFSnSAppDataPath + "Configurations/PSSPreferences.xml";
            byte[] shipped = File.ReadAllBytes(file);
            PreferencesSingleton prefs = PreferencesSingleton.Instance;
            try
            {
                Assert.Equal(30000, prefs.Preferences.ConnectionSettings.Timeout);
                prefs.Preferences.ConnectionSettings.Timeout = 12345;
                prefs.Save();
                // Clearing Preferences means that the asserted value can only come from what Load
                // reads back from the saved file.
                prefs.Preferences = null;
                prefs.Load();
                Assert.Equal(12345, prefs.Preferences.ConnectionSettings.Timeout);
            }
            finally
            {
                // The shipped bytes are restored and reloaded, so the singleton matches the file
                // again for later tests.
                File.WriteAllBytes(file, shipped);
                prefs.Load();
            }
        }
    }
}
