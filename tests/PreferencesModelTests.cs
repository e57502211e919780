/*
 * Checks that the preferences model reads and writes through ObjectXMLSerializer. The shipped
 * preferences file is loaded, its signature defaults are checked, two values are changed, and it
 * is saved and loaded back. A minimal hand-written document shows which optional parts load as
 * null, and a wrong root element or a missing path must throw. Each test works on a temp file and
 * deletes it at the end.
 */
using System;
using System.IO;
using PDFSnS.XML;
using Xunit;

namespace PDFSnS.Tests
{
    public class PreferencesModelTests
    {
        /// <summary>
        /// Starts at the test binary's folder and steps up through parent folders until one holds
        /// the relative path, so the test finds the repository copy from any build output depth.
        /// </summary>
        static string ShippedPreferences()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src/PDFSnS/Configurations/PSSPreferences.xml")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "src/PDFSnS/Configurations/PSSPreferences.xml");
        }

        /// <summary>
        /// A GUID file name in the temp folder gives every call its own file; TempFile("") is used
        /// just to get a fresh path for Save to write to.
        /// </summary>
        static string TempFile(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ShippedPreferencesSaveAndLoadBackWithTheChangedValue()
        {
            PDFSnSPreferences prefs = ObjectXMLSerializer<PDFSnSPreferences>.Load(ShippedPreferences());
            PDFSignatureSettings pdf = prefs.SigningSettings.PDFSignatureSettings;
            CreateNewField newField = pdf.Signature.SignatureField.CreateNewField;
            Assert.Equal(SignatureFieldType.NewField, pdf.Signature.SignatureField.Type);
            Assert.Equal(5, newField.FixedSignatures.Length);
            // The default fixed signature must be one of the five and must name the default
            // appearance, so the shipped defaults agree with each other.
            Assert.Contains(newField.FixedSignatures, f => f.Name.ToString() == newField.Default && f.SignatureAppearanceName == pdf.SignatureAppearances.Default);
            Assert.Equal(new[] { "SIGNEDBY", "SIGN_DATE", "SIGN_REASON", "SIGN_LOCATION", "CONTACTINFO" },
                Array.ConvertAll(pdf.SignatureAppearances.Appearances[0].Fields, f => f.Name));

            newField.Use = CreateNewFieldUse.Preferred;
            // The assertions after reloading expect this first preferred name to be "Page 1
            // margin".
            newField.Default = newField.PreferredSignatures[0].Name;
            // The reloaded object is saved to a second file and the texts are compared, which
            // shows a save is stable across a round trip and not only that the two changed values
            // survive.
            string first = TempFile(""), second = TempFile("");
            ObjectXMLSerializer<PDFSnSPreferences>.Save(prefs, first);
            PDFSnSPreferences loaded = ObjectXMLSerializer<PDFSnSPreferences>.Load(first);
            ObjectXMLSerializer<PDFSnSPreferences>.Save(loaded, second);

            Assert.Equal(CreateNewFieldUse.Preferred, loaded.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.Use);
            Assert.Equal("Page 1 margin", loaded.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField.Default);
            Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
            File.Delete(first);
            File.Delete(second);
        }

        [Fact]
        public void MissingOptionalElementsLoadAsNull()
        {
            // Holds only the elements needed to reach the checked properties, so everything
            // optional is absent.
            string path = TempFile(
                "<PDFSnSPreferences><SigningSettings><PDFSignatureSettings><Signature />" +
                "<SignatureAppearances><Appearances><SignatureAppearance Name=\"A\" /></Appearances></SignatureAppearances>" +
                "</PDFSignatureSettings></SigningSettings><FileSettings /></PDFSnSPreferences>");

            PDFSnSPreferences prefs = ObjectXMLSerializer<PDFSnSPreferences>.Load(path);

            Assert.Null(prefs.SigningSettings.PolicyChecking);
            Assert.Null(prefs.SigningSettings.PDFSignatureSettings.Signature.LegalNoticeSettings);
            Assert.Null(prefs.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances[0].Border);
            Assert.Null(prefs.SigningSettings.PDFSignatureSettings.SigVerification);
            // FileSettings is an empty element, yet the enum comes back as Prompt.
            Assert.Equal(IfSameOutputFileFound.Prompt, prefs.FileSettings.IfSameOutputFileFound);
            File.Delete(path);
        }

        [Fact]
        public void BadOrMissingFileThrowsOnLoad()
        {
            // Well-formed XML with a different root must fail with InvalidOperationException, and
            // a path that doesn't exist must fail with FileNotFoundException.
            string path = TempFile("<Preferences><ConnectionSettings UseProxy=\"false\" /></Preferences>");

            Assert.Throws<InvalidOperationException>(() => ObjectXMLSerializer<PDFSnSPreferences>.Load(path));
            Assert.Throws<FileNotFoundException>(() => ObjectXMLSerializer<PDFSnSPreferences>.Load(path + ".none"));
            File.Delete(path);
        }
    }
}
